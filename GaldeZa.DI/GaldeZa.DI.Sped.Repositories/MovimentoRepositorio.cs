/*
 * Runs database procedures that generate fiscal movements for establishments, operations and a
 * date range, then reads rows back from the MovFiscal table and turns each into a Movimento. One
 * path uses procedure objects from DBGaldeZa and then reads MovFiscal with a TableQuery, filtered
 * by computer, user, entity and sometimes operation; GetMovimento maps each row. The other path
 * runs injected domain services, reads the generated rows in batches and maps them with
 * MovFiscalParaMovimentoSpedMapper. Generation must always run before the read, because the read
 * filters use values that the procedure run leaves behind. Every public method logs any exception
 * and rethrows it.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extentions;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using Consts = GaldeZa.DI.Sped.Consts;
using MovFiscal = GaldeZa.DI.TabelasTemporarias.MovFiscal;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// Repository that fills IMovimentoRepository on top of DataReaderRepositoryBase, whose
    /// QueryOptionmized performs the row-by-row reads used below. Instances hold resolved services
    /// and a mapper, but no per-call state. Each call creates its own procedure objects and
    /// queries.
    /// </summary>
    public class MovimentoRepositorio : DataReaderRepositoryBase, IMovimentoRepository
    {
        /// <summary>
        /// Batch size passed to ObterMovimentosGeradosEmLotes. Only the batch path
        /// (GetAllFromMovFiscalInBatches) uses it. The other reads fetch all matching rows in one
        /// query.
        /// </summary>
        private const int TamanhoLoteLeituraMovFiscal = 80_000;
        /// <summary>
        /// Converts each item of a batch returned by _todosOsMovimentosFiscais into a Movimento. It
        /// is used only by the batch path, which does not use GetMovimento.
        /// </summary>
        private readonly MovFiscalParaMovimentoSpedMapper _movFiscalMapper = new MovFiscalParaMovimentoSpedMapper();
        /// <summary>
        /// Domain service that generates movements for the batch path. It takes the domain's own
        /// IndicadorOperacaoEnum, which is a different type from the IndicadorOperacaoEnum used by
        /// the rest of this class.
        /// </summary>
        private global::GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IProcedureDeGeracaoDeMovimentos _procedureDeGeracaoDeMovimentos;
        /// <summary>
        /// Domain service that streams the generated movements back in batches. It must be read
        /// after _procedureDeGeracaoDeMovimentos has run for the same establishment and dates.
        /// </summary>
        private global::GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.ITodosOsMovimentosFiscais _todosOsMovimentosFiscais;

        /// <summary>
        /// Both services are resolved once here through Ecf.UI.AppExtentions.Resolve, with this
        /// instance as the argument. Every instance therefore holds them, even when only the
        /// procedure-object paths are used.
        /// </summary>
        public MovimentoRepositorio()
        {
            _procedureDeGeracaoDeMovimentos = Ecf.UI.AppExtentions.Resolve<global::GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IProcedureDeGeracaoDeMovimentos>(this);
            _todosOsMovimentosFiscais = Ecf.UI.AppExtentions.Resolve<global::GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.ITodosOsMovimentosFiscais>(this);
        }

        /// <summary>
        /// Generates and reads the movements of one establishment for one operation.
        /// GerarMovimentacao runs sp0002_0_GetMovimento through Execute. GetByCurrentUser then
        /// reads MovFiscal rows that match the procedure's Usuario, this machine's name, the
        /// establishment and the operation. The resulting array is copied into a new List.
        /// </summary>
        public List<Movimento> GetAll(int estabelecimento, IndicadorOperacaoEnum operacao,
                                      DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                // The procedure object is kept only for its Usuario. GerarMovimentacao never
                // assigns Usuario, so the value read here is whatever the object holds after
                // Execute.
                sp0002_0_GetMovimento movimentoProcedure = GerarMovimentacao(estabelecimento, operacao, dataInicial, dataFinal);
                // The read filters Computador by the bare Environment.MachineName. Rows stamped
                // with a prefixed computer name, as GerarMovimentacaoLocal and the array overload
                // of GetAll write them, will not be returned here.
                List<Movimento> movimentos = GetByCurrentUser(movimentoProcedure.Usuario, estabelecimento, operacao).ToList();
                return movimentos;
            }
            catch (Exception e)
            {
                // The exception is logged with its stack and rethrown with throw. This keeps the
                // original stack trace for callers.
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Batch path for one establishment. Entradas and saídas are generated in a single domain
        /// call, and then every generated movement is read in batches of
        /// TamanhoLoteLeituraMovFiscal and mapped. The batches limit the size of each read, but all
        /// batches still accumulate into one returned list.
        /// </summary>
        public List<Movimento> GetAllFromMovFiscalInBatches(int estabelecimento, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                // Both operations are passed together, so one call covers entradas and saídas. The
                // empty string and zero are forwarded unchanged to the domain service.
                _procedureDeGeracaoDeMovimentos.Executar(estabelecimento,
                                                         new[] {global::GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum.Entrada,
                                                               global::GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum.Saida},
                                                         dataInicial,
                                                         dataFinal,
                                                         "",
                                                         0);

                // Reads only after Executar returns. If Executar throws, nothing is read, and the
                // exception reaches the catch below.
                List<Movimento> movimentos = ObterMovimentosGeradosEmLotes(estabelecimento, dataInicial, dataFinal);
                return movimentos;
            }
            catch (Exception e)
            {
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Same flow as the single-operation GetAll, but generation runs
        /// sp0002_1_GetMovimentoEscrituracao with Escrituracao set to 1. The read back from
        /// MovFiscal uses the same filters, the same mapping and the same reliance on the Usuario
        /// left on the procedure object.
        /// </summary>
        public List<Movimento> GetAllContribuicoes(int estabelecimento, IndicadorOperacaoEnum operacao
                                                 , DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                // Only Usuario is taken from the returned object. The other values it holds after
                // Execute are not used.
                sp0002_1_GetMovimentoEscrituracao movimentoProcedure = GerarMovimentacaoContribuicoes(estabelecimento, operacao, dataInicial, dataFinal);
                List<Movimento> movimentos = GetByCurrentUser(movimentoProcedure.Usuario, estabelecimento, operacao).ToList();
                return movimentos;
            }
            catch (Exception e)
            {
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Generates entradas and then saídas for one establishment, and reads both in one query.
        /// The GetByCurrentUser overload used here has no IndOper filter, so rows of either
        /// operation are returned.
        /// </summary>
        public List<Movimento> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                // The entradas run is used only for its effect on MovFiscal. Its procedure object,
                // and therefore its Usuario, is discarded.
                GerarMovimentacao(estabelecimento, IndicadorOperacaoEnum.Entrada, dataInicial, dataFinal);
                // The Usuario of the saídas run is used to filter both operations. Entradas rows
                // come back only if they carry that same user id.
                sp0002_0_GetMovimento  movimentoProcedure = GerarMovimentacao(estabelecimento, IndicadorOperacaoEnum.Saida, dataInicial, dataFinal);

                // Filters by machine name, user and establishment, and excludes ObjType 99. It
                // does not filter by operation.
                List<Movimento> movimentos = GetByCurrentUser(movimentoProcedure.Usuario, estabelecimento).ToList();
                return movimentos;
            }
            catch (Exception e)
            {
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Builds an sp0002_0_GetMovimento object, sets the establishment, operation and date
        /// range, and runs it through Execute. It returns the object so that callers can read the
        /// Usuario it holds afterwards. Computador and Usuario are not assigned here, unlike in
        /// GerarMovimentacaoLocal.
        /// </summary>
        private static sp0002_0_GetMovimento GerarMovimentacao(int estabelecimento, IndicadorOperacaoEnum operacao,
                                                               DateTime dataInicial, DateTime dataFinal)
        {
            // The dates are logged in dd/MM/yyyy form. The operation is logged by its enum name.
            LOG.InfoFormat("Gerando os movimentos do estabelecimento [{0}] operacao [{1}] Data Inicial [{2:dd/MM/yyyy}] e Data Final [{3:dd/MM/yyyy}]"
                         , estabelecimento
                         , operacao
                         , dataInicial
                         , dataFinal);

            var movimentoProcedure = DBGaldeZa.CreateObject<sp0002_0_GetMovimento>();
            movimentoProcedure.Entidade = estabelecimento;
            // The operation is sent as text. The enum is converted with To<short> and formatted
            // with the invariant culture, so the string does not depend on the machine's regional
            // settings.
            movimentoProcedure.Op = operacao.To<short>().ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            movimentoProcedure.DataIni = dataInicial;
            movimentoProcedure.DataFin = dataFinal;
            // Execute is used here, while the Local variants call ExecuteSemValoresPadrao after
            // setting Computador and Usuario themselves. Switching one for the other changes which
            // values this code supplies.
            movimentoProcedure.Execute();

            return movimentoProcedure;
        }

        /// <summary>
        /// Contribuições variant of GerarMovimentacao. It uses sp0002_1_GetMovimentoEscrituracao,
        /// with the same parameters plus Escrituracao. It also runs through Execute and returns the
        /// object for its Usuario.
        /// </summary>
        private static sp0002_1_GetMovimentoEscrituracao GerarMovimentacaoContribuicoes(int estabelecimento, IndicadorOperacaoEnum operacao,
                                                                                        DateTime dataInicial, DateTime dataFinal)
        {
            // Fixed value sent as Escrituracao. The Local escrituração path receives the same
            // value, 1, from AtualizaMovimento.
            int escrituracaoContribuicoes = 1;
            LOG.InfoFormat("Gerando os movimentos do estabelecimento [{0}] operacao [{1}] Data Inicial [{2:dd/MM/yyyy}] e Data Final [{3:dd/MM/yyyy}]"
                         , estabelecimento
                         , operacao
                         , dataInicial
                         , dataFinal);

            var movimentoProcedure = DBGaldeZa.CreateObject<sp0002_1_GetMovimentoEscrituracao>();
            movimentoProcedure.Entidade = estabelecimento;
            movimentoProcedure.Op = operacao.To<short>().ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            movimentoProcedure.DataIni = dataInicial;
            movimentoProcedure.DataFin = dataFinal;
            movimentoProcedure.Escrituracao = escrituracaoContribuicoes;
            movimentoProcedure.Execute();

            return movimentoProcedure;
        }

        /// <summary>
        /// Generates contribuições movements for several establishments without reading them back.
        /// The current user id is fetched once and shared. For each establishment, entradas then
        /// saídas are written through GerarMovimentacaoLocalEscrituracao inside one transaction.
        /// Nothing is returned, so callers that need the rows must read MovFiscal separately, using
        /// the same user and Computador stamps.
        /// </summary>
        public void AtualizaMovimento(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal, Entidade entidade)
        {
            try
            {
                // Fetched once, before any establishment is processed. Every establishment and
                // both operations are therefore stamped with the same user id.
                var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
                int escrituracaoContribuicoes = 1;
                // The transaction spans every establishment. Complete is reached only if all of
                // them finish without throwing.
                using (var trans = TransManager.GetTrans())
				{
                    // The array, ProcessamentoSimultaneoEntidades and the lambda are handed to
                    // ProgressoParaleloSeForHana, and each lambda call handles one establishment.
                    // Inside a call, entradas always run before saídas.
                    estabelecimentos.ProgressoParaleloSeForHana(entidade.ProcessamentoSimultaneoEntidades,
                        establecimento =>
                        {
	                        LOG.Info($"Entidade [{establecimento}]");                        
	                        // The ref arguments point at the captured dates, user and escrituração
	                        // value, which every lambda call shares.
	                        // GerarMovimentacaoLocalEscrituracao only reads them and never assigns
	                        // them.
	                        GerarMovimentacaoLocalEscrituracao(establecimento, IndicadorOperacaoEnum.Entrada, ref dataInicial, ref dataFinal, ref usuario, ref escrituracaoContribuicoes);
	                        GerarMovimentacaoLocalEscrituracao(establecimento, IndicadorOperacaoEnum.Saida, ref dataInicial, ref dataFinal, ref usuario, ref escrituracaoContribuicoes);
                        });

                    // Runs after all establishments have been processed. An exception skips it,
                    // leaves the using block and reaches the catch, which logs and rethrows.
                    trans.Complete();
                }
            }
            catch (Exception e)
            {
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Generates one operation for several establishments without reading them back, using
        /// sp0002_0_GetMovimento. Establishments run one after another in array order, in one
        /// transaction. All of them share the user id fetched at the start.
        /// </summary>
        public void AtualizaMovimento(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal, IndicadorOperacaoEnum operacao)
        {
            try
            {
                // A single user id for the whole loop. Rows from every establishment carry the
                // same Usuario.
                var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
                using (var trans = TransManager.GetTrans())
                {
	                // Plain sequential loop, unlike the contribuições overload. An empty array
	                // runs no procedure and still completes the transaction.
	                foreach (var establecimento in estabelecimentos)
	                {
		                LOG.Info($"Entidade [{establecimento}]");
		                GerarMovimentacaoLocal(establecimento, operacao, ref dataInicial, ref dataFinal, ref usuario);
	                }
		             // Completes only after every establishment has run. An exception from any one
		             // skips this and propagates to the catch.
		             trans.Complete();
                }

            }
            catch (Exception e)
            {
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Runs sp0002_0_GetMovimento for one establishment and operation, with Computador and
        /// Usuario set explicitly, and uses ExecuteSemValoresPadrao. The ref parameters are only
        /// read. Nothing is returned, because the caller already knows the user id it passed in.
        /// </summary>
        private void GerarMovimentacaoLocal(int estabelecimento, IndicadorOperacaoEnum operacao, ref DateTime dataInicial, ref DateTime dataFinal, ref int usuario)
        {
            LOG.InfoFormat("Gerando os movimentos do estabelecimento [{0}] operacao [{1}] Data Inicial [{2:dd/MM/yyyy}] e Data Final [{3:dd/MM/yyyy}]"
                         , estabelecimento
                         , operacao
                         , dataInicial
                         , dataFinal);
            var movimentoProcedure = DBGaldeZa.CreateObject<sp0002_0_GetMovimento>();
            movimentoProcedure.DataIni = dataInicial;
            movimentoProcedure.DataFin = dataFinal;
            // The Computador stamp comes from PrefixoComUsuarioEMaquina on the establishment
            // number. Any later read of these rows must filter on that same value, not on the bare
            // machine name used by GetByCurrentUser.
            movimentoProcedure.Computador = estabelecimento.PrefixoComUsuarioEMaquina();
            movimentoProcedure.Entidade = estabelecimento;
            movimentoProcedure.Usuario = usuario;
            movimentoProcedure.Op = operacao.To<short>().ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            // Every parameter the procedure needs is assigned above this call. Dropping one of the
            // assignments leaves that parameter at the object's initial value.
            movimentoProcedure.ExecuteSemValoresPadrao();
        }

        /// <summary>
        /// Escrituração twin of GerarMovimentacaoLocal. It uses sp0002_1_GetMovimentoEscrituracao,
        /// with the same explicit Computador and Usuario, plus the Escrituracao value received by
        /// ref. AtualizaMovimento passes it 1.
        /// </summary>
        private void GerarMovimentacaoLocalEscrituracao(int estabelecimento, IndicadorOperacaoEnum operacao, ref DateTime dataInicial, ref DateTime dataFinal, ref int usuario, ref int escrituracao)
        {
            LOG.InfoFormat("Gerando os movimentos do estabelecimento [{0}] operacao [{1}] Data Inicial [{2:dd/MM/yyyy}] e Data Final [{3:dd/MM/yyyy}]"
                         , estabelecimento
                         , operacao
                         , dataInicial
                         , dataFinal);
            var movimentoProcedure = DBGaldeZa.CreateObject<sp0002_1_GetMovimentoEscrituracao>();
            movimentoProcedure.DataIni = dataInicial;
            movimentoProcedure.DataFin = dataFinal;
            movimentoProcedure.Computador = estabelecimento.PrefixoComUsuarioEMaquina();
            movimentoProcedure.Entidade = estabelecimento;
            movimentoProcedure.Usuario = usuario;
            movimentoProcedure.Op = operacao.To<short>().ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            // The only parameter that differs from GerarMovimentacaoLocal. It is read from the
            // shared ref variable supplied by the caller.
            movimentoProcedure.Escrituracao = escrituracao;
            movimentoProcedure.ExecuteSemValoresPadrao();
        }

        /// <summary>
        /// Generates entradas and saídas for several establishments and reads them all back in one
        /// query, inside a single transaction. Each establishment's rows are stamped with a
        /// computer name built by NomeDoComputador, and the read filters on the names built the
        /// same way. The stamp written and the filter used therefore stay in step as long as both
        /// go through that one function.
        /// </summary>
        public List<Movimento> GetAll(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal)
        {
            // Builds user-machine-entity. For example, user fiscal on machine WS01 with entity 3
            // gives "fiscal-WS01-3". The write and the read both call this function, so changing
            // the format here changes both together.
            string NomeDoComputador(int entidade) => $"{(global::System.Environment.UserName)}-{(global::System.Environment.MachineName)}-{entidade}";

            try
            {
                // Generation and reading share this transaction. Complete is called only after the
                // rows have been mapped.
                using (var trans = TransManager.GetTrans())
                {
                    // A single procedure object serves every establishment and both operations.
                    // Each call of the local GerarMovimentacao overwrites all the parameters it
                    // sends before executing.
                    var movimentoProcedure = DBGaldeZa.CreateObject<sp0002_0_GetMovimento>();
                    // Local function that hides the static GerarMovimentacao inside this method.
                    // It captures dataInicial, dataFinal and the shared procedure object.
                    void GerarMovimentacao(int estabelecimento, IndicadorOperacaoEnum operacao)
                    {
                        LOG.InfoFormat("Gerando os movimentos do estabelecimento [{0}] operacao [{1}] Data Inicial [{2:dd/MM/yyyy}] e Data Final [{3:dd/MM/yyyy}]"
                                     , estabelecimento
                                     , operacao
                                     , dataInicial
                                     , dataFinal);
                        movimentoProcedure.DataIni = dataInicial;
                        movimentoProcedure.DataFin = dataFinal;
                        movimentoProcedure.Computador = NomeDoComputador(estabelecimento);
                        movimentoProcedure.Entidade = estabelecimento;
                        // The user id is fetched again on each call and left on the object. After
                        // the loop, movimentoProcedure.Usuario holds the id from the last call.
                        movimentoProcedure.Usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
                        movimentoProcedure.Op = operacao.To<short>().ToString(global::System.Globalization.CultureInfo.InvariantCulture);
                        movimentoProcedure.ExecuteSemValoresPadrao();
                    }

                    // Processes establishments in array order, running entradas before saídas for
                    // each one.
                    for (int i = 0; i < estabelecimentos.Length; i++)
                    {
                        int estabelecimento = estabelecimentos[i];
                        // Logs the zero-based position. With three establishments it logs 0 / 3, 1
                        // / 3 and 2 / 3.
                        LOG.Info($"Entidade [{i} / {estabelecimentos.Length}]");
                        GerarMovimentacao(estabelecimento, IndicadorOperacaoEnum.Entrada);
                        GerarMovimentacao(estabelecimento, IndicadorOperacaoEnum.Saida);
                    }

                    // One computer name per establishment, built with the same function used when
                    // writing. With an empty array, no procedure runs, and the read receives empty
                    // IN lists and the object's initial Usuario.
                    var computadores = estabelecimentos.Select(NomeDoComputador).ToArray();
                    // Reads with the Usuario left on the shared object by the last generation
                    // call.
                    List<Movimento> movimentos = ObterMovimentoDeTodasEntidadaes(movimentoProcedure.Usuario, estabelecimentos, computadores);

                    // Reached only after the read and mapping succeed. Any exception skips it and
                    // is logged and rethrown.
                    trans.Complete();
                    return movimentos;
                }
            }
            catch (Exception e)
            {
                LOG.Error("Erro ao tentar capurar os movimentos.", e);
                throw;
            }
        }

        /// <summary>
        /// Reads the MovFiscal rows for many establishments at once. Computador must be in the
        /// given names, Entidade in the given establishments, and Usuario must equal pUserId;
        /// ObjType 99 is excluded. Each row is mapped by GetMovimento, and the resulting array is
        /// copied to a List.
        /// </summary>
        private List<Movimento> ObterMovimentoDeTodasEntidadaes(int pUserId, int[] pEstabelecimento, string[] computadores)
        {
            LOG.InfoFormat("Obter os movimentos gerados pela execução da procedure");
            var ent = DBGaldeZa.CreateObject<MovFiscal>();
            var query = new TableQuery(ent, false);
            // The Computador and Entidade IN filters are applied independently rather than as
            // pairs. A row matches when its computer name is any listed name and its entity is any
            // listed entity.
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Computador], eCondition.IN, computadores));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Entidade], eCondition.IN, pEstabelecimento));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Usuario], pUserId));
            // Rows whose ObjType is 99 are left out of every read in this class that goes through
            // a TableQuery.
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.ObjType], eCondition.NotIn, 99));
            LOG.InfoFormat("Convertendo o resultado para a lista de movimentos");
            // QueryOptionmized, from the base class, runs the query and calls GetMovimento once
            // per row, returning an array. LongLength is logged as the row count.
            var res = QueryOptionmized(query, GetMovimento);
            LOG.InfoFormat("Conversão finalizada : Linhas [{0}]", res.LongLength);
            return res.ToList();
        }

        /// <summary>
        /// Reads the MovFiscal rows of one establishment and one operation. Computador must equal
        /// the bare machine name, and Usuario must equal the id taken from an Execute-based
        /// procedure object. ObjType 99 is excluded, and each row is mapped by GetMovimento.
        /// </summary>
        private Movimento[] GetByCurrentUser(int pUserId, int pEstabelecimento, IndicadorOperacaoEnum operacao)
        {
            LOG.InfoFormat("Obter os movimentos gerados pela execução da procedure");
            var ent = DBGaldeZa.CreateObject<MovFiscal>();
            var query = new TableQuery(ent, false);
            // Uses Environment.MachineName alone, not the user-machine-entity form. Rows stamped
            // with a prefixed name are not matched here.
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Usuario], pUserId));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Entidade], pEstabelecimento));
            // The operation is compared as its short value, converted with To<short>, which
            // matches how the operation was sent to the procedure.
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.IndOper], operacao.To<short>()));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.ObjType], eCondition.NotIn, 99));

            LOG.InfoFormat("Convertendo o resultado para a lista de movimentos");
            var res = QueryOptionmized(query, GetMovimento);
            LOG.InfoFormat("Conversão finalizada : Linhas [{0}]", res.LongLength);
            return res;
        }

        /// <summary>
        /// Same read as the overload above but without the IndOper filter. It returns entradas and
        /// saídas together for the establishment and user.
        /// </summary>
        private Movimento[] GetByCurrentUser(int pUserId, int pEstabelecimento)
        {
            LOG.InfoFormat("Obter os movimentos gerados pela execução da procedure");
            var ent = DBGaldeZa.CreateObject<MovFiscal>();
            var query = new TableQuery(ent, false);
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Usuario], pUserId));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.Entidade], pEstabelecimento));
            query.Where.Add(new QueryParam(ent.Collumns[MovFiscal.FieldsName.ObjType], eCondition.NotIn, 99));

            LOG.InfoFormat("Convertendo o resultado para a lista de movimentos");
            var res = QueryOptionmized(query, GetMovimento);
            LOG.InfoFormat("Conversão finalizada : Linhas [{0}]", res.Length);
            return res;
        }

        /// <summary>
        /// Maps the reader's current row to one Movimento. QueryOptionmized calls it once per row.
        /// Most columns are read by name through FieldXxx helpers that take ordinalColumn by ref,
        /// while others use Field&lt;T&gt; with only the name. A new property needs its column read
        /// in one of those two styles.
        /// </summary>
        private static Movimento GetMovimento(IDataReader movFiscal, Dictionary<string, int> ordinalColumn)
        {
            // IndOper is read twice: once kept as the raw string and once converted with To<short>
            // and cast to IndicadorOperacaoEnum. IndicadorEmitente is cast the same way. Integer
            // casts to enums do not validate, so an undefined number still yields a value.
            // InvntSttus keeps only the first character, so an empty string throws
            // IndexOutOfRangeException. UnitMsr and NameUntMsr are trimmed and upper-cased with
            // the current culture, so " un " becomes "UN". TipoDocumentoImportacao is always
            // Consts.DocumentoImportacaoNormal and is not read from a column. Participante is
            // built by GetParticipante from the same row.
            var movimento = new Movimento
            {
                Entidade = movFiscal.FieldInt32(MovFiscal.FieldsName.Entidade, ref ordinalColumn),
                IndOper = movFiscal.FieldString(MovFiscal.FieldsName.IndOper, ref ordinalColumn),
                IndicadorOperacao = (IndicadorOperacaoEnum)movFiscal.FieldString(MovFiscal.FieldsName.IndOper, ref ordinalColumn).To<short>(),
                IndicadorEmitente = (IndicadorEmitenteEnum)movFiscal.FieldString(MovFiscal.FieldsName.IndEmit, ref ordinalColumn).To<short>(),
                ObjType = movFiscal.FieldInt32(MovFiscal.FieldsName.ObjType, ref ordinalColumn),
                DocEntry = movFiscal.FieldInt32(MovFiscal.FieldsName.DocEntry, ref ordinalColumn),
                DocCur = movFiscal.FieldString(MovFiscal.FieldsName.DocCur, ref ordinalColumn),
                TransId = movFiscal.FieldInt32(MovFiscal.FieldsName.TransID, ref ordinalColumn),
                SeqCode = movFiscal.FieldInt32(MovFiscal.FieldsName.SeqCode, ref ordinalColumn),
                Model = movFiscal.FieldString(MovFiscal.FieldsName.Model, ref ordinalColumn),
                SeriesStr = movFiscal.FieldString(MovFiscal.FieldsName.SeriesStr, ref ordinalColumn),
                SubStr = movFiscal.FieldString(MovFiscal.FieldsName.SubStr, ref ordinalColumn),
                Serial = movFiscal.FieldInt32(MovFiscal.FieldsName.Serial, ref ordinalColumn),
                NumeroSerieEquipamento = movFiscal.FieldString(MovFiscal.FieldsName.NumeroSerieEquipamento, ref ordinalColumn),
                Processo = movFiscal.FieldString(MovFiscal.FieldsName.Processo, ref ordinalColumn),
                DocDoc = movFiscal.FieldDateTime(MovFiscal.FieldsName.DocDate, ref ordinalColumn),
                DocDate = movFiscal.FieldDateTime(MovFiscal.FieldsName.DocDate, ref ordinalColumn),
                DocLanc = movFiscal.FieldDateTime(MovFiscal.FieldsName.DocLanc, ref ordinalColumn),
                DataEntradaSaida = movFiscal.FieldDateTime(MovFiscal.FieldsName.DataEntradaSaida, ref ordinalColumn),
                Situacao = movFiscal.FieldString(MovFiscal.FieldsName.Situacao, ref ordinalColumn),
                EspecieDoc = movFiscal.FieldString(MovFiscal.FieldsName.EspecieDoc, ref ordinalColumn),
                CardCode = movFiscal.FieldString(MovFiscal.FieldsName.CardCode, ref ordinalColumn),
                CardName = movFiscal.FieldString(MovFiscal.FieldsName.CardName, ref ordinalColumn),
                Cnpj = movFiscal.FieldString(MovFiscal.FieldsName.Cnpj, ref ordinalColumn),
                InscrEstadual = movFiscal.FieldString(MovFiscal.FieldsName.InscrEstadual, ref ordinalColumn),
                Cpf = movFiscal.FieldString(MovFiscal.FieldsName.CPF, ref ordinalColumn),
                Estado = movFiscal.FieldString(MovFiscal.FieldsName.Estado, ref ordinalColumn),
                LineNum = movFiscal.FieldInt32(MovFiscal.FieldsName.LineNum, ref ordinalColumn),
                InvntSttus = movFiscal.FieldString(MovFiscal.FieldsName.InvntSttus, ref ordinalColumn)[0],
                Item = movFiscal.FieldString(MovFiscal.FieldsName.Item, ref ordinalColumn),
                ItemCode = movFiscal.FieldString(MovFiscal.FieldsName.ItemCode, ref ordinalColumn),
                Descricao = movFiscal.FieldString(MovFiscal.FieldsName.Descricao, ref ordinalColumn),
                Utilizacao = movFiscal.FieldInt32(MovFiscal.FieldsName.Utilizacao, ref ordinalColumn),
                CstIcms = movFiscal.FieldString(MovFiscal.FieldsName.CstICMS, ref ordinalColumn),
                Cfop = movFiscal.FieldString(MovFiscal.FieldsName.CFOP, ref ordinalColumn),
                UnitMsr = movFiscal.FieldString(MovFiscal.FieldsName.UnitMsr, ref ordinalColumn).Trim().ToUpper(),
                NameUntMsr = movFiscal.FieldString(MovFiscal.FieldsName.NameUntMsr, ref ordinalColumn).Trim().ToUpper(),
                NumPerMsr = movFiscal.FieldDecimal(MovFiscal.FieldsName.NumPerMsr, ref ordinalColumn),
                Qtd = movFiscal.FieldDecimal(MovFiscal.FieldsName.Qtd, ref ordinalColumn),
                InvQty = movFiscal.FieldDecimal(MovFiscal.FieldsName.InvQty, ref ordinalColumn),
                ValorUnitario = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorUnitario, ref ordinalColumn),
                ValorDesconto = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorDesconto, ref ordinalColumn),
                ValorDescontoLinha = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorDescontoLinha, ref ordinalColumn),
                ValorMercadoria = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorMercadoria, ref ordinalColumn),
                BaseIcms = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMS, ref ordinalColumn),
                AliqIcms = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMS, ref ordinalColumn),
                ValorIcms = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMS, ref ordinalColumn),
                ValorIcsmIsentas = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSIsentas, ref ordinalColumn),
                ValorIcmsOutras = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSOutras, ref ordinalColumn),
                BaseIcmsDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSDestacado, ref ordinalColumn),
                AliqIcmsDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSDestacado, ref ordinalColumn),
                ValorIcmsDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSDestacado, ref ordinalColumn),
                BaseFcpIcms = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseFCPICMS, ref ordinalColumn),
                AliqFcpIcms = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqFCPICMS, ref ordinalColumn),
                ValorFcpIcms = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorFCPICMS, ref ordinalColumn),
                BaseICMSProtege = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSProtege, ref ordinalColumn),
                AliqICMSProtege = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSProtege, ref ordinalColumn),
                ValorICMSProtege = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSProtege, ref ordinalColumn),
                MVASt = movFiscal.FieldDecimal(MovFiscal.FieldsName.MVASt, ref ordinalColumn),
                ValorBaseIss = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseIss, ref ordinalColumn),
                ValorIss = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIss, ref ordinalColumn),
                AliqIssValor = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqIss, ref ordinalColumn),
                CstIpi = movFiscal.FieldString(MovFiscal.FieldsName.CstIPI, ref ordinalColumn),
                BaseIpi = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseIPI, ref ordinalColumn),
                AliqIpi = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqIPI, ref ordinalColumn),
                ValorIpi = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIPI, ref ordinalColumn),
                ValorIpiIsentas = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIPIIsentas, ref ordinalColumn),
                ValorIpiOutras = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIPIOutras, ref ordinalColumn),
                BaseIcmsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSSt, ref ordinalColumn),
                AliqIcmsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSSt, ref ordinalColumn),
                ValorIcmsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSSt, ref ordinalColumn),
                BaseIcmsStDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSStDestacado, ref ordinalColumn),
                AliqIcmsStDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSStDestacado, ref ordinalColumn),
                ValorICMSSTDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSSTDestacado, ref ordinalColumn),
                BaseFcpIcmsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseFCPICMSSt, ref ordinalColumn),
                AliqFcpIcmsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqFCPICMSSt, ref ordinalColumn),
                ValorFcpIcmsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorFCPICMSSt, ref ordinalColumn),
                ValorFcpIcmsStRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorFCPICMSStRetido, ref ordinalColumn),
                ValorFrete = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorFrete, ref ordinalColumn),
                ValorSeguro = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorSeguro, ref ordinalColumn),
                ValorOutrasDa = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorOutrasDA, ref ordinalColumn),
                CstPis = movFiscal.FieldString(MovFiscal.FieldsName.CstPIS, ref ordinalColumn),
                BasePis = movFiscal.FieldDecimal(MovFiscal.FieldsName.BasePIS, ref ordinalColumn),
                AliqPis = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqPIS, ref ordinalColumn),
                AliqPisValor = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqPISValor, ref ordinalColumn),
                ValorPis = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorPIS, ref ordinalColumn),
                ValorPisOutras = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorPISOutras, ref ordinalColumn),
                ValorPisIsentas = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorPISIsentas, ref ordinalColumn),
                CstCofins = movFiscal.FieldString(MovFiscal.FieldsName.CstCOFINS, ref ordinalColumn),
                BaseCofins = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseCOFINS, ref ordinalColumn),
                AliqCofins = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqCOFINS, ref ordinalColumn),
                AliqCofinsValor = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqCOFINSValor, ref ordinalColumn),
                ValorCofins = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorCOFINS, ref ordinalColumn),
                ValorCofinsOutras = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorCOFINSOutras, ref ordinalColumn),
                ValorCofinsIsentas = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorCOFINSIsentas, ref ordinalColumn),
                ValorPisSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorPISST, ref ordinalColumn),
                ValorCofinsSt = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorCOFINSST, ref ordinalColumn),
                ValorContabil = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorContabil, ref ordinalColumn),
                AccountCode = movFiscal.FieldString(MovFiscal.FieldsName.AccountCode, ref ordinalColumn),
                Oberservacao = movFiscal.FieldString(MovFiscal.FieldsName.Observacao, ref ordinalColumn),
                ValorIpiDestacado = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIPIDestacado, ref ordinalColumn),
                TipoPagamento = movFiscal.FieldInt32(MovFiscal.FieldsName.TipoPagamento, ref ordinalColumn),
                ChaveNfe = movFiscal.FieldString(MovFiscal.FieldsName.ChaveNfe, ref ordinalColumn),
                CodigoIbgeMunicipio = movFiscal.FieldString(MovFiscal.FieldsName.CodIBGE, ref ordinalColumn),
                Municipio = movFiscal.FieldString(MovFiscal.FieldsName.Municipio, ref ordinalColumn),
                ValorPisRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorPISRF, ref ordinalColumn),
                ValorCofinsRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorCOFINSRF, ref ordinalColumn),
                BaseIssRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseISSRF, ref ordinalColumn),
                AliqIssRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqISSRF, ref ordinalColumn),
                ValorIssRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorISSRF, ref ordinalColumn),
                Comments = movFiscal.FieldString(MovFiscal.FieldsName.Comments, ref ordinalColumn),
                ValorAbatimento = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorAbatimento, ref ordinalColumn),
                TipoDocumentoImportacao = Consts.DocumentoImportacaoNormal,
                NumeroDocumentoImportacao = movFiscal.FieldString(MovFiscal.FieldsName.NumeroDocumentoImportacao, ref ordinalColumn),
                BaseCalculoCreditoId =
                (GaldeZa.DI.PisCofins.Settings.BaseCalculoCreditoEnum)movFiscal.FieldInt16(MovFiscal.FieldsName.BaseCalculoCreditoId, ref ordinalColumn),
                ContribuicaoSocialApuradaId =
                (GaldeZa.DI.PisCofins.Settings.ContribuicaoSocialApuradaEnum)movFiscal.FieldInt16(MovFiscal.FieldsName.ContribuicaoSocialApuradaId, ref ordinalColumn),
                TipoCreditoId =
                (GaldeZa.DI.PisCofins.Settings.TipoCreditoEnum)movFiscal.FieldInt16(MovFiscal.FieldsName.TipoCreditoId, ref ordinalColumn),
                Cancelado = movFiscal.FieldBool(MovFiscal.FieldsName.Cancelado, ref ordinalColumn),

                Deposito = movFiscal.FieldString(MovFiscal.FieldsName.Deposito, ref ordinalColumn),

                DimensaoFiscal = movFiscal.FieldString(MovFiscal.FieldsName.DimensaoFiscal, ref ordinalColumn),

                ReducaoZId = movFiscal.FieldInt32(MovFiscal.FieldsName.ReducaoZId, ref ordinalColumn),
                CustoItem = movFiscal.FieldDecimal(MovFiscal.FieldsName.CustoItem, ref ordinalColumn),
                ClasseConsumoTipoAssinante = movFiscal.FieldInt32(MovFiscal.FieldsName.ClasseConsumoTipoAssinante, ref ordinalColumn),
                GrupoTensao = movFiscal.FieldInt32(MovFiscal.FieldsName.GrupoTensao, ref ordinalColumn),

                FaseTipoUtilizacao = movFiscal.FieldInt32(MovFiscal.FieldsName.FaseTipoUtilizacao, ref ordinalColumn),

                NumeroTerminalTelefonico = movFiscal.FieldString(MovFiscal.FieldsName.NumeroTerminalTelefonico, ref ordinalColumn),

                NumeroTerminalTelefonicoPrincipal =
                    movFiscal.FieldString(MovFiscal.FieldsName.NumeroTerminalTelefonicoPrincipal, ref ordinalColumn),
                TipoCliente = movFiscal.FieldString(MovFiscal.FieldsName.TipoCliente, ref ordinalColumn),

                OrigemIbge = movFiscal.FieldString(MovFiscal.FieldsName.OrigemIbge, ref ordinalColumn),

                UFOrigemIbge = movFiscal.FieldString(MovFiscal.FieldsName.UFOrigemIbge, ref ordinalColumn),

                ChaveAutenticacao = movFiscal.FieldString(MovFiscal.FieldsName.ChaveAutenticacao, ref ordinalColumn),
                TaxaCambio = movFiscal.FieldDecimal(MovFiscal.FieldsName.TaxaCambio, ref ordinalColumn),
                NaturezaFreteContratadoId =
                    movFiscal.FieldString(MovFiscal.FieldsName.IndNatFrete, ref ordinalColumn),
                ObservacaoComplementar =
                    movFiscal.FieldString(MovFiscal.FieldsName.ObservacaoComplementar, ref ordinalColumn),
                ObservacaoLancamentoFiscal =
                    movFiscal.FieldString(MovFiscal.FieldsName.ObservacaoLancamentoFiscal, ref ordinalColumn),
                BaseIcmsDif = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSDif, ref ordinalColumn),
                AliqIcmsDif = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSDif, ref ordinalColumn),
                ValorICMSDif = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSDif, ref ordinalColumn),
                BaseIcmsStAntecipado = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSStAnt, ref ordinalColumn),
                AliqIcmsStAntecipado = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSStAnt, ref ordinalColumn),
                ValorICMSStAntecipado = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSStAnt, ref ordinalColumn),
                TipoMedicamento = movFiscal.FieldString(MovFiscal.FieldsName.TipoMedicamento, ref ordinalColumn),
                ContabilMod21 = movFiscal.FieldDecimal(MovFiscal.FieldsName.ContabilMod21, ref ordinalColumn),
                BaseIcmsMod21 = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseIcmsMod21, ref ordinalColumn),
                ValorIcmsMod21 = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIcmsMod21, ref ordinalColumn),
                AliqInternaICUFD = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqInternaICUFD, ref ordinalColumn),
                AliqInterestadualICIn =
                    movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqInterestadualICIn, ref ordinalColumn),
                PercentualEstadosICInP = movFiscal.FieldDecimal(MovFiscal.FieldsName.PercentualEstadosICInP,
                                                                ref ordinalColumn),
                PercentualBaseIcmsBCUFD = movFiscal.FieldDecimal(MovFiscal.FieldsName.PercentualBaseIcmsBCUFD,
                                                                 ref ordinalColumn),
                PercentualPobrezaFCUFD = movFiscal.FieldDecimal(MovFiscal.FieldsName.PercentualPobrezaFCUFD,
                                                                    ref ordinalColumn),
                ValorBaseBCUFD = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorBaseBCUFD, ref ordinalColumn),
                ValorIcmsICUFD = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIcmsICUFD, ref ordinalColumn),
                ValorIcmsPartilhaICUFR =
                    movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIcmsPartilhaICUFR, ref ordinalColumn),
                ValorIcmsPobrezaFCUFD =
                    movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorIcmsPobrezaFCUFD, ref ordinalColumn),
                ValorvDifal = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorvDifal, ref ordinalColumn),
                SerialNfse = movFiscal.FieldString(MovFiscal.FieldsName.SerialNfse, ref ordinalColumn),
                SerialPrefeitura = movFiscal.FieldString(MovFiscal.FieldsName.SerialPrefeitura, ref ordinalColumn),
                SituacaoSef = movFiscal.FieldString(MovFiscal.FieldsName.SituacaoSef, ref ordinalColumn),
                IndicadorTitulo = movFiscal.FieldString(MovFiscal.FieldsName.IndicadorTitulo, ref ordinalColumn),
                MotivoNaoRetencao = movFiscal.FieldString(MovFiscal.FieldsName.MotivoNaoRetencao, ref ordinalColumn),
                TipoNegocio = movFiscal.FieldString(MovFiscal.FieldsName.TipoNegocio, ref ordinalColumn),
                ExigibilidadeISS = movFiscal.FieldString(MovFiscal.FieldsName.ExigibilidadeISS, ref ordinalColumn),
                RegimeEspecialTributacao =
                    movFiscal.FieldString(MovFiscal.FieldsName.RegimeEspecialTributacao, ref ordinalColumn),
                CodigoClasseConsumo =
                    movFiscal.FieldString(MovFiscal.FieldsName.CodigoClasseConsumo, ref ordinalColumn),
                MunIBGEOrigem = movFiscal.FieldString(MovFiscal.FieldsName.MunIBGEOrigem, ref ordinalColumn),
                MunIBGEDestino = movFiscal.FieldString(MovFiscal.FieldsName.MunIBGEDestino, ref ordinalColumn),
                IndicadorApuracaoICMS =
                    movFiscal.FieldInt32(MovFiscal.FieldsName.IndicadorApuracaoICMS, ref ordinalColumn),
                IndCreditoEst = movFiscal.FieldInt32(MovFiscal.FieldsName.IndCreditoEst, ref ordinalColumn),
                DocDueDate = movFiscal.FieldDateTime(MovFiscal.FieldsName.DocDueDate, ref ordinalColumn),
                CodigoParticipacaoMunicipio =
                    movFiscal.FieldString(MovFiscal.FieldsName.Participacao, ref ordinalColumn),
                BensIntermediarios = movFiscal.FieldString(MovFiscal.FieldsName.BensIntermediarios, ref ordinalColumn),
                MovimentoFisico = movFiscal.Field<int>(MovFiscal.FieldsName.MovimentoFisico),
                BaseType = movFiscal.Field<int>(MovFiscal.FieldsName.BaseObjType),
                BaseEntry = movFiscal.FieldInt32(MovFiscal.FieldsName.BaseDocEntry, ref ordinalColumn),
                BaseLineNum = movFiscal.FieldInt32(MovFiscal.FieldsName.BaseLineNum, ref ordinalColumn),
                NaoTributarContribuicoesNaoRealizadas =
                    movFiscal.FieldString(MovFiscal.FieldsName.NaoTributarContribuicoesNaoRealizadas, ref ordinalColumn),
                BaseICMSStRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSStRetido, ref ordinalColumn),
                AliqICMSStRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSStRetido, ref ordinalColumn),
                ValorICMSSTRetido = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSSTRetido, ref ordinalColumn),
                ValorICMSSubstituido =
                    movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSSubstituido, ref ordinalColumn),
                CodigoParticipante =
                    movFiscal.FieldString(MovFiscal.FieldsName.Participante, ref ordinalColumn),
                Suframa = movFiscal.FieldString(MovFiscal.FieldsName.Suframa, ref ordinalColumn),
                Endereco = movFiscal.FieldString(MovFiscal.FieldsName.Endereco, ref ordinalColumn),
                Numero = movFiscal.FieldString(MovFiscal.FieldsName.Numero, ref ordinalColumn),
                Complemento = movFiscal.FieldString(MovFiscal.FieldsName.Complemento, ref ordinalColumn),
                CodigoPais = movFiscal.FieldString(MovFiscal.FieldsName.Pais, ref ordinalColumn),
                Bairro = movFiscal.FieldString(MovFiscal.FieldsName.Bairro, ref ordinalColumn),
                Cep = movFiscal.FieldString(MovFiscal.FieldsName.Cep, ref ordinalColumn),
                BaseIcmsOutraUF = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSOutraUF, ref ordinalColumn),
                AliqIcmsOutraUF = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSOutraUF, ref ordinalColumn),
                ValorIcmsOutraUF = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSOutraUF, ref ordinalColumn),
                ThirdParty = movFiscal.FieldString(MovFiscal.FieldsName.ThirdParty, ref ordinalColumn),
                AliqIss = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqIss, ref ordinalColumn),
                CodIBGE = movFiscal.FieldString(MovFiscal.FieldsName.CodIBGE, ref ordinalColumn),
                ProdutorRural = movFiscal.FieldString(MovFiscal.FieldsName.ProdutorRural, ref ordinalColumn),
                CompDate = movFiscal.FieldDateTime(MovFiscal.FieldsName.CompDate, ref ordinalColumn),
                CodigoInfAdicional =
                    movFiscal.FieldString(MovFiscal.FieldsName.CodigoInfAdicional, ref ordinalColumn),
                Email = movFiscal.FieldString(MovFiscal.FieldsName.Email, ref ordinalColumn),
                Fone1 = movFiscal.FieldString(MovFiscal.FieldsName.Fone1, ref ordinalColumn),
                Fone2 = movFiscal.FieldString(MovFiscal.FieldsName.Fone2, ref ordinalColumn),
                FoneFax = movFiscal.FieldString(MovFiscal.FieldsName.FoneFax, ref ordinalColumn),
                NfRef = movFiscal.FieldString(MovFiscal.FieldsName.NfRef, ref ordinalColumn),
                DescontoCondicionado =
                    movFiscal.FieldString(MovFiscal.FieldsName.DescontoCondicionado, ref ordinalColumn),
                RetOrgaoPublico = movFiscal.FieldString(MovFiscal.FieldsName.RetOrgaoPublico, ref ordinalColumn),
                CodigoCei = movFiscal.FieldString(MovFiscal.FieldsName.CodigoCei, ref ordinalColumn),
                CodigoObra = movFiscal.FieldString(MovFiscal.FieldsName.CodigoObra, ref ordinalColumn),
                BasePISRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.BasePISRF),
                ValorPISRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorPISRF),
                BaseCOFINSRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseCOFINSRF),
                ValorCOFINSRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorCOFINSRF),
                BaseIRRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseIRRF),
                ValorIRRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIRRF),
                BaseCSLLRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseCSLLRF),
                ValorCSLLRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorCSLLRF),
                AliqPISRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqPISRF),
                AliqCOFINSRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqCOFINSRF),
                AliqIRRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqIRRF),
                AliqCSLLRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqCSLLRF),
                BaseIcmsPresumido = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseICMSPresumido),
                AliqIcmsPresumido = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqICMSPresumido),
                ValorIcmsPresumido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSPresumido),
                ItemServico = movFiscal.Field<bool>(MovFiscal.FieldsName.ItemServico),
                NaturezaOperacao = movFiscal.Field<string>(MovFiscal.FieldsName.NaturezaOperacao),
                CodigoAuxiliar = movFiscal.Field<string>(MovFiscal.FieldsName.CodigoAuxiliar),
                DocNum = movFiscal.Field<int>(MovFiscal.FieldsName.DocNum),
                Gratuito = movFiscal.Field<bool>(MovFiscal.FieldsName.Gratuito),
                GrupoItem = movFiscal.Field<string>(MovFiscal.FieldsName.GrupoItem),
                BaseINSSRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseINSSRF),
                AliqINSSRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqINSSRF),
                ValorINSSRF = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorINSSRF),
                ExibilidadeISSNFe = movFiscal.Field<string>(MovFiscal.FieldsName.ExibilidadeISSNFe),
                ValorDoPmc = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorDoPmc),
                IndicadorIE = movFiscal.Field<int>(MovFiscal.FieldsName.IndicadorIE),
                SimplesNacional = movFiscal.Field<int>(MovFiscal.FieldsName.SimplesNacional),
                IndicadorConsumidor = movFiscal.Field<int>(MovFiscal.FieldsName.IndicadorConsumidor),
                TipoReceitaD600 = (GaldeZa.DI.PisCofins.Settings.TipoReceitaEnum)movFiscal.Field<int>(MovFiscal.FieldsName.TipoReceitaD600),
                NumeroDI = movFiscal.Field<string>(MovFiscal.FieldsName.NumeroDI),
                Participante = GetParticipante(movFiscal),
                SistemaOrigem = movFiscal.Field<string>(MovFiscal.FieldsName.SistemaOrigem),
                NumeroFiscalEletronico = movFiscal.Field<string>(MovFiscal.FieldsName.NumeroFiscalEletronico),
                BaseGILRATRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseGILRATRetido),
                AliqGILRATRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqGILRATRetido),
                ValorGILRATRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorGILRATRetido),
                BaseSENARRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseSENARRetido),
                AliqSENARRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqSENARRetido),
                ValorSENARRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorSENARRetido),
                ViaTransporte = movFiscal.Field<int>(MovFiscal.FieldsName.ViaTransporte),
                PossuiDire = movFiscal.Field<int>(MovFiscal.FieldsName.PossuiDire),
                DocConsumidorFinal = movFiscal.Field<bool>(MovFiscal.FieldsName.DocConsumidorFinal),
                DataCompetencia = movFiscal.FieldDateTime(MovFiscal.FieldsName.DataCompetencia, ref ordinalColumn),
                ValorTotalFaturaComercial = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorTotalFaturaComercial),
                BaseFUST = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseFUST),
                AliqFUST = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqFUST),
                ValorFUST = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorFUST),
                BaseFUNTTEL = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseFUNTTEL),
                AliqFUNTTEL = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqFUNTTEL),
                ValorFUNTTEL = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorFUNTTEL),
                PrestadorServico = movFiscal.Field<bool>(MovFiscal.FieldsName.PrestadorServico),
                BaseICMSAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseICMSAnt),
                AliqICMSAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqICMSAnt),
                ValorICMSAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSAnt),
                BaseSimplesNacional = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseSimplesNacional),
                AliqSimplesNacional = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqSimplesNacional),
                ValorSimplesNacional = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorSimplesNacional),
                BaseInss = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseInss),
                AliqInss = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqInss),
                ValorInss = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorInss),
                BaseGilrat = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseGilrat),
                AliqGilrat = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqGilrat),
                ValorGilrat = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorGilrat),
                BaseSenar = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseSenar),
                AliqSenar = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqSenar),
                ValorSenar = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorSenar),
                ValorIssIsentas = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIssIsentas),
                NumeroDeParcelas = movFiscal.Field<int>(MovFiscal.FieldsName.NumeroDeParcelas),
                InscrMunicipal = movFiscal.FieldString(MovFiscal.FieldsName.InscrMunicipal, ref ordinalColumn),
                Pais = movFiscal.Field<string>(MovFiscal.FieldsName.Pais),
                UFDestinoIbge = movFiscal.FieldString(MovFiscal.FieldsName.UFDestinoIbge, ref ordinalColumn),
                DataLeituraAnterior = movFiscal.FieldDateTime(MovFiscal.FieldsName.DataLeituraAnterior, ref ordinalColumn),
                DataLeituraAtual = movFiscal.FieldDateTime(MovFiscal.FieldsName.DataLeituraAtual, ref ordinalColumn),
                BaseICMSSTRERetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseICMSSTRERetido),
                AliqICMSSTRERetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqICMSSTRERetido),
                ValorICMSSTRERetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSSTRERetido),
                CodigoServicoFederal = movFiscal.Field<string>(MovFiscal.FieldsName.CodigoServicoFederal),
                AdRemICMS = movFiscal.Field<decimal>(MovFiscal.FieldsName.AdRemICMS),
                pSTEmissao = movFiscal.Field<decimal>(MovFiscal.FieldsName.pSTEmissao),
                BaseICMSSTEmissao = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseICMSSTEmissao),
                ICMSSTRetEmissao = movFiscal.Field<decimal>(MovFiscal.FieldsName.ICMSSTRetEmissao),
                ICMSSubSTEmissao = movFiscal.Field<decimal>(MovFiscal.FieldsName.ICMSSubSTEmissao),
                EnergConsCls = movFiscal.FieldInt16(MovFiscal.FieldsName.EnergConsCls, ref ordinalColumn),
                BaseICMSEfetivo = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSEfetivo, ref ordinalColumn),
                AliqICMSEfetivo = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSEfetivo, ref ordinalColumn),
                ValorICMSEfetivo = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSEfetivo, ref ordinalColumn),
                BaseFUNDAP = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseFUNDAP),
                AliqFUNDAP = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqFUNDAP),
                ValorFUNDAP = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorFUNDAP),
                BaseICMSEfetivoEmissao = movFiscal.FieldDecimal(MovFiscal.FieldsName.BaseICMSEfetivoEmissao, ref ordinalColumn),
                AliqICMSEfetivoEmissao = movFiscal.FieldDecimal(MovFiscal.FieldsName.AliqICMSEfetivoEmissao, ref ordinalColumn),
                ValorICMSEfetivoEmissao = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSEfetivoEmissao, ref ordinalColumn),
                TipoCTe = movFiscal.Field<string>(MovFiscal.FieldsName.TipoCTe),
                NumDocArrecadacaoEstadual = movFiscal.Field<string>(MovFiscal.FieldsName.NumDocArrecadacaoEstadual),
                TipoDocArrecadacao = movFiscal.Field<string>(MovFiscal.FieldsName.TipoDocArrecadacao),
                BaseFethab = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseFethab),
                AliqFethab = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqFethab),
                ValorFethab = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorFethab),
                BaseIAGRO = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseIAGRO),
                AliqIAGRO = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqIAGRO),
                ValorIAGRO = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIAGRO),
                BaseFETHABRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseFETHABRetido),
                AliqFETHABRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqFETHABRetido),
                ValorFETHABRetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorFETHABRetido),
                BaseIAGRORetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseIAGRORetido),
                AliqIAGRORetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqIAGRORetido),
                ValorIAGRORetido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIAGRORetido),
                ChaveAcessoCTeSubstituido = movFiscal.Field<string>(MovFiscal.FieldsName.ChaveAcessoCTeSubstituido),
                ValorICMSDiferido = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSDiferido),
                Projeto = movFiscal.Field<string>(MovFiscal.FieldsName.Projeto),
                CodigoNaturezaDaReceita = movFiscal.Field<string>(MovFiscal.FieldsName.CodigoNaturezaDaReceita),
                NaoTributarOperacaoNaoRealizadaICMSST = movFiscal.Field<bool>(MovFiscal.FieldsName.NaoTributarOperacaoNaoRealizadaICMSST),
                BaseCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseCBS),
                AliqCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqCBS),
                ValorCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorCBS),
                BaseIbsUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseIbsUF),
                AliqIbsUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqIbsUF),
                ValorIbsUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIbsUF),
                BaseIbsMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseIbsMun),
                AliqIbsMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqIbsMun),
                ValorIbsMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIbsMun),
                BaseIS = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseIS),
                AliqIS = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqIS),
                ValorIS = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorIS),
                AgrupadorE115 = movFiscal.Field<string>(MovFiscal.FieldsName.AgrupadorE115),
                FinalidadeDoc = movFiscal.FieldString(MovFiscal.FieldsName.FinalidadeDoc, ref ordinalColumn),
                ChaveNFCom = movFiscal.FieldString(MovFiscal.FieldsName.ChaveNFCom, ref ordinalColumn),
                TipoFaturamento = movFiscal.FieldString(MovFiscal.FieldsName.TipoFaturamento, ref ordinalColumn),
                IndicadorPrePago = movFiscal.FieldString(MovFiscal.FieldsName.IndicadorPrePago, ref ordinalColumn),
                CodClassificacaoItem = movFiscal.FieldString(MovFiscal.FieldsName.CodClassificacaoItem, ref ordinalColumn),
                UFEntrega = movFiscal.Field<string>(MovFiscal.FieldsName.UFEntrega),
                ValorICMSDifalDEntrega = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSDifalDEntrega),
                ValorICMSFCPDEntrega = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSFCPDEntrega),
                CodRegEspecTrib = movFiscal.Field<string>(MovFiscal.FieldsName.CodRegEspecTrib),
                IndIncidenciaISS = movFiscal.Field<string>(MovFiscal.FieldsName.IndIncidenciaISS),
                SujeitoIrf = movFiscal.Field<string>(MovFiscal.FieldsName.SujeitoIrf),
                PorcentagemDesconto = movFiscal.Field<decimal>(MovFiscal.FieldsName.PorcentagemDesconto),

                Cclasstrib = movFiscal.Field<string>(MovFiscal.FieldsName.Cclasstrib),

                pRedAliqIBSUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.pRedAliqIBSUF),
                pAliqEfetIBSUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.pAliqEfetIBSUF),
                pRedAliqIBSMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.pRedAliqIBSMun),
                pAliqEfetIBSMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.pAliqEfetIBSMun),
                pRedAliqCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.pRedAliqCBS),
                pAliqEfetCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.pAliqEfetCBS),

                CSTReg = movFiscal.Field<string>(MovFiscal.FieldsName.CSTReg),
                CclasstribReg = movFiscal.Field<string>(MovFiscal.FieldsName.CclasstribReg),
                CodBenef = movFiscal.Field<string>(MovFiscal.FieldsName.CodBenef),
                pAliqEfetRegIBSUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.pAliqEfetRegIBSUF),
                vTribRegIBSMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.vTribRegIBSMun),
                pAliqEfetRegCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.pAliqEfetRegCBS),
                vTribRegCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.vTribRegCBS),


                pDifIBSUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.pDifIBSUF),
                vDifIBSUF = movFiscal.Field<decimal>(MovFiscal.FieldsName.vDifIBSUF),
                pDifIBSMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.pDifIBSMun),
                vDifIBSMun = movFiscal.Field<decimal>(MovFiscal.FieldsName.vDifIBSMun),
                pDifCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.pDifCBS),
                vDifCBS = movFiscal.Field<decimal>(MovFiscal.FieldsName.vDifCBS),
                BaseFCPSTAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseFCPSTAnt),
                AliqFCPSTAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqFCPSTAnt),
                ValorFCPSTAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorFCPSTAnt),
                BaseICMSSTFCPAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseICMSSTFCPAnt),
                AliqICMSSTFCPAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqICMSSTFCPAnt),
                ValorICMSSTFCPAnt = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSSTFCPAnt),
                            };

            // Incoterms is set only when the column parses as a short, and then it is copied to
            // both Incoterms and IndicadorFrete. For example, "9" sets both to 9, while an empty
            // or non-numeric value leaves both at their defaults.
            if (short.TryParse(movFiscal.FieldString(MovFiscal.FieldsName.Incoterms, ref ordinalColumn), out var incoterms))
            {
                movimento.Incoterms = incoterms;
                movimento.IndicadorFrete = incoterms;
            }

            // These assignments run after the initializer, but none depends on another. Each reads
            // its own column into its own property, so their order can change freely.
            movimento.BaseICMSAdicionalFCP = movFiscal.Field<decimal>(MovFiscal.FieldsName.BaseICMSAdicionalFCP);
            movimento.AliqICMSAdicionalFCP = movFiscal.Field<decimal>(MovFiscal.FieldsName.AliqICMSAdicionalFCP);
            movimento.ValorICMSAdicionalFCP = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorICMSAdicionalFCP);

            movimento.ItemServico = movFiscal.Field<bool>(MovFiscal.FieldsName.ItemServico);
            movimento.Ncm = movFiscal.Field<string>(MovFiscal.FieldsName.Ncm);
            movimento.CodigoAuxiliar = movFiscal.Field<string>(MovFiscal.FieldsName.CodigoAuxiliar);
            movimento.NaturezaOperacao = movFiscal.Field<string>(MovFiscal.FieldsName.NaturezaOperacao);
            movimento.OrgaoPublico = movFiscal.Field<bool>(MovFiscal.FieldsName.OrgaoPublico);
            // TipoLigacao and CodGrupoTensao are read as short through Field<short>. A different
            // column type would go through that generic conversion.
            movimento.TipoLigacao = movFiscal.Field<short>(MovFiscal.FieldsName.TipoLigacao);
            movimento.CodGrupoTensao = movFiscal.Field<short>(MovFiscal.FieldsName.CodGrupoTensao);

            movimento.ValorTotalRt = movFiscal.Field<decimal>(MovFiscal.FieldsName.ValorTotalRt);

            movimento.PesoLiquido = movFiscal.Field<decimal>(MovFiscal.FieldsName.PesoLiquido);
            movimento.PesoBruto = movFiscal.Field<decimal>(MovFiscal.FieldsName.PesoBruto);
            // Read through the helpers that take ordinalColumn, like most of the initializer.
            movimento.ValorICMSStSemFCP = movFiscal.FieldDecimal(MovFiscal.FieldsName.ValorICMSStSemFCP, ref ordinalColumn);
            movimento.DiscriminacaoServicosNfts = movFiscal.FieldString(MovFiscal.FieldsName.DiscriminacaoServicosNfts, ref ordinalColumn);
            movimento.FinalidadeEmissaoNfe = movFiscal.FieldString(MovFiscal.FieldsName.FinalidadeEmissaoNfe, ref ordinalColumn);
            return movimento;
        }

        /// <summary>
        /// Builds the participant for the current row from columns that GetMovimento also reads.
        /// Each one is read through Field&lt;T&gt; by name only. Codigo comes from the Participante
        /// column, while CodigoParticipante comes from Participacao, the same column that
        /// Movimento.CodigoParticipacaoMunicipio takes.
        /// </summary>
        private static Participante GetParticipante(IDataReader movFiscal)
        {
            // A new object is built for every row, so movements of the same participant each hold
            // their own copy.
            return new Participante
            {
                EstabelecimentoId = movFiscal.Field<int>(MovFiscal.FieldsName.Entidade),
                Codigo = movFiscal.Field<string>(MovFiscal.FieldsName.Participante),
                Nome = movFiscal.Field<string>(MovFiscal.FieldsName.CardName),
                Suframa = movFiscal.Field<string>(MovFiscal.FieldsName.Suframa),
                CodigoMunicipio = movFiscal.Field<string>(MovFiscal.FieldsName.CodIBGE),
                NomeMunicipio = movFiscal.Field<string>(MovFiscal.FieldsName.Municipio),
                Endereco = movFiscal.Field<string>(MovFiscal.FieldsName.Endereco),
                Numero = movFiscal.Field<string>(MovFiscal.FieldsName.Numero),
                Complemento = movFiscal.Field<string>(MovFiscal.FieldsName.Complemento),
                CodigoPais = movFiscal.Field<string>(MovFiscal.FieldsName.Pais),
                Bairro = movFiscal.Field<string>(MovFiscal.FieldsName.Bairro),
                Cnpj = movFiscal.Field<string>(MovFiscal.FieldsName.Cnpj),
                Cpf = movFiscal.Field<string>(MovFiscal.FieldsName.CPF),
                Ie = movFiscal.Field<string>(MovFiscal.FieldsName.InscrEstadual),
                Im = movFiscal.Field<string>(MovFiscal.FieldsName.InscrMunicipal),
                CardCode = movFiscal.Field<string>(MovFiscal.FieldsName.CardCode),
                OrigemIbge = movFiscal.Field<string>(MovFiscal.FieldsName.OrigemIbge),
                Cep = movFiscal.Field<string>(MovFiscal.FieldsName.Cep),
                State = movFiscal.Field<string>(MovFiscal.FieldsName.Estado),
                ProdutorRural = movFiscal.Field<string>(MovFiscal.FieldsName.ProdutorRural),
                Fone1 = movFiscal.Field<string>(MovFiscal.FieldsName.Fone1),
                Fone2 = movFiscal.Field<string>(MovFiscal.FieldsName.Fone2),
                FoneFax = movFiscal.Field<string>(MovFiscal.FieldsName.FoneFax),
                Email = movFiscal.Field<string>(MovFiscal.FieldsName.Email),
                IndicadorIe = movFiscal.Field<int>(MovFiscal.FieldsName.IndicadorIE),
                CodigoParticipante = movFiscal.Field<string>(MovFiscal.FieldsName.Participacao),
                IdEstrangeiro = movFiscal.Field<string>(MovFiscal.FieldsName.IdEstrangeiro),
            };
        }

        /// <summary>
        /// Reads the generated movements of one establishment in batches of
        /// TamanhoLoteLeituraMovFiscal and maps each item with _movFiscalMapper. Every batch is
        /// appended to one list, which is returned. For example, batches of 80,000, 80,000 and
        /// 15,000 log running totals of 80,000, 160,000 and 175,000, and the final count is
        /// 175,000.
        /// </summary>
        private List<Movimento> ObterMovimentosGeradosEmLotes(int pEstabelecimento, DateTime dataInicial, DateTime dataFinal)
        {
            LOG.InfoFormat("Convertendo o resultado para a lista de movimentos");

            var movimentos = new List<Movimento>();
            // Each element of the enumeration is a whole batch, with its own Count and items. The
            // service is given the batch size on every call.
            foreach (var movFiscal in _todosOsMovimentosFiscais.ObterMovimentosGeradosEmLotes(pEstabelecimento,
                                                                                              dataInicial,
                                                                                              dataFinal,
                                                                                              TamanhoLoteLeituraMovFiscal))
            {
                // Maps lazily with Select. AddRange consumes it at once, so each batch is fully
                // converted before the next one is requested.
                movimentos.AddRange(movFiscal.Select(_movFiscalMapper.Mapear));
                // Logs the size of this batch and the running total accumulated so far.
                LOG.InfoFormat("Lote de movimentos convertido : Linhas [{0}] Total [{1}]", movFiscal.Count, movimentos.Count);
            }

            // The final count equals the sum of all batch sizes. With no batches it is zero and an
            // empty list is returned.
            LOG.InfoFormat("Conversão finalizada : Linhas [{0}]", movimentos.LongCount());

            return movimentos;
        }

        /// <summary>
        /// One logger shared by every instance and by the static methods that log, such as
        /// GerarMovimentacao.
        /// </summary>
        private static readonly ILog LOG = LogFactory.GetLog<MovimentoRepositorio>();
    }
}
