/*
 * Builds A100 document lines for one establishment's movements, filtered to the BlocoA models.
 * Append splits the movements by situation code. Lines outside "02", "09" and "05" go through
 * AppendSituacaoRegular, which groups them by ObjType and DocEntry, fills the field objects with
 * SetMovimento and passes each group's list to every child register. Lines with "02" get a reduced
 * line from SetMovimentoCancelado. Every emitted line reuses the same field objects, so each
 * setter must assign every field before AppendLine is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA100 : Registro
    {
        #region Attributes

        /// <summary>
        /// Supplies the movements, the entity settings used by the credit filter and the PisCofins
        /// settings read by ObterCodigoParticipante.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 4, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 20);
        private readonly Alpha _subSerie = new Alpha("SUB_SER", 20);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 60, true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 60);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataExecucaoServico = new NumericoData("DT_EXEC_SERV", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Alpha _indicadorPagamento = new Alpha("IND_PGTO", 1, false, true);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Numerico _valorPisRetido = new Numerico("VL_PIS_RET", 19, false, false, 2);
        private readonly Numerico _valorCofinsRetido = new Numerico("VL_COFINS_RET", 19, false, false, 2);
        private readonly Numerico _valorIss = new Numerico("VL_IS", 19, false, false, 2);

        #endregion

        #region Constructor

        public RegistroA100(IContribStore storeContrib) : base("A100")
        {
            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_chaveNfe);
            AddField(_dataDocumento);
            AddField(_dataExecucaoServico);
            AddField(_valorDocumento);
            AddField(_indicadorPagamento);
            AddField(_valorDesconto);
            AddField(_valorBasePis);
            AddField(_valorPis);
            AddField(_valorBaseCofins);
            AddField(_valorCofins);
            AddField(_valorPisRetido);
            AddField(_valorCofinsRetido);
            AddField(_valorIss);

        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            var movimentos = _storeContrib.Movimentos.SomenteEstabelecimento(estabelecimento).SomenteModelos(BlocoA.modelos);

            // Movements with situation "09" or "05" match neither array, so they produce no A100
            // line through either path.
            var situacoesNaoIgualACanceladaOuDenegada = new[] { "02", "09", "05" };
            var situacoesIgualACanceladaOuDenegada = new[] { "02" };

            var movimentosRegulares = movimentos.SomenteSituacoesDiferentes(situacoesNaoIgualACanceladaOuDenegada);

            // All regular documents are written before any "02" document, so the output is ordered
            // by path rather than by document.
            AppendSituacaoRegular(stringBuilder, movimentosRegulares);

            var movimentosCanceladosEDenegados = movimentos.SomenteSituacoes(situacoesIgualACanceladaOuDenegada);

            AppendSituacaoCanceladoDenegadaOuInutilizada(stringBuilder, movimentosCanceladosEDenegados);
        }

        private void AppendSituacaoCanceladoDenegadaOuInutilizada(IStringBuilder stringBuilder, IEnumerable<MovimentoContrib> movimentos)
        {
            // Only the first line of each ObjType/DocEntry group is read, so a cancelled document
            // with several lines yields a single A100 line.
            foreach (var movimentoAgrupado in movimentos.GroupBy(c => { return new { c.ObjType, c.DocEntry }; }))
            {
                var movimento = movimentoAgrupado.First();

                SetMovimentoCancelado(movimento);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Every other field is nulled because the field objects still hold the previous document's
        /// values; leaving one out would carry that value into the cancelled line.
        /// </summary>
        private void SetMovimentoCancelado(MovimentoContrib movimento)
        {
            _indicadorEmitente.Value = movimento.IndEmit;
            _indicadorOperacao.Value = movimento.IndOper;
            _serie.Value = movimento.SeriesStr;
            _numeroDocumento.Value = movimento.SerialPrefeitura;

            _chaveNfe.Value = null;
            // COD_SIT is set to "02" rather than copied from the movement, since Append sends only
            // "02" movements down this path.
            _codigoSituacao.Value = "02";
            _valorDocumento.Value = null;
            _codigoParticipante.Value = null;
            _subSerie.Value = null;
            _dataDocumento.Value = null;
            _dataExecucaoServico.Value = null;
            _indicadorPagamento.Value = null;
            _valorDesconto.Value = null;
            _valorBasePis.Value = null;
            _valorPis.Value = null;
            _valorBaseCofins.Value = null;
            _valorCofins.Value = null;
            _valorPisRetido.Value = null;
            _valorCofinsRetido.Value = null;
            _valorIss.Value = null;
        }

        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IQueryable<MovimentoContrib> movimentos)
        {
            foreach (var movimentoAgrupado in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                var movimentos1 = movimentoAgrupado.ToList();

                // A document is skipped only if every one of its lines has both CstPis and
                // CstCOFINS in CST_Sem_Direito_Credito and the entity's
                // ConsiderarDocumentosComCstNaoGeradoresDeCredito is off; a single line with any
                // other CST keeps the whole document.
                if (movimentos1.TrueForAll(x => ConstsPisCofins.CST_Sem_Direito_Credito.Contains(x.CstPis) && ConstsPisCofins.CST_Sem_Direito_Credito.Contains(x.CstCOFINS) && !_storeContrib.Entidade.ConsiderarDocumentosComCstNaoGeradoresDeCredito))
                    continue;

                SetMovimento(movimentos1);

                AppendLine(stringBuilder);

                // Children receive the group's List<MovimentoContrib> as their only key, which
                // RegistroA111 requires as its first argument; they run after AppendLine, so their
                // lines follow this A100 line.
                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, movimentos1);
                }
            }
        }

        private void SetMovimento(List<MovimentoContrib> movimentoAgrupado)
        {
            // Identifying fields come from the group's first line, while monetary fields are sums
            // over all lines; for example, ValorContabil values of 100 and 50 give a VL_DOC of
            // 150.
            var movimento = movimentoAgrupado.First();

            _indicadorEmitente.Value = movimento.IndEmit;
            _indicadorOperacao.Value = movimento.IndOper;
            _serie.Value = movimento.SeriesStr;
            _numeroDocumento.Value = movimento.SerialPrefeitura;

            _chaveNfe.Value = movimento.ChaveNfe;
            _codigoSituacao.Value = movimento.Situacao;
            _codigoParticipante.Value = ObterCodigoParticipante(movimento);
            _dataDocumento.Value = movimento.DocDate;
            _dataExecucaoServico.Value = movimento.CompDate;

            // A CompDate equal to DateTime.MinValue is replaced by DocLanc for DT_EXEC_SERV.
            if(movimento.CompDate == DateTime.MinValue)
            {
                _dataExecucaoServico.Value = movimento.DocLanc;
            }

            _indicadorPagamento.Value = movimento.TipoPagamento;
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.DescontoTotalLinha());
            _valorBasePis.Value = movimentoAgrupado.Sum(c => c.BasePIS);
            _valorPis.Value = movimentoAgrupado.Sum(c => c.ValorPIS);
            _valorBaseCofins.Value = movimentoAgrupado.Sum(c => c.BaseCOFINS);
            _valorCofins.Value = movimentoAgrupado.Sum(c => c.ValorCOFINS);
            _valorPisRetido.Value = movimentoAgrupado.Sum(c => c.ValorPISRF);
            _valorCofinsRetido.Value = movimentoAgrupado.Sum(c => c.ValorCOFINSRF);
            // Withheld ISS takes priority: a positive ValorISSRF sum is used, otherwise the
            // ValorIss sum; with ValorISSRF 0 and 0 and ValorIss 5 and 3, VL_IS is 8.
            _valorIss.Value = movimentoAgrupado.Sum(c => c.ValorISSRF) > 0 ? movimentoAgrupado.Sum(c => c.ValorISSRF) : movimentoAgrupado.Sum(c => c.ValorIss);
        }

        /// <summary>
        /// Returns an empty code only when the consumer-final condition holds and the
        /// foreign-country exception does not; every other case returns Participante.
        /// </summary>
        public string ObterCodigoParticipante(MovimentoContrib movimento)
        {
            // True when the NaoEscriturarConsumidorFinalNFCe setting is on for a final-consumer
            // line with IndOper "1", or whenever the line has neither CPF nor Cnpj, whatever the
            // setting.
            var NaoEscriturarConsumidorFinalNFCe = (this._storeContrib.PisCofinsSetting.NaoEscriturarConsumidorFinalNFCe && movimento.IndicadorConsumidor == Consts.IndicadorConsumidorFinal && movimento.IndOper == "1")
                                            || (string.IsNullOrEmpty(movimento.CPF) && string.IsNullOrEmpty(movimento.Cnpj));

            var EscriturarConsumidorFinalCasoEstrangeiro = _storeContrib.PisCofinsSetting.EscriturarConsumidorFinalCasoEstrangeiro && movimento.Pais != "1058";

            // Example: with the setting on, a final consumer, IndOper "1" and Pais "1058", the
            // result is empty; the same line with another Pais and
            // EscriturarConsumidorFinalCasoEstrangeiro on keeps Participante.
            if (NaoEscriturarConsumidorFinalNFCe && EscriturarConsumidorFinalCasoEstrangeiro)
            {
                return movimento.Participante;
            }

            if (NaoEscriturarConsumidorFinalNFCe)
            {
                return string.Empty;
            }

            return movimento.Participante;
        }
    }
}
