using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    /// <summary>
    /// ENCERRAMENTO DO BLOCO M
    /// </summary>
    public class RegistroM990 : RegistroEncerramento
    {

        /// <summary>
        /// The bloco passed in is the block this record closes, handed to the base with code M990.
        /// </summary>
        public RegistroM990(IRegistro bloco) : base("M990", bloco)
        {
        }

    }

}
