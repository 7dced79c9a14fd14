/*
 * Writes one D750 line per group of outgoing NFCom documents of model 62. Append narrows the
 * store's movements by normal NFCom purpose, model, non-cancelled status and outgoing direction.
 * It then either stops or hands them to the grouping method, which groups by model, series, DocDoc
 * and prepaid indicator. For each group it overwrites the Value of the shared field objects,
 * writes the line, and passes that group's movements to RegistroFilhos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal
{
    public class RegistroD750 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly NumericoData _dataDocumentos = new NumericoData("DT_DOC", true);
        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_CONS", 18, true);
        private readonly Numerico _indPrePago = new Numerico("IND_PREPAGO", 1, true);
        private readonly Numerico _valorDocumentos = new Numerico("VL_DOC", 18, true);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, false);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 18, true);
        private readonly Numerico _valorTerceiros = new Numerico("VL_TERC", 18, true);
        private readonly Numerico _valorDescontos = new Numerico("VL_DESC", 18, false);
        private readonly Numerico _valorOutrasDa = new Numerico("VL_DA", 18, true);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false);
        private readonly Numerico _deducoes = new Numerico("DED", 18, true);

        public static readonly string[] ModeloRegistroD750 = new string[] { "62" };

        public RegistroD750(IFiscalStore fiscalStore)
            : base("D750")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// Registers the field objects with the base once. Later writes reuse these same instances,
        /// so each group overwrites the previous group's values.
        /// </summary>
        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_dataDocumentos);
            AddField(_quantidadeDocumentos);
            AddField(_indPrePago);
            AddField(_valorDocumentos);
            AddField(_valorServico);
            AddField(_valorServicoNaoTribIcms);
            AddField(_valorTerceiros);
            AddField(_valorDescontos);
            AddField(_valorOutrasDa);
            AddField(_baseIcms);
            AddField(_icms);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_deducoes);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentosAtendemCFOP =
                 _fiscalStore.Movimentos
                 .SomenteFinalidades(Consts.FinalidadeNFCOMNormal)
                 .SomenteModelos(ModeloRegistroD750)
                 .SomenteNaoCancelados()
                 .SomenteSaidas();

            // Nothing is written when the entity disables NFCom registers or no movement survives
            // the filters.
            if (_fiscalStore.Entidade.GeracaoRegistrosNFCOMEnum == RegraGeracaoRegistrosNFCOMEnum.Desativar
                || !movimentosAtendemCFOP.Any())
                return;

            // Any setting other than Desativar and ModFiscalSerieDtEmissãoDoc also writes nothing,
            // since no other branch exists.
            if (_fiscalStore.Entidade.GeracaoRegistrosNFCOMEnum == RegraGeracaoRegistrosNFCOMEnum.ModFiscalSerieDtEmissãoDoc)
                EscreverRegistrosD750AgrupadosPorDataEmissaoDocumento(stringBuilder, movimentosAtendemCFOP.ToList());
        }

        /// <summary>
        /// Does no filtering itself, so a direct caller must pass movements already narrowed as
        /// Append does.
        /// </summary>
        public void EscreverRegistrosD750AgrupadosPorDataEmissaoDocumento(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var EntregaEfdContribuicoes = _fiscalStore.Entidade.EntregaEfdContribuicoes;

            foreach (var grupo in movimentos.GroupBy(c => new
            {
                c.Model,
                c.SeriesStr,
                c.DocDoc,
                c.IndicadorPrePago
            }))
            {
                // A movement counts as taxed when it has a CST, a positive ICMS base and a
                // classification code not starting with "590". Movements in neither list, such as
                // those with an empty CST, still feed the sums taken over the whole group.
                var movimentosComICMS = grupo.Where(m => !string.IsNullOrEmpty(m.CstIcms)
                                                     && m.BaseIcms > 0
                                                     && !string.IsNullOrEmpty(m.CodClassificacaoItem) && !m.CodClassificacaoItem.StartsWith("590"))
                                                     .ToList();

                var movimentosSemICMS = grupo.Where(m => !string.IsNullOrEmpty(m.CstIcms)
                                                     && !string.IsNullOrEmpty(m.CodClassificacaoItem) && m.CodClassificacaoItem.StartsWith("590")).ToList();

                // Absolute total of the "590" items' ValorMercadoria. It becomes DED and is
                // subtracted from both VL_DOC and the ICMS base.
                var valorMercadoria = Math.Abs(movimentosSemICMS.Sum(c => c.ValorMercadoria));

                _codigoModelo.Value = grupo.Key.Model;
                _serie.Value = grupo.Key.SeriesStr;
                // Counts distinct Serial values, so a document with several lines counts once.
                _quantidadeDocumentos.Value = grupo.GroupBy(c => c.Serial).Count();
                _dataDocumentos.Value = grupo.Key.DocDoc;
                // Example: taxed ValorContabil 500, ValorIcmsOutras 20, ValorIcsmIsentas 10 and
                // deductions 30 give 500.
                _valorDocumentos.Value = movimentosComICMS.Sum(c => c.ValorContabil) + grupo.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas) - valorMercadoria;
                _indPrePago.Value = grupo.Key.IndicadorPrePago;
                _valorDescontos.Value = grupo.Sum(c => c.DescontoTotalLinha);
                _valorServico.Value = movimentosComICMS.Sum(c => c.ValorContabil);
                _valorServicoNaoTribIcms.Value = grupo.Sum(c => c.ValorIcmsOutras) + grupo.Sum(c => c.ValorIcsmIsentas);
                _valorTerceiros.Value = 0m;
                _valorOutrasDa.Value = grupo.Sum(c => c.ValorOutrasDa);
                // Floored at zero: a taxed base of 100 with deductions of 30 gives 70, but
                // deductions of 150 give 0 rather than -50.
                _baseIcms.Value = Math.Max(0, movimentosComICMS.Sum(c => c.BaseIcms) - valorMercadoria); //base icms da dedução fiscal
                // Movements outside both lists add no ICMS here.
                _icms.Value = movimentosComICMS.Sum(c => c.ValorIcms) + movimentosSemICMS.Sum(c => c.ValorIcms);
                // When the entity delivers EFD Contribuições, PIS and COFINS are set to null
                // instead of summed.
                _valorPis.Value = EntregaEfdContribuicoes ? new Nullable<decimal>() : (decimal)grupo.Sum(c => c.ValorPis); //caso for p/ efd o valor pis e cofins será vazio
                _valorCofins.Value = EntregaEfdContribuicoes ? new Nullable<decimal>() : (decimal)grupo.Sum(c => c.ValorCofins);
                _deducoes.Value = valorMercadoria;
                // The parent line is written before its children so they follow it. The children
                // receive every movement of the group, not only the taxed ones.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, grupo.ToList());
            }
        }
    }
}
