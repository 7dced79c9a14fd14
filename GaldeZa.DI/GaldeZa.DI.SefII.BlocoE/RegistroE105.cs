/*
 * Writes the E105 lines that break one E100 group down by CFOP and ICMS rate. The caller passes
 * the group's movements, and each distinct CFOP and rate pair becomes one line whose amounts are
 * sums over that pair. As with E100, the field objects are registered once in the constructor and
 * overwritten before each AppendLine.
 */
namespace GaldeZa.DI.SefII.BlocoE
{
    using System.Collections.Generic;
    using System.Linq;
    using Sped;
    using Sped.Campos;

    public class RegistroE105 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabilP = new Numerico("VL_CONT_P");
        private readonly Numerico _valorOperacaoIssP = new Numerico("VL_ISS_P");
        private readonly Numerico _cfop = new Numerico("CFOP", 4);
        private readonly Numerico _valorBaseCalculoIcmsP = new Numerico("VL_BC_ICMS_P");
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS");
        private readonly Numerico _valorIcmsP = new Numerico("VL_ICMS_P");
        private readonly Numerico _valorIcmsStP = new Numerico("VL_ICMS_ST_P");
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIcmsP = new Numerico("VL_ISNT_ICMS_P");
        private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS_P");
        private readonly Numerico _indicadorOperacaoPetroleo = new Numerico("IND_PETR", 1);

        public RegistroE105() : base("E105")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_valorContabilP);
            AddField(_valorOperacaoIssP);
            AddField(_cfop);
            AddField(_valorBaseCalculoIcmsP);
            AddField(_aliquotaIcms);
            AddField(_valorIcmsP);
            AddField(_valorIcmsStP);
            AddField(_valorOperacoesIsentasNaoTributadasIcmsP);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_indicadorOperacaoPetroleo);
        }

        /// <summary>
        /// Example: three movements with CFOP 1102, two at rate 18 and one at rate 0, give two
        /// lines. The first sums the two movements at rate 18, and the second carries no rate.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimentosFilho in from registro in movimentos group registro by new {registro.Cfop, registro.AliqIcms})
            {
                _cfop.Value = movimentosFilho.Key.Cfop;
                // A zero rate is written as a null value rather than as 0.
                if (movimentosFilho.Key.AliqIcms == 0m)
                {
                    _aliquotaIcms.Value = null;
                }
                else
                {
                    _aliquotaIcms.Value = movimentosFilho.Key.AliqIcms;   
                }

                // The sums cover only the movements sharing this CFOP and rate, so the lines
                // together add up to the amounts of the parent E100 line.
                _valorContabilP.Value = movimentosFilho.Sum(c => c.ValorContabil);
                _valorOperacaoIssP.Value = movimentosFilho.Sum(c => c.ValorIss);
                _valorBaseCalculoIcmsP.Value = movimentosFilho.Sum(c => c.BaseIcms);
                _valorIcmsP.Value = movimentosFilho.Sum(c => c.ValorIcms);
                _valorIcmsStP.Value = movimentosFilho.Sum(c => c.ValorIcmsSt);
                _valorOperacoesIsentasNaoTributadasIcmsP.Value = movimentosFilho.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasOperacoesIcms.Value = movimentosFilho.Sum(c => c.ValorIcmsOutras);
                // IND_PETR is set to 0 on every line.
                _indicadorOperacaoPetroleo.Value = 0;
                AppendLine(stringBuilder);
            }
        }
    }
}
