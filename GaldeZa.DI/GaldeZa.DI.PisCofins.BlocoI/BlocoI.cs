using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class BlocoI : Bloco
    {
        public BlocoI(IContribStore contribStore)
        {
            var i001 = new RegistroI001(contribStore);
            // I990 gets I001 so it can close the block that I001 opens.
            var i990 = new RegistroI990(i001);
            Registros = new List<IRegistro>() { i001, i990 };
        }
    }
}
