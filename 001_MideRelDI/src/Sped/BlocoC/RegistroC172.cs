using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Cálculo do ISSQN.
    /// </summary>
    public class RegistroC172 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly Numerico _valorBaseIssqn = new Numerico("VL_BC_ISSQN", 18, false, false, 2);
        private readonly Numerico _aliqIssqn = new Numerico("ALIQ_ISSQN", 6, false, false, 2);
        private readonly Numerico _valorIssqn = new Numerico("VL_ISSQN", 18, false, false, 2);
        #endregion

        #region Constructor
        public RegistroC172()
            : base("C172")
        {
        }
        #endregion
    }
}
