/*
 * Writes E316 lines for one state, given as the first key passed by the parent record, from the
 * DIFAL and FCP detail summaries held in the shared fiscal store. Append first totals the amounts
 * to collect and the special debits for that state, and returns without output when none of them
 * calls for a line. Otherwise it emits one line per DIFAL detail, then one per FCP detail,
 * refilling the same field objects each time before AppendLine reads them.
 */
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    internal class RegistroE316 : RegistroNaoImplementando
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoObrigacao = new Alpha("COD_OR", 3, false, false, null);
        private readonly Numerico _valorObrigacao = new Numerico("VL_OR", 18, false, false, 2);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO", true);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 255, false, false, null);
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 15, false, false, null);
        private readonly Alpha _indicadorOrigem = new Alpha("IND_PROC", 1, false, false, null);
        private readonly Alpha _descricaoProcesso = new Alpha("PROC", 255, false, false, null);
        private readonly Alpha _descricaoComplementar = new Alpha("TXT_COMPL", 255, false, false, null);
        private readonly NumericoPeriodo _mesReferencia = new NumericoPeriodo("MES_REF", true);

        /// <summary>
        /// Registers the nine fields once, so every Append reuses these same field objects and only
        /// their values change.
        /// </summary>
        public RegistroE316(IFiscalStore fiscalStore) : base("E316")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoObrigacao);
            AddField(_valorObrigacao);
            AddField(_dataVencimento);
            AddField(_codigoReceita);
            AddField(_numeroProcesso);
            AddField(_indicadorOrigem);
            AddField(_descricaoProcesso);
            AddField(_descricaoComplementar);
            AddField(_mesReferencia);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent key must have at least one element, since First throws on an empty array;
            // its text is compared with each row's UF.
            var ChaveUf = chaveRegistroSuperior.First().ToString();

            // A state with no matching rows sums to zero, which counts as nothing to collect in
            // the check below.
            decimal ValorRecolherDifal = _fiscalStore.ResumoApuracaoDifal.Where(c => c.UF == ChaveUf).Sum(c => c.ValorImpostoRecolher);
            decimal ValorRecolherFcp = _fiscalStore.ResumoApuracaoFcp.Where(c => c.UF == ChaveUf).Sum(c => c.ValorImpostoRecolher);
            decimal ValorDebitoEspecialDifal = _fiscalStore.ResumoApuracaoDifal.Where(c => c.UF == ChaveUf).Sum(c => c.ValorDebitoEspecial);
            decimal ValorDebitoEspecialFcp = _fiscalStore.ResumoApuracaoFcp.Where(c => c.UF == ChaveUf).Sum(c => c.ValorDebitoEspecial);

            // Continues only when something is due: the entity apportions DIFAL to the delivery
            // state and a special debit is positive, or either amount to collect is positive.
            // Example: both amounts to collect 0, DIFAL special debit 10 and the flag false give a
            // return with no lines; with the flag true the lines are written.
            if (!(_fiscalStore.Entidade.ApurarDifalUfEntrega &&
                (ValorDebitoEspecialDifal > 0 || ValorDebitoEspecialFcp > 0)) &&
                ValorRecolherDifal <= 0 && ValorRecolherFcp <= 0)
            {
                return;
            }

            // A null detail list becomes an empty sequence, so the loop writes nothing.
            var Apuracoes = _fiscalStore.ResumoApuracaoDifalDetalhe?.Where(c => c.UF == ChaveUf) ?? Enumerable.Empty<ApuracaoPeriodoDetalhe>();

            foreach (var item in Apuracoes)
            {
                _codigoObrigacao.Value = item.CodigoObrigacao;
                _valorObrigacao.Value = item.ValorRecolher;
                _dataVencimento.Value = item.DataVencimentoObrigacao;
                _codigoReceita.Value = item.CodigoReceita;
                // The process fields are cleared on every pass so no value carries over from an
                // earlier line on the shared fields.
                _numeroProcesso.Value = null;
                _indicadorOrigem.Value = null;
                _descricaoProcesso.Value = null;
                _descricaoComplementar.Value = item.Complemento;
                _mesReferencia.Value = _fiscalStore.DataInicio;
                AppendLine(stringBuilder);
            }

            // FCP lines follow all DIFAL lines for the state, with the same field mapping and
            // MES_REF set to the period start.
            var Apuracoes2 = _fiscalStore.ResumoApuracaoFcpDetalhe?.Where(c => c.UF == ChaveUf) ?? Enumerable.Empty<ApuracaoPeriodoDetalhe>();

            foreach (var item in Apuracoes2)
            {
                _codigoObrigacao.Value = item.CodigoObrigacao;
                _valorObrigacao.Value = item.ValorRecolher;
                _dataVencimento.Value = item.DataVencimentoObrigacao;
                _codigoReceita.Value = item.CodigoReceita;
                _numeroProcesso.Value = null;
                _indicadorOrigem.Value = null;
                _descricaoProcesso.Value = null;
                _descricaoComplementar.Value = item.Complemento;
                _mesReferencia.Value = _fiscalStore.DataInicio;
                AppendLine(stringBuilder);
            }

        }
    }
}
