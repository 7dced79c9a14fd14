using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    public class BlocoI : Bloco
    {
        public BlocoI(IContribStore contribStore)
        {
            var i001Registro = new RegistroI001(contribStore);
            // I990 is built from the I001 instance, so the opening record must be created first.
            var i990Registro = new RegistroI990(i001Registro);

            Registros = new List<IRegistro> { i001Registro, i990Registro };
        }
    }
}
