/*
 * Closes block C as record C990, passing the given register to the base closing-record logic.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC990 : RegistroEncerramento
    {
        #region Public Constructors

        public RegistroC990(IRegistro registroCount) : base("C990", registroCount)
        {
        }

        #endregion Public Constructors
    }
}
