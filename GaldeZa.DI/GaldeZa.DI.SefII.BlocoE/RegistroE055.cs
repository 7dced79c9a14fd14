/*
 * Writes one E055 line for each distinct pair of CFOP and ICMS rate found in a list of movements
 * passed down by a parent record. The constructor creates the eight field objects once and
 * registers them in output order. Each group then overwrites their values before AppendLine writes
 * them, so a line holds only the values set in that iteration.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Utilitarios;
using ts = System.Tuple<string, decimal>;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE055 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabilP = new Numerico("VL_CONT_P", 1, false, false, 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 1, true, false, 0);
        private readonly Numerico _valorBaseCalculoIcmsP = new Numerico("VL_BC_ICMS_P", 1, false, false, 2);
        private readonly Numerico _aliquotaIcmsP = new Numerico("ALIQ_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsP = new Numerico("VL_ICMS_P", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS_P", 1, false, false, 2);
        private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS_P", 1, false, false, 2);
        private readonly Numerico _indicadorOperacaoImune = new Numerico("IND_IMUN", 1, true, false, 0);

        public RegistroE055() : base("E055")
        {
            AddField();
        }

        /// <summary>
        /// The registration order here is the column order of the written line.
        /// </summary>
        private void AddField()
        {
            AddField(_valorContabilP);
            AddField(_cfop);
            AddField(_valorBaseCalculoIcmsP);
            AddField(_aliquotaIcmsP);
            AddField(_valorIcmsP);
            AddField(_valorOperacoesIsentasNaoTributadasIcms);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_indicadorOperacaoImune);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Tuple keys compare by value, so movements with the same CFOP and rate share a group.
            // For movements (A, 18, contábil 100), (A, 18, 50) and (A, 12, 30), two lines are
            // written, with VL_CONT_P 150 and 30. An empty list writes nothing.
            foreach (var agrupamentoE055 in movimentos.GroupBy(c => new ts(c.Cfop, c.AliqIcms)))
            {
                _cfop.Value = agrupamentoE055.Key.Item1;
                _aliquotaIcmsP.Value = agrupamentoE055.Key.Item2;
                _valorContabilP.Value = agrupamentoE055.Sum(c => c.ValorContabil);
                _valorBaseCalculoIcmsP.Value = agrupamentoE055.Sum(c => c.BaseIcms);
                _valorIcmsP.Value = agrupamentoE055.Sum(c => c.ValorIcms);
                _valorOperacoesIsentasNaoTributadasIcms.Value = agrupamentoE055.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasOperacoesIcms.Value = agrupamentoE055.Sum(c => c.ValorIcmsOutras);
                _indicadorOperacaoImune.Value = 0;
                AppendLine(stringBuilder);
            }
        }
    }
}
