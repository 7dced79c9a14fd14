using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// ISSQN, IRRF e Previdência Social Referente à Prestação do Serviço.
    /// </summary>
    public class RegistroC130 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly IFiscalStore _contribStore;
        private readonly Numerico _valorServicos = new Numerico("VL_SERV_NT", 18, true, false, 2);
        private readonly Numerico _valorBaseIssqn = new Numerico("VL_BC_ISSQN ", 18, true, false, 2);
        private readonly Numerico _valorIssqn = new Numerico("VL_ISSQN", 18, true, false, 2);
        private readonly Numerico _valoBaseIrrf = new Numerico("VL_BC_IRRF", 18, true, false, 2);
        private readonly Numerico _valorIrrf = new Numerico("VL_ IRRF", 18, true, false, 2);
        private readonly Numerico _valorBasePrevidencia = new Numerico("VL_BC_PREV", 18, true, false, 2);
        private readonly Numerico _valorPrevidencia = new Numerico("VL_ PREV", 1, true, false, 2);
        #endregion

        #region Constructor
        public RegistroC130(IFiscalStore contribStore)
            : base("C130")
        {
            _contribStore = contribStore;
        }
        #endregion
    }
}
