/*
 * Builds D300 summary lines from the fiscal store's movements, keeping only the models listed in
 * ModelosRegistroD300. Movements are grouped by model, series, subseries, date, CST, CFOP, rate
 * and observation. Each group writes one line with its serial range and summed values, and then
 * passes its movements to RegistroFilhos. RegistroFilhos must be assigned before Append is called.
 * The field objects are overwritten for each group, so every line reflects only its own group.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD300 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 4, false);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 6, true, false, 0);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_INI", 6, true, false, 0);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, true);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 6, false, false);
        private readonly NumericoData _dataReferencia = new NumericoData("DT_REF", true);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, true, false);
        private readonly Numerico _valorDesconto = new Numerico("VL_DOC", 18, false, false);
        private readonly Numerico _valorTotalServico = new Numerico("VL_SERV", 18, false, false);
        private readonly Numerico _valorSeguro = new Numerico("VL_SEG", 18, false, false);
        private readonly Numerico _valorOutras = new Numerico("VL_OUT DESP", 18, false, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18, false, false);
        private readonly Alpha _codObservacao = new Alpha("COD_OBS", 6, false);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 60, false);
        /// <summary>
        /// These are the model codes that SomenteModelos is given when selecting movements.
        /// </summary>
        private static readonly string[] ModelosRegistroD300 = { "13", "14", "15", "16" };

        public RegistroD300(IFiscalStore fiscalStore) : base("D300")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliquotaIcms);
            AddField(_dataReferencia);
            AddField(_valorOperacao);
            AddField(_valorDesconto);
            AddField(_valorTotalServico);
            AddField(_valorSeguro);
            AddField(_valorOutras);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObservacao);
            AddField(_contaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ToList runs the model filter once, before grouping.
            var movimentos = _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD300).ToList();

            // Any difference in the key starts a new line. Movements that differ only in
            // Oberservacao are split apart, even though COD_OBS is written empty.
            foreach (var grupoMovimento in movimentos.GroupBy(c => new { c.Model, c.SeriesStr, c.SubStr, c.DataEntradaSaida, c.CstIcms, c.Cfop, c.AliqIcms, c.Oberservacao }))
            {
                _codigoModelo.Value = grupoMovimento.Key.Model;
                _serie.Value = grupoMovimento.Key.SeriesStr;
                _subSerie.Value = grupoMovimento.Key.SubStr;
                // The range comes from the lowest and highest serial, so serials 101, 102 and 105
                // give 101 to 105 with the gap included.
                _numeroDocumentoInicial.Value = grupoMovimento.Min(c => c.Serial);
                _numeroDocumentoFinal.Value = grupoMovimento.Max(c => c.Serial);
                _cstIcms.Value = grupoMovimento.Key.CstIcms;
                _cfop.Value = grupoMovimento.Key.Cfop;
                _aliquotaIcms.Value = grupoMovimento.Key.AliqIcms;
                _dataReferencia.Value = grupoMovimento.Key.DataEntradaSaida;
                _valorOperacao.Value = grupoMovimento.Sum(c => c.ValorContabil);
                // Merchandise value goes into the service total, and line discount goes into the
                // field declared as VL_DOC.
                _valorTotalServico.Value = grupoMovimento.Sum(c => c.ValorMercadoria);
                _valorDesconto.Value = grupoMovimento.Sum(c => c.ValorDescontoLinha);
                _valorSeguro.Value = grupoMovimento.Sum(c => c.ValorSeguro);
                _valorOutras.Value = grupoMovimento.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = grupoMovimento.Sum(c => c.BaseIcms);
                _valorIcms.Value = grupoMovimento.Sum(c => c.ValorIcms);
                // A reduction value is written only when the CST ends in 20 or 70, checked with
                // TerminaCom. In that case it is exempt plus other ICMS, so 30 and 20 give 50. Any
                // other CST gives 0.
                _valorReducaoBaseIcms.Value = grupoMovimento.Key.CstIcms.TerminaCom("20", "70") ? grupoMovimento.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras) : 0;
                _codObservacao.Value = string.Empty;
                // Max over strings takes the greatest account code in the group when codes differ.
                _contaAnalitica.Value = grupoMovimento.Max(c => c.AccountCode);

                AppendLine(stringBuilder);

                // The children receive only this group's movements, after the group's own line, so
                // their lines follow it in the output.
                RegistroExtentions.Append(this.RegistroFilhos, stringBuilder, grupoMovimento.ToList());
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
