/*
 * Builds the C100 lines of the EFD Contribuições file for one establishment, one line per
 * document. Append filters the store's movements by establishment, model and CFOP, and when a
 * setting asks for it also drops model 55 documents whose NCM belongs to C600. It groups the rest
 * by ObjType and DocEntry, and each group fills the shared field objects through SetMovimento
 * before a line is written and the child records are appended. After that it clears the value
 * fields and writes cancelled documents, which carry only their identifying fields. The field
 * objects are instance state reused for every line, so each line's values must be set just before
 * AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using static GaldeZa.DI.Sped.Consts;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC100 : Sped.Registro
    {
        /// <summary>
        /// Models accepted by the SomenteModelos filter in Append; it is internal, so it can be
        /// read outside this class within the assembly.
        /// </summary>
        internal static readonly string[] ModelosRegistroC100 = new[] { "01", "1B", "04", "55", "65" };
        private static readonly ILog Logger = LogFactory.GetLog<RegistroC100>();

        /// <summary>
        /// Source of movements, the entity and PIS/COFINS settings, the NCM list and the period
        /// start date, all read during construction and in Append.
        /// </summary>
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Set once in the constructor by comparing the store's start date with a fixed cutoff;
        /// SetMovimento reads it to replace a "no payment" indicator.
        /// </summary>
        private bool _dataInicioMaiorQue01072019;
        /// <summary>
        /// Each field object below holds the value for one column, and AddiFields registers them in
        /// output order; keep declaration, registration and clearing in step when adding a column.
        /// </summary>
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 3);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9, true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataEntradaOuSaida = new NumericoData("DT_E_S");
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Alpha _indicadorPagamento = new Alpha("IND_PGTO", 255, false, true);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorAbatimentoNaoTributado = new Numerico("VL_ABAT_NT", 19, false, false, 2);
        private readonly Numerico _valorTotalMercadorias = new Numerico("VL_MERC", 19, false, false, 2);
        private readonly Numerico _indicadorFrete = new Numerico("IND_FRT", 1);
        private readonly Numerico _valorFrete = new Numerico("VL_FRT", 19, false, false, 2);
        private readonly Numerico _valorSeguro = new Numerico("VL_SEG", 19, false, false, 2);
        private readonly Numerico _valorOutrasDespesas = new Numerico("VL_OUT_DA", 19, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 19, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 19, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 19, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Numerico _valorPisSt = new Numerico("VL_PIS_ST", 19, false, false, 2);
        private readonly Numerico _valorCofinsSt = new Numerico("VL_COFINS_ST", 19, false, false, 2);
        /// <summary>
        /// Situation codes treated as cancellation: Append excludes them from the grouped lines and
        /// EscreverMovimentosCancelados writes only these.
        /// </summary>
        private readonly string[] _situacoesCancelamento = new[] { "02", "03", "04", "05" };

        public RegistroC100(IContribStore storeContrib)
            : base("C100")
        {
            _storeContrib = storeContrib;

            // This check reads the store, so storeContrib must already hold its start date when
            // the record is built.
            _dataInicioMaiorQue01072019 = _storeContrib.DataInicio >= new DateTime(2012, 7, 1);

            AddiFields();
        }

        /// <summary>
        /// The order of the AddField calls is the order of the columns in each written line, so
        /// inserting a field here moves every later column.
        /// </summary>
        private void AddiFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_numeroDocumento);
            AddField(_chaveNfe);
            AddField(_dataDocumento);
            AddField(_dataEntradaOuSaida);
            AddField(_valorDocumento);
            AddField(_indicadorPagamento);
            AddField(_valorDesconto);
            AddField(_valorAbatimentoNaoTributado);
            AddField(_valorTotalMercadorias);
            AddField(_indicadorFrete);
            AddField(_valorFrete);
            AddField(_valorSeguro);
            AddField(_valorOutrasDespesas);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorIpi);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_valorPisSt);
            AddField(_valorCofinsSt);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent record passes its key values, and the establishment is taken from them to
            // limit movements to that branch.
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            // Energy supply and telecom service CFOPs are removed here. The last filter applies
            // the entity flag for NF-e with the conditional energy CFOP.
            var movimentoFiltrados = _storeContrib.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteModelos(ModelosRegistroC100)
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .SomenteSemCfops(ConstsPisCofins.CfopsEntradaServicoTelecomunicacao)
                .SomenteSemCfops(ConstsPisCofins.CfopsSaidaServicoTelecomunicacao)
                .SomenteSemCfopsEnergiaCondicional(_storeContrib.Entidade.EscriturarNFeCfop251NoC100);

            // When enabled, documents that have any movement with an NCM listed for C600 are
            // removed from C100, either as entries with a C600 entry CFOP or as outputs, and only
            // for model 55.
            if (_storeContrib.PisCofinsSetting.ConsiderarNotasC600PorNcm)
            {
                // NCMs are reduced to digits and deduplicated so the comparison does not depend on
                // punctuation in the stored codes.
                var ncmsC600 = _storeContrib.DefinicoesNcmRegistroC600List.Select(ncm => ncm.NCM.OnlyNumbers()).Distinct().ToArray();

                // Only ObjType and DocEntry are kept, so whole documents are excluded even if only
                // one of their lines matched an NCM.
                var movimentosParaRetirarDoC100 = _storeContrib.Movimentos.SomenteComCfops(ConstsPisCofins.CfopsEntradaC600)
                    .SomenteModelos("55")
                    .SomenteComNcm(ncmsC600)
                    .Select(c => new { c.ObjType, c.DocEntry })
                    .Concat(_storeContrib.Movimentos.SomenteSaidas()
                        .SomenteModelos("55")
                        .SomenteComNcm(ncmsC600)
                        .Select(c => new { c.ObjType, c.DocEntry }));

                // A movement is dropped when its document pair appears in the exclusion set, so
                // every line of that document leaves together.
                movimentoFiltrados = movimentoFiltrados.Where(m => !movimentosParaRetirarDoC100.Any(g => g.ObjType == m.ObjType && g.DocEntry == m.DocEntry));
            }

            // Sorting happens before the in-memory GroupBy, so groups come out in the order of
            // their first movement by operation indicator, entry or exit date and serial, and each
            // group's first element is its earliest by that order.
            var grupoMovimentos = movimentoFiltrados
                .SomenteSituacoesDiferentes(_situacoesCancelamento)
                .OrderBy(c => new { c.IndOper, c.DataEntradaSaida, c.Serial })
                .ToList()
                .GroupBy(x => new { x.ObjType, x.DocEntry })
                .ToList();

            Logger.Debug($" Quantidade de Registros {estabelecimento.Codigo}: {grupoMovimentos.Count} ");

            foreach (var newMovimentos in grupoMovimentos)
            {
                // Materialised so SetMovimento and every child record receive the same list
                // without enumerating the group again.
                var movimentos = newMovimentos
                    .ToList();

                // A document is skipped only when every movement has both PIS and COFINS CST in
                // the no-credit list and the entity is not set to include such documents; with
                // that entity flag on, nothing is skipped here.
                if (movimentos.TrueForAll(x => ConstsPisCofins.CST_Sem_Direito_Credito.Contains(x.CstPis) && ConstsPisCofins.CST_Sem_Direito_Credito.Contains(x.CstCOFINS) && !_storeContrib.Entidade.ConsiderarDocumentosComCstNaoGeradoresDeCredito))
                    continue; // desconsiderar CST sem direito a credio e de nao tributação do c100

                // Fields must be filled before AppendLine, which writes their current values, and
                // the child records follow their parent line.
                SetMovimento(movimentos);
                AppendLine(stringBuilder);
                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, movimentos);
                }
            }

            // Value fields are cleared so cancelled lines written next carry no amounts, dates,
            // participant or payment and freight indicators from the last document.
            LimparCampos();

            // It receives the set filtered before the situation filter, so it still contains the
            // cancelled movements that were left out of the grouped lines.
            EscreverMovimentosCancelados(stringBuilder, movimentoFiltrados, estabelecimento);
        }

        /// <summary>
        /// Clears only the fields that cancelled lines must leave empty; the identifying fields are
        /// overwritten for each cancelled document instead.
        /// </summary>
        private void LimparCampos()
        {
            _codigoParticipante.Value = null;
            _dataDocumento.Value = null;
            _dataEntradaOuSaida.Value = null;
            _indicadorPagamento.Value = null;
            _indicadorFrete.Value = null;
            _valorDocumento.Value = null;
            _valorDesconto.Value = null;
            _valorAbatimentoNaoTributado.Value = null;
            _valorTotalMercadorias.Value = null;
            _valorFrete.Value = null;
            _valorSeguro.Value = null;
            _valorOutrasDespesas.Value = null;
            _valorBaseIcms.Value = null;
            _valorIcms.Value = null;
            _valorBaseIcmsSt.Value = null;
            _valorIcmsSt.Value = null;
            _valorIpi.Value = null;
            _valorPis.Value = null;
            _valorCofins.Value = null;
            _valorPisSt.Value = null;
            _valorCofinsSt.Value = null;
        }

        /// <summary>
        /// Header fields come from the group's first movement and monetary fields are sums over all
        /// its movements; for example, two lines with accounting values 100.00 and 50.50 give a
        /// document value of 150.50.
        /// </summary>
        private void SetMovimento(List<MovimentoContrib> movimentoAgrupado)
        {
            var primeiroMovimento = movimentoAgrupado.First();

            _indicadorEmitente.Value = primeiroMovimento.IndEmit;
            _indicadorOperacao.Value = primeiroMovimento.IndOper;
            _codigoModelo.Value = primeiroMovimento.Model;
            _serie.Value = primeiroMovimento.SeriesStr;
            _numeroDocumento.Value = primeiroMovimento.Serial;
            _chaveNfe.Value = primeiroMovimento.ChaveNfe;
            // Consumer invoices are written with an empty participant code.
            _codigoParticipante.Value = primeiroMovimento.NotaFiscalDeConsumidor() ? string.Empty : primeiroMovimento.Participante;
            _dataDocumento.Value = primeiroMovimento.DocDate;
            _dataEntradaOuSaida.Value = primeiroMovimento.DataEntradaSaida;
            // When the document has no payment and the start-date flag is set, the indicator
            // becomes "others"; otherwise the movement's own indicator is kept.
            _indicadorPagamento.Value = primeiroMovimento.TipoPagamento == IndicadorPagamentoSped.SemPagamento && _dataInicioMaiorQue01072019 ? IndicadorPagamentoSped.Outros : primeiroMovimento.TipoPagamento;
            // The freight indicator is derived from the digits of the Incoterms text.
            _indicadorFrete.Value = primeiroMovimento.Incoterms.OnlyNumbers();
            _codigoSituacao.Value = primeiroMovimento.Situacao;
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);

            // The discount adds the document-level and the line-level discount of each movement.
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.ValorDesconto + c.ValorDescontoLinha);

            _codigoSituacao.Value = primeiroMovimento.Situacao;
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorAbatimentoNaoTributado.Value = movimentoAgrupado.Sum(c => c.ValorAbatimento);
            _valorTotalMercadorias.Value = movimentoAgrupado.Sum(c => c.ValorMercadoriaCustoEstoque());

            _valorFrete.Value = movimentoAgrupado.Sum(c => c.ValorFrete);
            _valorSeguro.Value = movimentoAgrupado.Sum(c => c.ValorSeguro);
            _valorOutrasDespesas.Value = movimentoAgrupado.Sum(c => c.ValorOutrasDA);
            _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseICMS);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorICMS);
            _valorBaseIcmsSt.Value = movimentoAgrupado.Sum(c => c.BaseICMSSt);
            _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorICMSSt);
            _valorIpi.Value = movimentoAgrupado.Sum(c => c.ValorIPI);
            _valorPis.Value = movimentoAgrupado.Sum(c => c.ValorPIS);
            _valorCofins.Value = movimentoAgrupado.Sum(c => c.ValorCOFINS);

            _valorPisSt.Value = movimentoAgrupado.Sum(c => c.ValorPISST);
            _valorCofinsSt.Value = movimentoAgrupado.Sum(c => c.ValorCOFINSST);
        }

        /// <summary>
        /// Grouping by document and all identifying columns yields one key per cancelled document,
        /// which is then written with the value fields cleared earlier.
        /// </summary>
        private void EscreverMovimentosCancelados(Sped.IStringBuilder stringBuilder, IQueryable<MovimentoContrib> movimentos, Sped.Models.Estabelecimento estabelecimento)
        {
            // When the establishment is set not to list cancelled notes in C100, this condition
            // removes every row and nothing is written.
            var movimentosCancelados = movimentos
                .SomenteSituacoes(_situacoesCancelamento)
                .Where(x => !estabelecimento.NaoDestacarNotasCanceladasC100Contribuicoes)
                .GroupBy(c => new
                {
                    c.ObjType,
                    c.DocEntry,
                    c.IndEmit,
                    c.IndOper,
                    c.Model,
                    c.SeriesStr,
                    c.Serial,
                    c.ChaveNfe,
                    c.Situacao
                })
                .Select(x => x.Key)
                .ToList();

            foreach (var movimento in movimentosCancelados)
            {
                _indicadorEmitente.Value = movimento.IndEmit;
                _indicadorOperacao.Value = movimento.IndOper;
                _codigoModelo.Value = movimento.Model;
                _serie.Value = movimento.SeriesStr;
                _numeroDocumento.Value = movimento.Serial;
                _chaveNfe.Value = movimento.ChaveNfe;
                _codigoSituacao.Value = movimento.Situacao;
                // Only identifying fields and situation change per line, so cleared values stay
                // empty across all cancelled lines.
                AppendLine(stringBuilder);
            }
        }
    }
}
