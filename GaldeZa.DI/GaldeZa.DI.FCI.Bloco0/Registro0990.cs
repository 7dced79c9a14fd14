/*
 * Closing record 0990, built from its code and the record passed in.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.FCI.Bloco0
{
    public class Registro0990 : RegistroEncerramento
    {
        #region Construtor.

        public Registro0990(IRegistro registro)
            : base("0990", registro)
        {
        }
        #endregion
    }
}
