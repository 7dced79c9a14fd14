/*
 * Builds E060 lines from the data held by an IStoreSef, one line per Z reduction, and after each
 * line passes that reduction's movements to the child records in RegistroFilhos. The overload that
 * takes a ReducaoZ limits the run to that one reduction by keeping it in _reducaoZ for the length
 * of the inner call. Otherwise every reduction in the store is written. Each line takes equipment
 * data from the matching ECF, counters and dates from the reduction, and ICMS totals summed over
 * its movements. The grand totals and sale values are then derived from these.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Utilitarios;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE060 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;
        /// <summary>
        /// This is set only during Append(stringBuilder, reducaoZ); while it is null, Append writes
        /// every reduction in the store.
        /// </summary>
        private ReducaoZ _reducaoZ;
        private readonly Alpha _codigoModeloDocumento = new Alpha("COD_MOD", 2, false, false, null);
        private readonly Numerico _numeroSequencialCaixaEcf = new Numerico("ECF_CX", 1, true, false, 0);
        private readonly Alpha _numeroSerieFabricacaoEcf = new Alpha("ECF_FAB", 20, false, false, null);
        private readonly Numerico _posicaoContadorReinicioOperacao = new Numerico("CRO", 1, true, false, 0);
        private readonly Numerico _posicaoContadorReducaoZ = new Numerico("CRZ", 1, true, false, 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 1, true, false, 0);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_FIN", 1, true, false, 0);
        private readonly Numerico _valorTotalInicial = new Numerico("GT_INI", 1, false, false, 2);
        private readonly Numerico _valorTotalFinal = new Numerico("GT_FIN", 1, false, false, 2);
        private readonly Numerico _valorVendaBruta = new Numerico("VL_BRT", 1, false, false, 2);
        private readonly Numerico _valorCancelamentosIcms = new Numerico("VL_CANC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorDescontosIcms = new Numerico("VL_DESC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorAcrescimosIcms = new Numerico("VL_ACMO_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _valorVendaLiquida = new Numerico("VL_LIQ", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIsentasIcms = new Numerico("VL_ISN", 1, false, false, 2);
        private readonly Numerico _valorNaoTributadasIcms = new Numerico("VL_NT", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ST", 1, false, false, 2);
        private readonly Numerico _codigoInformacaoObservacao = new Numerico("COD_INF_OBS", 1, false, false, 2);

        public RegistroE060(IStoreSef storeSef) : base("E060")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModeloDocumento);
            AddField(_numeroSequencialCaixaEcf);
            AddField(_numeroSerieFabricacaoEcf);
            AddField(_posicaoContadorReinicioOperacao);
            AddField(_posicaoContadorReducaoZ);
            AddField(_dataDocumento);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_valorTotalInicial);
            AddField(_valorTotalFinal);
            AddField(_valorVendaBruta);
            AddField(_valorCancelamentosIcms);
            AddField(_valorDescontosIcms);
            AddField(_valorAcrescimosIcms);
            AddField(_valorOperacoesIss);
            AddField(_valorVendaLiquida);
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIsentasIcms);
            AddField(_valorNaoTributadasIcms);
            AddField(_valorIcmsSt);
            AddField(_codigoInformacaoObservacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Wrapping the single reduction in an array lets it and the store's collection share
            // one loop.
            var reducoesZ = _reducaoZ != null ? (IEnumerable<ReducaoZ>)new[] { _reducaoZ } : _storeSef.ReducoesZ;
            foreach (var reducaoZ in reducoesZ)
            {
                // First throws InvalidOperationException when no equipment's Codigo matches the
                // reduction's EquipamentoId, which stops the write after earlier lines have
                // already been appended.
                var ecf = _storeSef.EquipamentosEcfs.First(v => v.Codigo == reducaoZ.EquipamentoId);
                // The list is materialized once because it is read by four sums below and again by
                // the child records.
                var movimentos = _storeSef.Movimentos.SomenteReducaoZ(reducaoZ).ToList();

                _codigoModeloDocumento.Value = ecf.ModeloDocumento;
                _numeroSequencialCaixaEcf.Value = ecf.NumeroCaixa;
                _numeroSerieFabricacaoEcf.Value = ecf.NumeroSerie;
                _posicaoContadorReinicioOperacao.Value = reducaoZ.CooReinicio;
                _posicaoContadorReducaoZ.Value = reducaoZ.ContadorReducao;
                _dataDocumento.Value = reducaoZ.DataEmissao;
                _numeroDocumentoInicial.Value = reducaoZ.CooInicial;
                _numeroDocumentoFinal.Value = reducaoZ.CooFinal;
                _valorCancelamentosIcms.Value = reducaoZ.ValorCancelamento;
                _valorDescontosIcms.Value = reducaoZ.ValorDesconto;
                // Additions, ISS operations and non-taxed values are fixed at zero, so they add
                // nothing to GT_FIN below.
                _valorAcrescimosIcms.Value = 0m;
                _valorOperacoesIss.Value = 0m;
                _valorBaseCalculoIcms.Value = movimentos.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentos.Sum(c => c.ValorIcms);
                _valorIsentasIcms.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
                _valorNaoTributadasIcms.Value = 0m;
                _valorIcmsSt.Value = movimentos.Sum(c => c.ValorIcmsOutras);
                _codigoInformacaoObservacao.Value = string.Empty;
                // GT_INI must be set before GT_FIN, because GT_FIN reads it back from the field
                // object with To<decimal>, as it does all the other terms.
                _valorTotalInicial.Value = reducaoZ.GranTotalInicial;
                // GT_FIN adds the base, ST, cancellations, discounts, exempt and non-taxed values
                // to GT_INI. With GT_INI 1000, base 300, ST 50, cancellations 20, discounts 10 and
                // exempt 70, GT_FIN is 1450.
                _valorTotalFinal.Value = _valorTotalInicial.Value.To<decimal>() + _valorBaseCalculoIcms.Value.To<decimal>() +
                                         _valorIcmsSt.Value.To<decimal>() + _valorCancelamentosIcms.Value.To<decimal>() +
                                         _valorDescontosIcms.Value.To<decimal>() + _valorIsentasIcms.Value.To<decimal>() +
                                         _valorNaoTributadasIcms.Value.To<decimal>();
                // The gross sale is therefore just the sum of those components, 450 in the
                // example. The net sale below subtracts cancellations and discounts from it,
                // giving 420.
                _valorVendaBruta.Value = _valorTotalFinal.Value.To<decimal>() - _valorTotalInicial.Value.To<decimal>();
                _valorVendaLiquida.Value = _valorVendaBruta.Value.To<decimal>() - _valorCancelamentosIcms.Value.To<decimal>() -
                                           _valorDescontosIcms.Value.To<decimal>();
                // The E060 line is written before its children so that their lines follow it.
                // RegistroFilhos must be assigned before Append runs.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, movimentos);
            }
        }

        /// <summary>
        /// Writes only the given reduction. Clearing _reducaoZ afterwards makes later calls to the
        /// other overload cover all reductions again.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, ReducaoZ reducaoZ)
        {
            _reducaoZ = reducaoZ;
            Append(stringBuilder);
            _reducaoZ = null;
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
