/*
 * Writes the A100 lines of one establishment for the movements in the contributions store whose
 * model is in BlocoA.modelos. Movements are grouped by ObjType and DocEntry, so each document
 * yields one line. Documents selected as regular get a full line with summed amounts, each
 * followed at once by the lines of every child record given to the constructor. Documents selected
 * as cancelled get a reduced line with situation 02 and empty values. All regular documents are
 * written before any cancelled one, and every write sets or clears each shared field object first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA100 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Models accepted for A100, read once from BlocoA when the type is initialized.
        /// </summary>
        private static readonly string[] modelosRegistroA100 = BlocoA.modelos;
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set only by the two-argument Append; the override reads it when filtering, so writing
        /// for one establishment must go through that overload.
        /// </summary>
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child records written under each regular document; they are also registered through
        /// AddRecords in the constructor.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        /// <summary>
        /// These field objects hold the values of the line being written and are overwritten for
        /// each document.
        /// </summary>
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 4, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true, null);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 20, false, false, null);
        private readonly Alpha _subSerie = new Alpha("SUB_SER", 20, false, false, null);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 60, true, false, 0);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 60, false, false, null);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataExecucaoServico = new NumericoData("DT_EXEC_SERV", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Alpha _indicadorPagamento = new Alpha("IND_PGTO", 1, false, true, null);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Numerico _valorPisRetido = new Numerico("VL_PIS_RET", 19, false, false, 2);
        private readonly Numerico _valorCofinsRetido = new Numerico("VL_COFINS_RET", 19, false, false, 2);
        private readonly Numerico _valorIss = new Numerico("VL_IS", 19, false, false, 2);

        public RegistroA100(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("A100")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registroMovimentos;
            AddRecords(registroMovimentos.ToList<IRegistro>());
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

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // The establishment is stored first because the override takes no establishment
            // argument.
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ObterMovimentosRegistroA100().ToList();

            // Codes 02 and 05 appear in both arrays; 09 appears only in the list used to select
            // regular documents.
            var situacoesRegulares = new[] {
                "02",
                "09",
                "05"
            };

            var situacoesCanceladas = new[] {
                "02",
                "05"
            };

            var documentoSituacaoRegular = movimentos
                .SomenteSituacoesDiferentes(situacoesRegulares)
                .ToList();

            var documentoSituacaoCancelado = movimentos
                .SomenteSituacoes(situacoesCanceladas)
                .ToList();

            // Regular documents are written first, then cancelled ones; an empty selection writes
            // nothing.
            if (!documentoSituacaoRegular.IsEmpty())
            {
                AppendSituacaoRegular(stringBuilder, documentoSituacaoRegular);
            }

            if (!documentoSituacaoCancelado.IsEmpty())
            {
                AppendSituacaoCanceladoDenegadaOuInutilizada(stringBuilder, documentoSituacaoCancelado);
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroA100()
        {
            return _storeContrib.Movimentos
                        .SomenteEstabelecimento(_estabelecimento)
                        .SomenteModelos(modelosRegistroA100);
        }

        private void AppendSituacaoCanceladoDenegadaOuInutilizada(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            // Grouping by ObjType and DocEntry gives one line per document, even when the document
            // has several movements.
            var movimentosPorSituacao = movimentos.GroupBy(c => new { c.ObjType, c.DocEntry });

            foreach (var movimentoAgrupadoPorSituacao in movimentosPorSituacao)
            {
                // Only the first movement is used, since the cancelled line carries no amounts.
                var movimento = movimentoAgrupadoPorSituacao.First();

                SetMovimentoCancelado(movimento);
                AppendLine(stringBuilder);
            }
        }

        private void SetMovimentoCancelado(Movimento movimento)
        {
            // Every field is set or cleared here because the field objects still hold the previous
            // document's values; without the nulls, a cancelled line would repeat the amounts of
            // an earlier line.
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _serie.Value = movimento.SeriesStr;
            _numeroDocumento.Value = movimento.SerialPrefeitura;
            _chaveNfe.Value = null;
            // COD_SIT is fixed at 02 for every line on this path, whatever the movement's own
            // Situacao.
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

        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            var movimentosPorSituacao = movimentos.GroupBy(c => new { c.ObjType, c.DocEntry });

            foreach (var movimentoAgrupadoPorSituacao in movimentosPorSituacao)
            {
                // The group is listed once, so SetMovimento and every child receive the same
                // movements.
                var movimentoAgrupado = movimentoAgrupadoPorSituacao.ToList();
                SetMovimento(movimentoAgrupado);
                AppendLine(stringBuilder);

                // Children are written right after their parent A100 line, each receiving the
                // whole group, so the detail lines follow the document they belong to.
                foreach (var regitsroMovimentoDetalhe in _registrosMovimentos)
                {
                    regitsroMovimentoDetalhe.Append(stringBuilder, movimentoAgrupado);
                }
            }
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
            // Identifying fields come from the first movement of the group; amounts are sums over
            // the whole group.
            var movimento = movimentoAgrupado.First();
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _serie.Value = movimento.SeriesStr;
            _numeroDocumento.Value = movimento.SerialPrefeitura;
            _chaveNfe.Value = movimento.ChaveNfe;
            _codigoSituacao.Value = movimento.Situacao;
            _codigoParticipante.Value = ObterCodigoParticipante(movimento);
            _dataDocumento.Value = movimento.DocDoc;
            _dataExecucaoServico.Value = movimento.CompDate;

            // When CompDate is DateTime.MinValue, DT_EXEC_SERV falls back to DocLanc.
            if (movimento.CompDate == DateTime.MinValue)
                _dataExecucaoServico.Value = movimento.DocLanc;

            _indicadorPagamento.Value = movimento.TipoPagamento;
            // For example, two movements with ValorContabil 100.00 and 50.50 give a VL_DOC of
            // 150.50.
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.DescontoTotalLinha);
            _valorBasePis.Value = movimentoAgrupado.Sum(c => c.BasePis);
            _valorPis.Value = movimentoAgrupado.Sum(c => c.ValorPis);
            _valorBaseCofins.Value = movimentoAgrupado.Sum(c => c.BaseCofins);
            _valorCofins.Value = movimentoAgrupado.Sum(c => c.ValorCofins);
            _valorPisRetido.Value = movimentoAgrupado.Sum(c => c.ValorPisRetido);
            _valorCofinsRetido.Value = movimentoAgrupado.Sum(c => c.ValorCofinsRetido);
            // Retained ISS wins when its sum is positive. For example, retained sums of 0 with ISS
            // values 5 and 3 give 8, while a retained sum of 2 gives 2 regardless of ValorIss.
            _valorIss.Value = movimentoAgrupado.Sum(c => c.ValorIssRetido) > 0 ? movimentoAgrupado.Sum(c => c.ValorIssRetido) : movimentoAgrupado.Sum(c => c.ValorIss);
        }

        /// <summary>
        /// Returns CardCode unless the participant is left out, in which case it returns an empty
        /// string; it is public and reads the store settings on each call.
        /// </summary>
        public string ObterCodigoParticipante(Movimento movimento)
        {
            // The consumer case needs IndicadorConsumidor equal to Consts.IndicadorConsumidorFinal
            // and IndOper equal to "1", and it applies only while the store setting
            // NaoEscriturarConsumidorFinalNFCe is on.
            var consumidorFinaEmitidoPorNotaFiscalEletronica = movimento.IndicadorConsumidor == Consts.IndicadorConsumidorFinal && movimento.IndOper == "1";

            var naoEscriturarConsumidorFinalEmitidoPorNotaFiscalEletronica = _storeContrib.PisCofinsSetting.NaoEscriturarConsumidorFinalNFCe && consumidorFinaEmitidoPorNotaFiscalEletronica;

            // A movement whose Cpf and Cnpj are both null or empty gets no code, whatever the
            // setting; for example, Cpf "" with Cnpj null returns an empty string.
            var semCpfEmpresaParceira = string.IsNullOrEmpty(movimento.Cpf) && string.IsNullOrEmpty(movimento.Cnpj);

            var naoEscriturarParceiroDeNegocio = naoEscriturarConsumidorFinalEmitidoPorNotaFiscalEletronica || semCpfEmpresaParceira;

            if (naoEscriturarParceiroDeNegocio)
            {
                return string.Empty;
            }

            return movimento.CardCode;
        }
    }
}
