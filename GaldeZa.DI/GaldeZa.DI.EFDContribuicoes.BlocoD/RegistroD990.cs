using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    /// <summary>
    /// Closing record D990, bound through its base to the given record.
    /// </summary>
    public class RegistroD990 : RegistroEncerramento
    {
        public RegistroD990(IRegistro bloco) : base("D990", bloco)
        {
        }
    }
}
