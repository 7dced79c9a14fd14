/*
 * Creates the block's two records and lists them in output order: an opening record built from the
 * store, which loads its child records, and a closing record that is handed that opening record.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.SpedContabil;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    class BlocoI : Bloco
    {
        public BlocoI(IContabilStore contabilStore)
        {
            var I001 = new RegistroI001(contabilStore);

            var I990 = new RegistroI990(I001);

            Registros = new List<IRegistro>
            {
                I001,
                I990
            };
        }
    }
}
