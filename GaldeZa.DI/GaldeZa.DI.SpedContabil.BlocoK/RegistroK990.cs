/*
 * Closing record K990, built from the block's opening record, which it passes to the base class.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedContabil.BlocoK
{
    internal class RegistroK990 : RegistroEncerramento
    {
        #region 
        public RegistroK990(IRegistro registroAbertura) : base("K990", registroAbertura)
        {
        }
        #endregion
    }
}
