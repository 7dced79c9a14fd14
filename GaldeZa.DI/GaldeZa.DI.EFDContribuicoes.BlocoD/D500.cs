/*
 * Builds D500 lines for one establishment from two queries: movements of the D500 models, and
 * model 55 movements whose CFOP is in CfopsEntradaServicoTelecomunicacao. Both queries also apply
 * SomenteCredito and the allowed situation codes. Movements are grouped per source document, and
 * each group yields at most one line, with header data from its first movement and amounts summed
 * over all of them. Documents whose movements all lack credit rights are skipped unless the entity
 * asks to keep them. After each line the document is registered with the store and its movements
 * go to the child records. The constructor reads the store's start date, so the store must be
 * ready first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Comunicacao.Estruturas.Msg.EfdContribuicoesE115;
using GaldeZa.DI.Comunicacao.Estruturas.Msg.Planos_Contas;
using GaldeZa.DI.Comunicacao.Estruturas.Msg.TipoNatBCCred;
using GaldeZa.DI.Comunicacao.Estruturas.Msg.TipoNaturezaReceita;
using GaldeZa.DI.Comunicacao.Estruturas.Msg.TiposContrib;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.SAP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD500 : Registro
    {
        /// <summary>
        /// Source of movements, entity settings and the period start date; it also receives each
        /// written document through ConsiderarBaseApuracaoEntradas.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1);

        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1);

        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, isFixed: false);

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isFixed: false);

        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2);

        private readonly Alpha _serie = new Alpha("SER", 4, isFixed: false, isMandatory: false);

        private readonly Alpha _subSerie = new Alpha("SUB", 3, isMandatory: false, isFixed: false);

        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9);

        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", isMandatory: true);

        private readonly NumericoData _dataAquisicao = new NumericoData("DT_A_P", isMandatory: false);

        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, 2);

        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, 2, isMandatory: false);

        private readonly Numerico _valorPrestServico = new Numerico("VL_SERV", 19, 2);

        private readonly Numerico _valorServicoNaoTrib = new Numerico("VL_SERV_NT", 19, 2);

        private readonly Numerico _valorCobradoTerceiros = new Numerico("VL_TERC", 19, 2);

        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 19, 2);

        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, 2);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, 2, isMandatory: false);

        private readonly Alpha _codigoInfoComplem = new Alpha("COD_INF", 6, false, isMandatory: false);

        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, 2, isMandatory: false);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, 2, isMandatory: false);

        private readonly Alpha _chaveNfe = new Alpha("CHV_DOCe", 44, isMandatory: false, isFixed: false);

        public RegistroD500(IContribStore storeContrib)
            : base("D500")
        {
            _storeContrib = storeContrib;
            // Periods starting on or before the cutoff use the 21-field layout, and later periods
            // use the one that appends CHV_DOCe. The choice is fixed for the life of this
            // instance.
            if (_storeContrib.DataInicio.FirstHour() <= new DateTime(2025, 3, 31))
            {
                AddiFields();
            }
            else
            {
                AddiFields_01_04_25();
            }
        }

        private void AddiFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorPrestServico);
            AddField(_valorServicoNaoTrib);
            AddField(_valorCobradoTerceiros);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codigoInfoComplem);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        /// <summary>
        /// Same fields in the same order as AddiFields, with CHV_DOCe added as the last field.
        /// </summary>
        private void AddiFields_01_04_25()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorPrestServico);
            AddField(_valorServicoNaoTrib);
            AddField(_valorCobradoTerceiros);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codigoInfoComplem);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_chaveNfe);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            Estabelecimento estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            var movimentosD500 = _storeContrib.Movimentos
                .SomenteModelos(ModelosRegistroD500)
                .SomenteEstabelecimento(estabelecimento)
                .SomenteCredito()
                .SomenteSituacoes(SituacoesRegistroD500);

            // Model 55 documents are included only when they carry a CFOP from
            // CfopsEntradaServicoTelecomunicacao, under the same establishment, credit and
            // situation filters.
            var docsIntContErEmSomenteColetaDados = _storeContrib.Movimentos
                .SomenteModelos("55")
                .SomenteEstabelecimento(estabelecimento)
                .SomenteCredito()
                .SomenteComCfops(ConstsPisCofins.CfopsEntradaServicoTelecomunicacao)
                .SomenteSituacoes(SituacoesRegistroD500);

            var lista = movimentosD500.ToList();
            lista.AddRange(docsIntContErEmSomenteColetaDados.ToList());

            // With no movement from either query nothing is written, and child records are not
            // called.
            if (lista.IsEmpty()) return;

            // One group per source document, keyed by ObjType and DocEntry; movements sharing a
            // DocEntry but differing in ObjType form separate lines.
            var grupos = lista.GroupBy(c => new { c.ObjType, c.DocEntry });

            foreach (var grupo in grupos)
            {
                MovimentoContrib movimento = grupo.First();
                var movimentos = grupo.ToList();

                // True only when every movement has both PIS and COFINS CSTs in
                // CST_Sem_Direito_Credito and the entity does not ask to keep such documents.
                // Example: two movements, one with a PIS CST outside that set, give false and the
                // document is written. With ConsiderarDocumentosComCstNaoGeradoresDeCredito set,
                // the result is always false.
                var result = movimentos
                    .TrueForAll(x => (ConstsPisCofins.CST_Sem_Direito_Credito.Contains(x.CstPis) &&
                                    ConstsPisCofins.CST_Sem_Direito_Credito.Contains(x.CstCOFINS)) &&
                                    !_storeContrib.Entidade.ConsiderarDocumentosComCstNaoGeradoresDeCredito);

                if (result)
                    continue;

                // Header fields come from the first movement only, so every movement of a document
                // is expected to share them. Field objects are reused across groups, so each one
                // is assigned on every pass.
                _indicadorOperacao.Value = movimento.IndOper;
                _indicadorEmitente.Value = movimento.IndEmit;
                _codigoParticipante.Value = movimento.Participante;
                _codigoModelo.Value = movimento.Model;
                _codigoSituacao.Value = movimento.Situacao;
                _serie.Value = movimento.SeriesStr;
                _subSerie.Value = movimento.SubStr;
                _numeroDocumento.Value = movimento.Serial;
                _dataDocumento.Value = movimento.DocDate;
                _dataAquisicao.Value = movimento.DocLanc;

                // Amounts are sums over the whole group: VL_SERV takes ValorMercadoria, VL_SERV_NT
                // takes ValorICMSIsentas and VL_DA takes ValorOutrasDA.
                _valorDocumento.Value = movimentos.Sum(c => c.ValorContabil);
                _valorDesconto.Value = movimentos.Sum(c => c.DescontoTotalLinha());
                _valorPrestServico.Value = movimentos.Sum(c => c.ValorMercadoria);
                _valorServicoNaoTrib.Value = movimentos.Sum(c => c.ValorICMSIsentas);
                // Cleared on every pass so no value carries over from a previous document.
                _valorCobradoTerceiros.Value = null;
                _valorDespesasAcessorias.Value = movimentos.Sum(c => c.ValorOutrasDA);
                _valorBaseIcms.Value = movimentos.Sum(c => c.BaseICMS);
                _valorIcms.Value = movimentos.Sum(c => c.ValorICMS);
                _codigoInfoComplem.Value = null;
                _valorPis.Value = movimentos.Sum(c => c.ValorPIS);
                _valorCofins.Value = movimentos.Sum(c => c.ValorCOFINS);
                // Set on every pass, although only the later layout includes this field.
                _chaveNfe.Value = movimento.ChaveNfe;

                // The D500 line is written before its child records so they follow it in the
                // output.
                AppendLine(stringBuilder);

                // Only documents that produced a line are registered, passing the group's first
                // movement and the record code.
                _storeContrib.ConsiderarBaseApuracaoEntradas(movimento, "D500");

                // Each child record receives the group's full movement list as its parent key,
                // which RegistroD501 reads back as movements.
                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, movimentos);
                }
            }
        }

        private static readonly string[] ModelosRegistroD500 =
            { "21", "22", "62" };

        /// <summary>
        /// Situation codes accepted by both queries; a movement with any other code is dropped.
        /// </summary>
        private static readonly string[] SituacoesRegistroD500 =
            { "00", "01", "02", "03", "06", "07", "08" };
    }
}
