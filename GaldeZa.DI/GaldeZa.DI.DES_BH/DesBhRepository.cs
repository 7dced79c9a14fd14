/*
 * Builds the DES-BH service-note records of one escrituração from the fiscal movements of its
 * entity and period. CarregaNotasDeServico drives the work. It loads entry and exit movements
 * filtered by document model, then the items those movements use, the entity and its service
 * codes. It then rebuilds the provided-service notes, one per exit movement, and the taken-service
 * notes, one per grouped entry document. The loaders share state through instance fields of a
 * single shared instance, so LoadMovimentos must run before LoadItens and both note loaders. The
 * public lookup helpers that read _entidade or _taxOneDb rely on CarregaNotasDeServico having run
 * first.
 */
using Obberel.DI;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Counties;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Payments;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.QueryParams;
using GaldeZa.DI.Servicos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES_BH
{
    /// <summary>
    /// Only one instance exists, obtained through ObterInstacia. Its fields keep the data of the
    /// most recent CarregaNotasDeServico call until the next call overwrites them.
    /// </summary>
    public class DesBhRepository
    {
        /// <summary>
        /// Entry movements in the period whose model is 03, 3A, 3B, 99, RP or 17.
        /// </summary>
        private List<Movimento> _movimentosEntrada;
        /// <summary>
        /// Exit movements in the period whose model is 03, 3A, 3B or 99, followed by the model 55
        /// movements whose item is flagged as a service.
        /// </summary>
        private List<Movimento> _movimentosSaida;
        /// <summary>
        /// Only the entity's items whose code occurs in either movement list, so GetItem searches a
        /// reduced set.
        /// </summary>
        private List<Item> _itens;
        /// <summary>
        /// Every query here reads CompanyDb or ID from this field. It is first set at the start of
        /// CarregaNotasDeServico and reloaded later by LoadEntidade.
        /// </summary>
        Entidade _entidade;
        /// <summary>
        /// Database name that ObtemChaveNfseDaDoc reads the Doc table from. In a hosted environment
        /// it is the entity's company database; otherwise it is the fixed name.
        /// </summary>
        private string _taxOneDb;
        /// <summary>
        /// Service codes of the current entity, searched per item by ObterCodigoDeServico.
        /// </summary>
        private List<CodigoServico> _codigoServico;
        /// <summary>
        /// Static, so the series mapping repository is created once and shared by every call.
        /// </summary>
        private static readonly SerieDesBHRepositorio _serieDesBH = new SerieDesBHRepositorio();
        /// <summary>
        /// Private so that ObterInstacia is the only way to get an instance.
        /// </summary>
        private DesBhRepository() 
        { 
        }

        /// <summary>
        /// Series written when a movement's series is blank or contains only spaces.
        /// </summary>
        private const string SERIE_VAZIA = "0";
        /// <summary>
        /// Value of SituacaoDoDocumento that triggers the closing date and the cancellation reason.
        /// </summary>
        private const int DOCUMENTO_CANCELADO = 2;
        private const string NF = "01";
        private const string MUNICIPIO_BELO_HORIZONTE = "3106200";
        /// <summary>
        /// Model codes as they appear in Movimento.Model; they are compared as exact strings.
        /// </summary>
        private const string NF_SERVICO_MODELO_3 = "03";
        private const string NF_SERVICO_MODELO_3A = "3A";
        private const string NF_SERVICO_AVULSA = "3B";
        private const string NF_SERVICO_ELETRONICA = "99";
        private const string RPA = "RP";
        private const string NF_SERVICO_MODELO_55 = "55";
        private const string NF_SERVICO_MODELO_17 = "17";
        private const int TIPO_NFSE_SAIDA = 13;
        private const int STATUS_AUTORIZADO = 4;
        /// <summary>
        /// A 99 note whose key is exactly this long is classified as a national electronic service
        /// note.
        /// </summary>
        private const int TAMANHO_CHAVE_NFSE_NACIONAL = 50;
        private static DesBhRepository BhRepository { get; set; }

        private readonly IItemRepository _itemRepository = new ItemRepository();
        /// <summary>
        /// Creates the instance lazily on the first call; later calls return that same object
        /// together with its loaded state.
        /// </summary>
        public static DesBhRepository ObterInstacia()
        {
            if (BhRepository == null)
            {
                BhRepository = new DesBhRepository();
            }
            return BhRepository;
        }

        /// <summary>
        /// Order matters here: LoadItens reads the movement lists filled by LoadMovimentos, and
        /// both note loaders need the items, the entity and the service codes already in place.
        /// </summary>
        public void CarregaNotasDeServico(EscrituracaoDesBh escrituracao)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(escrituracao.Entidade, "Entidade");
            // _taxOneDb is computed from this first entity load and is not recomputed after
            // LoadEntidade replaces _entidade.
            _taxOneDb = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? _entidade.CompanyDb : "SBO_TaxOne";
            LoadMovimentos(escrituracao);
            LoadItens(escrituracao);
            LoadEntidade(escrituracao.Entidade);
            LoadCodigoDeServico();
            LoadNotasDeServicoPrestado(escrituracao);
            LoadNotasDeServicoTomado(escrituracao);
            // Runs after both note collections have been rebuilt, so the escrituração carries the
            // deletions and the new notes together.
            escrituracao.SetModifyState();
        }

        private void LoadCodigoDeServico()
        {
            // Filters by the ID of the entity loaded just above.
            _codigoServico = DBTaxOne.GetAll<CodigoServico>(new KeyValuePair<string, object>(CodigoServico.FieldsName.EntidadeId, _entidade.ID));
        }

        /// <summary>
        /// Collects the item codes of both movement lists, fetches every item of the entity, and
        /// keeps those whose code is among the collected codes. Example: entry items A and B plus
        /// exit items B and C keep items A, B and C.
        /// </summary>
        private void LoadItens(EscrituracaoDesBh escrituracao)
        {
            var itemCodes = _movimentosEntrada
                            .Select(c => c.Item)
                            .Union(_movimentosSaida
                            .Select(c => c.Item))
                            .Distinct();
            var itensCompleta = _itemRepository.GetAll(escrituracao.Entidade);
            _itens = itensCompleta.Where(c => itemCodes.Any(i => c.Codigo == i)).ToList();

        }

        /// <summary>
        /// The existing notes are flagged for deletion before the flag is checked. When generation
        /// is off, the previous notes are therefore still dropped and no new ones are added.
        /// </summary>
        private void LoadNotasDeServicoPrestado(EscrituracaoDesBh escrituracao)
        {
            escrituracao.NotasDeServicoPrestado.SetState(eState.Delete);
            if (!escrituracao.GerarNotasServicosPrestados)
            {
                return;
            }
            // Produces one note per exit movement with no grouping, unlike the taken-service
            // notes.
            foreach (Movimento movimento in _movimentosSaida)
            {
                var notaDeServico = DBTaxOne.CreateObject<NotaDeServicoPrestadoDesBh>();
                // First throws if no loaded item has the movement's item code.
                var item = GetItem(movimento);
                var codigoServico = ObterCodigoDeServico(item);
                var municipio = ObterMunicipioDes(movimento);
                notaDeServico.DataEmissao = movimento.DocDoc;
                notaDeServico.ItemCode = movimento.Item;
                // Prefers the CTISS code from the entity's service code for this item. When no
                // service code matches, it falls back to the item's own activity code.
                notaDeServico.CodAtividadeEconomica = codigoServico?.CodigoCTISS ?? item.CodigoDeAtividadeDaDecleracaoDeServico;
                notaDeServico.CodServicoPrestado = item.CodigoDeServicoDaDeclaracaoDeSercvico;
                notaDeServico.ChaveNfse = movimento.ChaveNfe;
                notaDeServico.ModeloDocumento = movimento.Model;
                // The blank check runs on the space-stripped series, but a non-blank series is
                // kept exactly as stored, spaces included.
                notaDeServico.SerieDocumento = movimento.SeriesStr.RemoverTodosOsCaracteresEspacos().IsNullOrEmpty() ? SERIE_VAZIA : movimento.SeriesStr ;
                notaDeServico.SubSerieDocumento = movimento.SubStr;
                // A situation of 0 is replaced by the NaoCancelado value; any other situation
                // passes through unchanged.
                notaDeServico.SituacaoDoDocumento = movimento.Situacao.To<int>() == 0 ? SituacaoDoDocumentoEnum.NaoCancelado.To<int>() : movimento.Situacao.To<int>();
                // A cancelled note gets the Cancelada value in all three tax fields. Otherwise
                // each field takes the movement's value, or the no-incidence default when that
                // value is blank.
                if (notaDeServico.SituacaoDoDocumento == SituacaoDoDocumentoEnum.Cancelado.To<int>())
                {
                    notaDeServico.TipoNegocio = TipoNegocioEnum.Cancelada.To<int>().To<string>();
                    notaDeServico.ExigibilidadeISS = ExigibilidadeIssQnEnum.Cancelada.To<int>().To<string>();
                    notaDeServico.RegimeEspecialTrib = RegimeEspecialDeTributacaoEnum.Cancelada.To<int>().To<string>();
                }
                else
                {
                    notaDeServico.TipoNegocio = TratarCampoInvalido(movimento.TipoNegocio, TipoNegocioEnum.NãoIncidencia.To<int>());
                    notaDeServico.ExigibilidadeISS = TratarCampoInvalido(movimento.ExigibilidadeISS, ExigibilidadeIssQnEnum.NaoIncidencia.To<int>());
                    notaDeServico.RegimeEspecialTrib = TratarCampoInvalido(movimento.RegimeEspecialTributacao, RegimeEspecialDeTributacaoEnum.NaoIncidência.To<int>());
                }
                // 1 when withheld ISS is positive, otherwise 2, which includes zero and negative
                // amounts.
                notaDeServico.TipoRecolhimentoISSQN = movimento.ValorIssRetido > 0 ? 1 : 2;
                notaDeServico.DocEntry = movimento.DocEntry;
                // The start and end numbers both take the municipal serial, so each note covers a
                // single number.
                notaDeServico.NumeroDocumento = movimento.SerialPrefeitura;
                notaDeServico.NumeroFinal = movimento.SerialPrefeitura;
                notaDeServico.ValorBrutoDocumento = movimento.ValorMercadoria;
                notaDeServico.ValorServico = movimento.ValorMercadoria;
                notaDeServico.Aliquota = movimento.AliqIssValor;
                notaDeServico.DataCompetencia = movimento.DocDoc;
                notaDeServico.BaseDeCalculo = movimento.ValorBaseIss;
                notaDeServico.ISSDevido = movimento.ValorIss;
                notaDeServico.TomadorServIntermed = false;
                notaDeServico.CardCodeTomador = movimento.CardCode;
                // Only cancelled notes get a closing date, taken from the movement's due date.
                if (notaDeServico.SituacaoDoDocumento == DOCUMENTO_CANCELADO)
                {
                    notaDeServico.DataDeEncerramento = movimento.DocDueDate;
                }
                // If no county matched the IBGE code, these three values come from an empty
                // County.
                notaDeServico.LocalDoServicoPrestado = municipio.CodigoIbge;
                notaDeServico.MunicipioDoServicoPrestado = municipio.Municipio;
                notaDeServico.EstadoDoServicoPrestado = municipio.UF;
                notaDeServico.MotivoCancelamento = ObterMotivoDeCancelamento(notaDeServico.SituacaoDoDocumento);
                // Must run after ChaveNfse is set, because the key length decides whether a 99
                // note is national. It replaces the raw model code with the DES-BH enum number.
                ValidaModeloServicoPrestado(notaDeServico);
                escrituracao.NotasDeServicoPrestado.Add(notaDeServico);
            }
        }

        /// <summary>
        /// Matches both the item code and the entity ID. A null result makes the caller fall back
        /// to the item's activity code.
        /// </summary>
        private CodigoServico ObterCodigoDeServico(Item item)
        {
            return _codigoServico.FirstOrDefault(c => c.ItemCode == item.Codigo && c.EntidadeId == _entidade.ID);
        }

        /// <summary>
        /// Cancelled documents get the OutrosMotivos reason; every other situation gets Nenhum.
        /// </summary>
        private int ObterMotivoDeCancelamento(int situacaoDoDocumento)
        {
            if (situacaoDoDocumento == DOCUMENTO_CANCELADO)
            {
                return MotivoDeCancelamentoEnum.OutrosMotivos.To<int>();
            }
            return MotivoDeCancelamentoEnum.Nenhum.To<int>();
        }

        /// <summary>
        /// Returns valor unless it is empty once all spaces are removed, in which case the default
        /// number is returned as a string. Example: valor "  " with default 2 gives "2".
        /// </summary>
        private string TratarCampoInvalido(string valor, int valorPadroa)
        {
            if (!valor.RemoverTodosOsCaracteresEspacos().IsNullOrEmpty())
            {
                return valor;
            }
            return valorPadroa.To<string>();
        }

        /// <summary>
        /// Uses the movement's origin IBGE code unless it is empty or "0". Otherwise it takes the
        /// county of the partner's first ship-to address and converts it to an IBGE code. The
        /// resulting code is then resolved to name and state through ObterCodigoIbge.
        /// </summary>
        public MunicipioDes ObterMunicipioDes(Movimento movimento)
        {
            string ibgeCode;
            if (!movimento.OrigemIbge.IsNullOrEmpty() && movimento.OrigemIbge != "0")
            {
                ibgeCode = movimento.OrigemIbge;
            }
            else
            {

                var parceiroDeNegocio = GetParceiroDeNegocio(_entidade.CompanyDb, movimento.CardCode);
                // Cidade holds the address's County value, which GetCodigoIBGEMunicipio reads as a
                // county key after stripping it to digits.
                ibgeCode = GetCodigoIBGEMunicipio(parceiroDeNegocio.Cidade, _entidade.CompanyDb);
            }
            MunicipioDes municipioDes = new MunicipioDes();
            var row = ObterCodigoIbge(ibgeCode, _entidade);
            municipioDes.CodigoIbge = row.IbgeCode;
            municipioDes.Municipio = row.Name;
            municipioDes.UF = row.State;
            return municipioDes;
        }

        /// <summary>
        /// Queries the County table of the entity's company database by IBGE code. It returns the
        /// first row, or an empty County when none matches, so callers never receive null.
        /// </summary>
        public County ObterCodigoIbge(string ibgeCode, Entidade enidade)
        {
            var repositorio = new County(enidade.CompanyDb);
            var query = new TableQuery(repositorio);
            query.Where.Add(new QueryParam(repositorio.Collumns[County.FieldsName.IbgeCode], eCondition.Equal, ibgeCode));
            return repositorio.FillCollection<County>(query).FirstOrDefault() ?? new County();

        }

        /// <summary>
        /// Throws when the item code is missing from _itens; LoadItens keeps only codes taken from
        /// the movements.
        /// </summary>
        private Item GetItem(Movimento movimento)
        {
            return _itens.First(c => c.Codigo == movimento.Item);
        }

        /// <summary>
        /// Groups entry movements by DocEntry, date, model, series, subseries, serial and partner,
        /// so each document yields one note. Amounts are summed across its lines, and keys, rates
        /// and dates take the maximum.
        /// </summary>
        private void LoadNotasDeServicoTomado(EscrituracaoDesBh escrituracao)
        {
            escrituracao.NotasDeServicoTomado.SetState(eState.Delete);
            var movimentoEntSaida = _movimentosEntrada
                                        .ToList().GroupBy(c => new
                                        {
                                            c.DocEntry,
                                            c.DocDoc,
                                            c.Model,
                                            c.SeriesStr,
                                            c.SubStr,
                                            c.Serial,
                                            c.CardCode
                                        })
                                        .ToList();
            // The entity's own IBGE code, used as the service location when no line carries an
            // origin code.
            var ibgeCodeEntidade = GetCodigoIBGEMunicipio(_entidade.Municipio.To<string>(), _entidade.CompanyDb);
            foreach (var movEntrada in movimentoEntSaida)
            {
                var notaServicoTomado = new NotaDeServicoTomadoDesBh();
                notaServicoTomado.DataEmissao = movEntrada.Key.DocDoc;
                ObterMunicipioDes(movEntrada.First());
                // Max over strings skips nulls and picks the ordinally greatest key, so a filled
                // key wins over empty ones.
                notaServicoTomado.ChaveNfse = movEntrada.Max(v => v.ChaveNfe);
                notaServicoTomado.ModeloDocumento = movEntrada.Key.Model;
                notaServicoTomado.SerieDocumento = ObterSerieServicoTomado(movEntrada);
                notaServicoTomado.SubSerieDocumento = movEntrada.Key.SubStr;
                notaServicoTomado.MotivoNaoRetencao = TratarCampoInvalido(movEntrada.Max(c => c.MotivoNaoRetencao), MotivoDeNaoRetencaoEnum.NaoRetido.To<int>());
                // True when the withheld ISS summed over the document's lines is positive.
                notaServicoTomado.TipoRecolhimentoISSQN = movEntrada.Sum(c => c.ValorIssRetido) > 0;
                notaServicoTomado.DocEntry = movEntrada.Key.DocEntry;
                // Must follow the DataEmissao assignment, because the emission-date option copies
                // that value.
                ObterDataDePagamento(escrituracao, notaServicoTomado, movEntrada.Key.DocEntry, movEntrada.Max(c => c.DocDueDate), movEntrada.Max(c => c.DataEntradaSaida));
                notaServicoTomado.NumeroDocumento = movEntrada.Key.Serial.To<string>();
                notaServicoTomado.ValorBrutoDocumento = movEntrada.Sum(c => c.ValorMercadoria);
                // Uses the summed withheld base when it is positive, otherwise the summed
                // merchandise value. Example: bases 0 and 0 with values 100 and 50 give 150.
                notaServicoTomado.ValorServico = movEntrada.Sum(c => c.BaseIssRetido) > 0 ? movEntrada.Sum(c => c.BaseIssRetido) : movEntrada.Sum(c => c.ValorMercadoria);
                notaServicoTomado.Aliquota = movEntrada.Max(c => c.AliqIssRetido);
                notaServicoTomado.BaseDeCalculo = movEntrada.Sum(c => c.BaseIssRetido);
                notaServicoTomado.ISSDevido = movEntrada.Sum(c => c.ValorIssRetido);
                notaServicoTomado.TomadorServIntermed = false;
                notaServicoTomado.CardCodePrestador = movEntrada.Key.CardCode;
                // Uses the greatest origin IBGE code among the lines when it differs from the
                // empty string; otherwise it uses the entity's code.
                notaServicoTomado.LocalDoServicoPrestado = movEntrada.Max(c => c.OrigemIbge) != string.Empty ? movEntrada.Max(c => c.OrigemIbge) : ibgeCodeEntidade;
                string ChaveNfse = ObtemChaveNfseDaDoc(movEntrada.Key.DocEntry);
                // Besides the model, this also fills SitEspecResponsabil from the provider's
                // partner record.
                ValidaModeloServicoTomado(notaServicoTomado, ChaveNfse, escrituracao);
                escrituracao.NotasDeServicoTomado.Add(notaServicoTomado);
            }
        }

        /// <summary>
        /// The group key is an anonymous type received as dynamic, so its members are read at run
        /// time and cast to string. A blank series becomes "0"; otherwise the series is mapped
        /// through the DES-BH series repository. Model 17 then gets a "1" prefix, so a mapped "2"
        /// becomes "12".
        /// </summary>
        private string ObterSerieServicoTomado(IGrouping<dynamic, Movimento> movEntrada)
        {
            string seriesStr = movEntrada.Key.SeriesStr as string;
            string modelo = movEntrada.Key.Model as string;

            string serieDesBH = seriesStr.RemoverTodosOsCaracteresEspacos().IsNullOrEmpty() ? "0" : ObterSerieDesBH(seriesStr);

            if (modelo.Equals(NF_SERVICO_MODELO_17))
            {
                serieDesBH = "1" + serieDesBH;
            }

            return serieDesBH;
        }

        private string ObterSerieDesBH(string seriesStr)
        {
            // Returns the SerieDesBh property of the record that the shared repository finds for
            // the series.
            return _serieDesBH.GetSerieDesBh(seriesStr).SerieDesBh;
        }

        /// <summary>
        /// With the "E" option the payment date is the emission date, and with "L" it is the latest
        /// entry date of the lines. With any other value it is the date of a matching payment, or
        /// the latest due date when ObterPagamento returns null.
        /// </summary>
        private void ObterDataDePagamento(EscrituracaoDesBh escrituracao, NotaDeServicoTomadoDesBh notaServicoTomado, int docentry, DateTime docduedate, DateTime docLanc)
        {
            string TipoReconhecimentoCreditoEmitido = "E";
            string TipoReconhecimentoCreditoLancamento = "L";
            if (escrituracao.TipoReconhecimentoCredito == TipoReconhecimentoCreditoEmitido)
            {
                notaServicoTomado.DataPagamento = notaServicoTomado.DataEmissao;
                return;
            }
            else if (escrituracao.TipoReconhecimentoCredito == TipoReconhecimentoCreditoLancamento)
            {
                notaServicoTomado.DataPagamento = docLanc;
                return;
            }
            var pagamento = ObterPagamento(docentry);
            notaServicoTomado.DataPagamento = pagamento?.DocDate ?? docduedate;
        }

        /// <summary>
        /// Entry movements accept six service models, including RP and 17, while exit movements
        /// accept four. Model 55 exits are added afterwards, filtered by the item's service flag
        /// instead of by model alone.
        /// </summary>
        private void LoadMovimentos(EscrituracaoDesBh escrituracao)
        {
            var movimentoRepositorio = new MovimentoRepositorio();
            var movimentoDeEntrada = movimentoRepositorio.GetAll(escrituracao.Entidade, IndicadorOperacaoEnum.Entrada, escrituracao.DataInicial, escrituracao.DataFinal);
            _movimentosEntrada = movimentoDeEntrada
            .Where(c => c.Model == NF_SERVICO_MODELO_3 ||
                        c.Model == NF_SERVICO_MODELO_3A ||
                        c.Model == NF_SERVICO_AVULSA ||
                        c.Model == NF_SERVICO_ELETRONICA ||
                        c.Model == RPA ||
                        c.Model == NF_SERVICO_MODELO_17)
            .ToList();
            var movimentoDeSaida = movimentoRepositorio.GetAll(escrituracao.Entidade, IndicadorOperacaoEnum.Saida, escrituracao.DataInicial, escrituracao.DataFinal);
            _movimentosSaida = movimentoDeSaida
            .Where(c => c.Model == NF_SERVICO_MODELO_3 ||
                        c.Model == NF_SERVICO_MODELO_3A ||
                        c.Model == NF_SERVICO_AVULSA ||
                        c.Model == NF_SERVICO_ELETRONICA)
            .ToList();
            // Receives the unfiltered exit list, because the model 03 to 99 filter above would
            // already have removed every model 55 movement.
            _movimentosSaida.AddRange(ObterMovimentosSaidaModelo55(movimentoDeSaida));

            // For 99 exits, the key is read first from the SAP document's access-key field. When
            // that is null or whitespace, it falls back to the Doc table.
            foreach (var movimento in _movimentosSaida.Where(c => c.Model == NF_SERVICO_ELETRONICA))
            {
                movimento.ChaveNfe = ObtemChaveNfseDoDocumentoSap(movimento.IndicadorOperacao, movimento.DocEntry);
                if (string.IsNullOrWhiteSpace(movimento.ChaveNfe))
                {
                    movimento.ChaveNfe = ObtemChaveNfseDaDoc(movimento.DocEntry);
                }
            }

        }
        /// <summary>
        /// Runs a scalar query for the greatest KeyNfe of the entity's Doc rows with DocType 13 and
        /// this DocEntry, with null keys read as empty. It uses _taxOneDb and _entidade, so it
        /// depends on CarregaNotasDeServico having run.
        /// </summary>
        public string ObtemChaveNfseDaDoc(int pDocEntry)
        {
            var sql = $@"select MAX(IsNull([KeyNfe],''))
                           from [{_taxOneDb}]..[Doc] 
                           where [EntityId] = '{_entidade.ID}' 
                             AND [DocType] = 13
                             AND [DocEntry] = {pDocEntry}";
            sql = ConvertExtension.ConvertSql(sql);
            var result = Connection.Instance.SqlExecuteScalar<string>(sql);
            return result;
        }


        public string ObtemChaveNfseDoDocumentoSap(IndicadorOperacaoEnum operacao, int pDocEntry)
        {
            // Exit movements read the sales invoice table OINV; any other operation reads the
            // purchase invoice table OPCH, both in the company database.
            var table = operacao == IndicadorOperacaoEnum.Saida ? "OINV" : "OPCH";
            var sql = $@"select MAX(IsNull([U_ChaveAcesso],''))
                           from [{_entidade.CompanyDb}]..[{table}] 
                           where [DocEntry] = {pDocEntry}";
            sql = ConvertExtension.ConvertSql(sql);
            var result = Connection.Instance.SqlExecuteScalar<string>(sql);
            return result;
        }

        /// <summary>
        /// Groups the model 55 exits by item and keeps a whole group when its first movement has
        /// ItemServico set, so the flag is read from one movement per item. An empty input returns
        /// an empty list.
        /// </summary>
        private List<Movimento> ObterMovimentosSaidaModelo55(List<Movimento> movimentosSaida)
        {
            List<Movimento> movimentosSaidaModelo55 = new List<Movimento>();
            if (!movimentosSaida.Any())
            {
                return movimentosSaidaModelo55;
            }
            var movimentos55 = movimentosSaida
                .Where(c => c.Model == NF_SERVICO_MODELO_55)
                .ToList()
                .GroupBy(c => c.Item);
            foreach (var movimento in movimentos55)
            {
                if (movimento.First().ItemServico)
                {
                    movimentosSaidaModelo55.AddRange(movimento.ToList());
                }
            }
            return movimentosSaidaModelo55;
        }

        private void LoadEntidade(int entidadeId)
        {
            // Replaces the entity loaded at the start of CarregaNotasDeServico with one fetched
            // without the table name argument.
            _entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);
        }

        /// <summary>
        /// Loads the document as a purchase invoice and returns null unless its ObjType is
        /// PurchaseInvoices. It then finds payment lines that reference that DocEntry and invoice
        /// type. It returns the first payment whose DocNum is among those lines and whose Canceled
        /// column is "N", or null.
        /// </summary>
        private OutgoingPayments ObterPagamento(int docEntry)
        {
            string companydb = _entidade.CompanyDb;
            var document = B1Helper.GetDocument(docEntry, eDocumentObjectType.PurchaseInvoices, companydb);
            if (document.ObjType != eDocumentObjectType.PurchaseInvoices)
            {
                return null;
            }
            var paymentDetail = B1Helper.GetAll<OutgoingPaymentsLine>(companydb,
                                                                          new KeyValuePair<string, object>(OutgoingPaymentsLine.FieldsName.DocEntry, document.DocEntry),
                                                                          new KeyValuePair<string, object>(OutgoingPaymentsLine.FieldsName.InvType, document.ObjType.To<int>()));
            if (!paymentDetail.Any())
            {
                return null;
            }

            var docNums = paymentDetail.Select(c => c.DocNum).ToArray();
            var payment = new OutgoingPayments(companydb);
            var paymentQuery = new TableQuery(payment, true, "T0");
            paymentQuery.Where.Add(new QueryParam(payment.Collumns[OutgoingPayments.FieldsName.DocNum], eCondition.In, docNums));
            paymentQuery.Where.Add(new QueryParam(payment.Collumns[IncomingPayment.FieldsName.Canceled], eCondition.Equal, "N"));
            return payment.FillCollection<OutgoingPayments>(paymentQuery).FirstOrDefault();
        }

        /// <summary>
        /// Combines three lookups: the partner row with two extra user fields, the fiscal ID row
        /// with an empty Address, and the first ship-to address. Missing parts give empty strings.
        /// Telefone concatenates the two phone columns, which yields an empty string when the row
        /// is missing, while SitEspResp and SimplesNacional become null.
        /// </summary>
        public ParceiroDeNegocioDesBh GetParceiroDeNegocio(string companyDB, string CardCode)
        {
            var bp = new BusinessPartner(companyDB);
            var bpQueryRetorno = new TableQuery(bp);
            // These fields are added to the select so the row can later be indexed by the names
            // U_TX_SitResp and U_TX_SN.
            var fieldSitEsp = new TableAdapterField("U_TX_SitResp", "Situação Esp. de Responsabilidade", 1);
            var fieldSN = new TableAdapterField("U_TX_SN", "Simples Nacional", 1);
            bpQueryRetorno.Where.Add(new QueryParam(bp.Collumns[BusinessPartner.FieldsName.CardCode], CardCode));
            bpQueryRetorno.Fields.Add(fieldSitEsp);
            bpQueryRetorno.Fields.Add(fieldSN);
            var dt = bp.GetData(bpQueryRetorno);
            var row = dt.Rows.Count > 0 ? dt.Rows[0] : null;

            var bpFiscalID = new BusinessPartnerFiscalID(companyDB);
            bpQueryRetorno = new TableQuery(bpFiscalID);
            bpQueryRetorno.Where.Add(new QueryParam(bpFiscalID.Collumns[BusinessPartnerFiscalID.FieldsName.CardCode], CardCode));
            bpQueryRetorno.Where.Add(new QueryParam(bpFiscalID.Collumns[BusinessPartnerFiscalID.FieldsName.Address], ""));
            bpFiscalID = bpFiscalID.FillCollection<BusinessPartnerFiscalID>(bpQueryRetorno).FirstOrDefault();
            // Cidade below comes from this address's County, which callers pass to
            // GetCodigoIBGEMunicipio.
            var bpAddress = B1Helper.GetBusinessPartnerAddress(CardCode, eAdresType.S, companyDB).FirstOrDefault();
            var parceiroDeNegocioDesBh = new ParceiroDeNegocioDesBh()
            {
                InscricaoMunicipal = bpFiscalID?.TaxId3 ?? string.Empty,
                CNPJ = bpFiscalID?.TaxId0 ?? string.Empty,
                CPF = bpFiscalID?.TaxId4 ?? string.Empty,
                Logradouro = bpAddress?.Street ?? string.Empty,
                Nome = row?[BusinessPartner.FieldsName.CardName]?.ToString() ?? string.Empty,
                NumeroImovel = bpAddress?.StreetNo ?? string.Empty,
                Complemento = bpAddress?.StreetNo ?? string.Empty,
                Bairro = bpAddress?.Block ?? string.Empty,
                Cidade = bpAddress?.County ?? string.Empty,
                Pais = bpAddress?.Country ?? string.Empty,
                Estado = bpAddress?.State ?? string.Empty,
                CEP = bpAddress?.ZipCode ?? string.Empty,
                Telefone = row?[BusinessPartner.FieldsName.Phone2]?.ToString() + row?[BusinessPartner.FieldsName.Phone1]?.ToString(),
                Email = row?[BusinessPartner.FieldsName.E_Mail]?.ToString() ?? string.Empty,
                SitEspResp = row?["U_TX_SitResp"]?.ToString(),
                SimplesNacional = row?["U_TX_SN"]?.ToString(),
            };
            return parceiroDeNegocioDesBh;
        }

        private void ValidaModeloServicoPrestado(NotaDeServicoPrestadoDesBh notaServicoPrestado)
        {
            // Maps the raw model and key to the DES-BH enum, then stores the enum's number as the
            // model and its description alongside it.
            var modelo = ValidarModeloServicoPrestado(notaServicoPrestado.ModeloDocumento, notaServicoPrestado.ChaveNfse);
            notaServicoPrestado.ModeloDocumento = modelo.To<int>().To<string>();
            notaServicoPrestado.DescModeloDaNota = modelo.GetDescription();
        }

        /// <summary>
        /// Compares the provider's IBGE code, taken from its ship-to county, with the entity's IBGE
        /// code. GetParceiroDeNegocio always returns an object, so the partner here is not null.
        /// </summary>
        private void ValidaModeloServicoTomado(NotaDeServicoTomadoDesBh notaServicoTomado, string chaveNfse, EscrituracaoDesBh escrituracao)
        {
            var parceiroDeNegocio = GetParceiroDeNegocio(_entidade.CompanyDb, notaServicoTomado.CardCodePrestador);
            var ibgeprestador = GetCodigoIBGEMunicipio(parceiroDeNegocio?.Cidade, _entidade.CompanyDb);
            var ibgetomador = GetCodigoIBGEMunicipio(_entidade.Municipio.To<string>(), _entidade.CompanyDb);
            var modelo = ValidarModeloServicoTomado(notaServicoTomado, escrituracao, parceiroDeNegocio, ibgeprestador, ibgetomador);

            notaServicoTomado.ModeloDocumento = modelo.To<int>().To<string>();
            notaServicoTomado.DescModeloDaNota = modelo.GetDescription();
            notaServicoTomado.SitEspecResponsabil = parceiroDeNegocio.SitEspResp;
        }

        /// <summary>
        /// The checks run in this order: RP, then 99 with a 50-character key as national, other 99,
        /// 3B, 55, 17, and finally NfServico for anything else such as 03 or 3A. Example: a 99 note
        /// with a 44-character key becomes NfServicoEletronica.
        /// </summary>
        private ModelosDeServicoDesEnum ValidarModeloServicoPrestado(string modeloDocumento, string chaveNfse)
        {
            if (modeloDocumento == RPA)
            {
                return ModelosDeServicoDesEnum.RPA;
            }
            if (modeloDocumento == NF_SERVICO_ELETRONICA && chaveNfse?.Length == TAMANHO_CHAVE_NFSE_NACIONAL)
            {
                return ModelosDeServicoDesEnum.NfServicoEletronicaNacional;
            }
            if (modeloDocumento == NF_SERVICO_ELETRONICA)
            {
                return ModelosDeServicoDesEnum.NfServicoEletronica;
            }
            if (modeloDocumento == NF_SERVICO_AVULSA)
            {
                return ModelosDeServicoDesEnum.NfDeServicosAvulsa;
            }
            if (modeloDocumento == NF_SERVICO_MODELO_55)
            {
                return ModelosDeServicoDesEnum.Danf;
            }
            if (modeloDocumento == NF_SERVICO_MODELO_17)
            {
                return ModelosDeServicoDesEnum.OutrosDocumentos;
            }
            return ModelosDeServicoDesEnum.NfServico;
        }

        /// <summary>
        /// When the escrituração option is on, a provider with SimplesNacional "3" is classified as
        /// national whatever its model. A 50-character key from any other provider becomes
        /// NfServicoEletronica. The remaining checks run in order: RP, 17, a different provider and
        /// entity IBGE code, then 99 national, 99, 3B, and NfServico.
        /// </summary>
        private ModelosDeServicoDesEnum ValidarModeloServicoTomado(NotaDeServicoTomadoDesBh notaDeServicoTomado, EscrituracaoDesBh escrituracao, ParceiroDeNegocioDesBh parceiroDeNegocio, string ibgeprestador, string ibgetomador)
        {
            if (escrituracao.InformarModelo28SomenteParaParceiroMEI)
            {
                if (parceiroDeNegocio.SimplesNacional == "3")
                {
                    return ModelosDeServicoDesEnum.NfServicoEletronicaNacional;
                }
                if (notaDeServicoTomado.ChaveNfse.Length == TAMANHO_CHAVE_NFSE_NACIONAL && parceiroDeNegocio.SimplesNacional != "3")
                {
                    return ModelosDeServicoDesEnum.NfServicoEletronica;
                }
            }
            if (notaDeServicoTomado.ModeloDocumento == RPA)
            {
                return ModelosDeServicoDesEnum.RPA;
            }
            if (notaDeServicoTomado.ModeloDocumento == NF_SERVICO_MODELO_17)
            {
                return ModelosDeServicoDesEnum.OutrosDocumentos;
            }
            // This comes before the model 99 checks, so an electronic note from another
            // municipality is classified as NfDeOutrosMunicipios. A provider without a county
            // gives an empty code, which differs from the entity's code whenever the entity has
            // one.
            if (ibgeprestador != ibgetomador)
            {
                return ModelosDeServicoDesEnum.NfDeOutrosMunicipios;
            }
            if (notaDeServicoTomado.ModeloDocumento == NF_SERVICO_ELETRONICA && notaDeServicoTomado.ChaveNfse.Length == TAMANHO_CHAVE_NFSE_NACIONAL)
            {
                return ModelosDeServicoDesEnum.NfServicoEletronicaNacional;
            }
            if (notaDeServicoTomado.ModeloDocumento == NF_SERVICO_ELETRONICA)
            {
                return ModelosDeServicoDesEnum.NfServicoEletronica;
            }
            if (notaDeServicoTomado.ModeloDocumento == NF_SERVICO_AVULSA)
            {
                return ModelosDeServicoDesEnum.NfDeServicosAvulsa;
            }
            return ModelosDeServicoDesEnum.NfServico;
        }

        /// <summary>
        /// Reduces the value with OnlyNumbers and returns an empty string when nothing is left.
        /// Otherwise it loads the County whose AbsID is that number and returns its IBGE code.
        /// </summary>
        public string GetCodigoIBGEMunicipio(string absID, string companydb)
        {
            absID = absID.OnlyNumbers();
            if (string.IsNullOrEmpty(absID))
            {
                return string.Empty;
            }
            var county = new County(companydb)
            {
                AbsID = absID.To<int>()
            };
            county.GetByKey();
            return county.IbgeCode;
        }

        /// <summary>
        /// Same key handling as GetCodigoIBGEMunicipio, but it returns the whole County, or an
        /// empty County when the value has no digits.
        /// </summary>
        public County ObterMunicipioPeloIbge(string absID, string companydb)
        {
            absID = absID.OnlyNumbers();
            if (string.IsNullOrEmpty(absID))
            {
                return new County();
            }
            var county = new County(companydb)
            {
                AbsID = absID.To<int>()
            };
            county.GetByKey();
            return county;
        }

        public string GetCodigoBacemPais(string countryCode)
        {
            // Looks up the Bacen country record by the given country code and returns its
            // BacenCode.
            var bacemCountry = DBTaxOne.GetByKey<BacenCountry>(countryCode);
            return bacemCountry.BacenCode;
        }


        /// <summary>
        /// Partner data assembled by GetParceiroDeNegocio. Cidade holds the ship-to county value,
        /// and SimplesNacional is compared with "3" when taken-service models are chosen.
        /// </summary>
        public class ParceiroDeNegocioDesBh
        {
            public string CNPJ { get; set; }
            public string InscricaoMunicipal { get; set; }
            public string InscricaoMunicipalPrestador { get; set; }
            public string Logradouro { get; set; }
            public string Nome { get; set; }
            public string NumeroImovel { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string Pais { get; set; }
            public string Estado { get; set; }
            public string CEP { get; set; }
            public string Telefone { get; set; }
            public string Email { get; set; }
            public string CPF { get; set; }
            public string Cidade { get; set; }
            public string SitEspResp { get; set; }
            public string SimplesNacional { get; set; }
        }
    }
}
