/*
 * Writes the document-header record with code 05 and then, when there is movement data, its child
 * records. The constructor registers the fixed-width fields and hands the children to the base
 * record, but nothing is written yet. Writing starts when Append(stringBuilder, movimentos) stores
 * the movement list and calls the override, which fills every field from the shared parameter
 * object and the movements. The override reads _movimentos directly, so calling
 * Append(stringBuilder) before any two-argument call throws on the null list.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR05_CabecalhoDocumentoFiscal : RegistroGiaSp, IRegistroMovimentoGia
    {
        private readonly IParametroGiaSP _parametroGiaSp;
        /// <summary>
        /// Same children that are passed to AddRecords, kept here so that Append can forward the
        /// movement list to each of them.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly NumericoCodigoIdentificacaoGiaSp _inscricaoEstadual = new NumericoCodigoIdentificacaoGiaSp("IE", 12, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnae = new NumericoCodigoIdentificacaoGiaSp("CNAE", 7, true);
        private readonly NumericoGiaSp _regimeTributario = new NumericoGiaSp("RegTrib", 2, true);
        private readonly NumericoPeriodoGiaSp _referencia = new NumericoPeriodoGiaSp("Ref", true);
        private readonly NumericoPeriodoGiaSp _referenciaInicial = new NumericoPeriodoGiaSp("RefInicial", true);
        private readonly NumericoGiaSp _tipoGia = new NumericoGiaSp("Tipo", 2, true);
        private readonly NumericoGiaSp _movimento = new NumericoGiaSp("Movimento", 1, true);
        private readonly NumericoGiaSp _transmitida = new NumericoGiaSp("Transmitida", 1, true);
        private readonly NumericoGiaSp _saldoCredorPeriodoAnterior = new NumericoGiaSp("SaldoCredPeriodoAnt", 15, true, true, 2);
        private readonly NumericoGiaSp _saldoCredorPeriodoAnteriorSt = new NumericoGiaSp("SaldoCredPeriodoAntST", 15, true, true, 2);
        private readonly NumericoCodigoIdentificacaoGiaSp _origemSoftware = new NumericoCodigoIdentificacaoGiaSp("OrigemSoftware", 14, true);
        private readonly NumericoGiaSp _origemPreDig = new NumericoGiaSp("OrigemPreDig", 1, true);
        private readonly NumericoGiaSp _valorIcmsFixadoPeriodo = new NumericoGiaSp("ICMSFixPer", 15, true);
        private readonly NumericoGiaSp _chaveInterna = new NumericoGiaSp("ChaveInterna", 32, true);
        /// <summary>
        /// Count fields, each tagged with a two-digit code; this class never assigns their Value.
        /// </summary>
        private readonly NumericoQuantidadeFilhoGiaSp _q07 = new NumericoQuantidadeFilhoGiaSp("Q07", "07");
        private readonly NumericoQuantidadeFilhoGiaSp _q10 = new NumericoQuantidadeFilhoGiaSp("Q10", "10");
        private readonly NumericoQuantidadeFilhoGiaSp _q20 = new NumericoQuantidadeFilhoGiaSp("Q20", "20");
        private readonly NumericoQuantidadeFilhoGiaSp _q30 = new NumericoQuantidadeFilhoGiaSp("Q30", "30");
        private readonly NumericoQuantidadeFilhoGiaSp _q31 = new NumericoQuantidadeFilhoGiaSp("Q31", "31");
        /// <summary>
        /// Set by the two-argument Append on every call and read by the override; it stays null
        /// until the first such call.
        /// </summary>
        private List<Movimento> _movimentos;

        public CR05_CabecalhoDocumentoFiscal(IParametroGiaSP parametroGiaSp, List<IRegistroMovimentoGia> registroMovimentos) : base("05")
        {
            _parametroGiaSp = parametroGiaSp;
            _registroMovimentos = registroMovimentos;
            AddFields();
            SetCamposFixos();
            // ToList builds a new list holding the same child objects, typed as IRegistroGia for
            // the base method.
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_cnpj);
            AddField(_cnae);

            AddField(_regimeTributario);
            AddField(_referencia);
            AddField(_referenciaInicial);
            AddField(_tipoGia);
            AddField(_movimento);
            AddField(_transmitida);
            AddField(_saldoCredorPeriodoAnterior);
            AddField(_saldoCredorPeriodoAnteriorSt);
            AddField(_origemSoftware);
            AddField(_origemPreDig);
            AddField(_valorIcmsFixadoPeriodo);
            AddField(_chaveInterna);

            AddField(_q07);
            AddField(_q10);
            AddField(_q20);
            AddField(_q30);
            AddField(_q31);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            _inscricaoEstadual.Value = _parametroGiaSp.Entidade.IE;
            _cnpj.Value = _parametroGiaSp.Entidade.CNPJ;

            _regimeTributario.Value = _parametroGiaSp.RegimeTributarioId;
            _referencia.Value = _parametroGiaSp.DataInicio;
            _tipoGia.Value = _parametroGiaSp.TipoGiaId;
            // Field objects live as long as the record, so values that depend on the regime are
            // reset on every call; without the reset, a second Append after an estimativa run
            // would keep the old initial reference and the old fixed ICMS.
            _referenciaInicial.Value = null;
            _transmitida.Value = 0;
            _valorIcmsFixadoPeriodo.Value = 0;

            if(_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.RegimePorEstimativa)
            {
                _referenciaInicial.Value = _parametroGiaSp.DataRerenciaInicial;
                // Example: two movements with ValorIcms 100.50 and 49.50 give 150.00; an empty
                // list sums to zero.
                _valorIcmsFixadoPeriodo.Value = _movimentos.Sum(c => c.ValorIcms);
            }

            if(_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
            {
                _saldoCredorPeriodoAnteriorSt.Value = 0;
            }

            // Both previous credit balances come from the parameter's apuração objects, whatever
            // the regime.
            _saldoCredorPeriodoAnterior.Value = _parametroGiaSp.ApuracaoIcms.ValorSaldoCredorAnterior;
            _saldoCredorPeriodoAnteriorSt.Value = _parametroGiaSp.ApuracaoIcmsSt.ValorSaldoCredorAnterior;
            _cnae.Value = 0;

            _origemPreDig.Value = 0;
            _chaveInterna.Value = 0;
            // Fixed literal, not taken from the entity the way the CNPJ above is.
            _origemSoftware.Value = "11.222.333/0001-81";
            // 1 when at least one movement exists, otherwise 0; the same test decides below
            // whether children are written.
            _movimento.Value = _movimentos.Any() ? 1 : 0;

            if (!_movimentos.Any())
            {
                // With no movements the header line is still written, but with a null child
                // callback, so no child records follow it.
                AppendLine(stringBuilder, null);

                return;
            }

            AppendLine(stringBuilder, stringBuilderChield =>
                                                            {
                                                                // Every child receives the same movement list, in
                                                                // the order of the constructor's list; when
                                                                // BlocoGiaSp builds this record, that order is CR10,
                                                                // CR20, CR30, CR31.
                                                                _registroMovimentos.ForEach(c => c.Append(stringBuilderChield, _movimentos));
                                                            });
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Storing the list before delegating is what makes the override usable; the list stays
            // stored after the call and is reused until the next call.
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
