/*
 * Fills a staging table of business partners by running a stored procedure once per establishment,
 * then reads the rows back as Participante objects. Each public method opens a transaction, gets
 * the current user id once, and runs the procedure for the establishments in ascending order
 * through ProgressoParaleloSeForHana. Each run is tagged with that user id and a computer string
 * derived from the establishment. The reading methods then query Parceiros by those computer
 * strings and the user, and map each row's computer string back to its establishment id. The
 * CardCode and CNPJ variants first store their filter values under the same user and computer
 * keys. Failures are logged and rethrown.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.SpedFiscal;
using GaldeZa.Ecf.UI;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// Every public method does all its work inside one transaction, which is completed only after
    /// every step has returned.
    /// </summary>
    public class ParticipanteRepository : DataReaderRepositoryBase, IParticipanteRepository
    {
        private static readonly ILog Log = LogFactory.GetLog<ParticipanteRepository>();
        /// <summary>
        /// Flag values for the procedure's filter properties in ObterPorCardCode and ObterPorCnpj;
        /// those methods pass 0 for the filter they do not use.
        /// </summary>
        private const int filtrarPeloCardCode = 1;
        private const int filtrarPeloCnpj = 1;


        /// <summary>
        /// Only fills the staging table and returns nothing. Unlike GetAll, it passes
        /// entidade.ProcessamentoSimultaneoEntidades to the progress helper.
        /// </summary>
        public void AtualizarParticipantes(int[] estabelecimentos, Entidade entidade)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    // Read once, outside the per-establishment lambda, so every procedure run gets
                    // the same user id.
                    var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
                    
                    // Sorting gives a fixed order, so {3, 1} is handed to the helper as 1 then 3.
                    estabelecimentos
                        .OrderBy(x => x)
                        .ProgressoParaleloSeForHana(entidade.ProcessamentoSimultaneoEntidades, establecimento =>
                        {
                            var geracaoDeParceiros = DBGaldeZa.CreateObject<sp0017_GetParceiros>();
                            Log.InfoFormat("Gerando dados dos parceiro para o estabelecimento [{0}]", establecimento);
                            geracaoDeParceiros.Entidade = establecimento;
                            // This computer string, together with the user id, is the key the rows
                            // are stored under. Reading methods filter on the same pair later.
                            geracaoDeParceiros.Computador = establecimento.PrefixoComUsuarioEMaquina();
                            geracaoDeParceiros.Usuario = usuario;
                            geracaoDeParceiros.ExecuteSemValorPadrao();
                        });

                    // Reached only if every procedure run returned normally. An exception skips
                    // it, so the using block disposes the transaction without completing it.
                    trans.Complete();
                }
             
            }
            catch (Exception ex)
            {
                Log.Error("Erro ao tentar capurar os parceiros.", ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        /// <summary>
        /// Runs the unfiltered procedure for each establishment, then reads back the rows it wrote.
        /// The read happens inside the same transaction, before Complete.
        /// </summary>
        public List<Participante> GetAll(params int[] estabelecimentos)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();

                    estabelecimentos
                        .OrderBy(x => x)
                        .ProgressoParaleloSeForHana(establecimento =>
                        {
                            var geracaoDeParceiros = DBGaldeZa.CreateObject<sp0017_GetParceiros>();
                            Log.InfoFormat("Gerando dados dos parcero para o estabelecimento [{0}]", establecimento);
                            geracaoDeParceiros.Entidade = establecimento;
                            geracaoDeParceiros.Computador = establecimento.PrefixoComUsuarioEMaquina();
                            geracaoDeParceiros.Usuario = usuario;
                            geracaoDeParceiros.ExecuteSemValorPadrao();
                        });

                    // Maps each computer string back to its establishment id for GetParticipante.
                    // ToDictionary throws ArgumentException if two establishments yield the same
                    // string.
                    var computadores = estabelecimentos.ToDictionary(d => d.PrefixoComUsuarioEMaquina(), d => d);
                    // Rows are read only after the loop has finished for every establishment, so
                    // the query sees the output of all runs.
                    var participantes = ObterParticipanteDeTodasEntidadaes(usuario, computadores);

                    trans.Complete();

                    return participantes;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Erro ao tentar capurar os parceiros.", ex);
                throw;
            }
        }
        /// <summary>
        /// Stores the requested card codes as filter rows for each establishment, then runs the
        /// procedure with the CardCode filter on and the CNPJ filter off.
        /// </summary>
        public List<Participante> ObterPorCardCode(string[] cardCodes, params int[] estabelecimentos)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();

                    estabelecimentos
                        .OrderBy(x => x)
                        .ProgressoParaleloSeForHana(establecimento =>
                        {
                            // Filter rows must exist before the procedure executes, and they carry
                            // the same user and computer keys this run uses.
                            DefinirFiltros(cardCodes, establecimento);

                            var geracaoDeParceiros = DBGaldeZa.CreateObject<sp0017_GetParceiros>();
                            Log.InfoFormat("Gerando dados dos parcero para o estabelecimento [{0}]", establecimento);
                            geracaoDeParceiros.Entidade = establecimento;
                            geracaoDeParceiros.Computador = establecimento.PrefixoComUsuarioEMaquina();
                            geracaoDeParceiros.Usuario = usuario;
                            // Sets the CardCode flag to 1 and the CNPJ flag to 0, so only the card
                            // code filter is active for this run.
                            geracaoDeParceiros.FiltrarPeloCardCode = filtrarPeloCardCode;
                            geracaoDeParceiros.FiltrarPeloCnpj = 0;
                            geracaoDeParceiros.ExecuteSemValorPadrao();
                        });

                    var computadores = estabelecimentos.ToDictionary(d => d.PrefixoComUsuarioEMaquina(), d => d);
                    var participantes = ObterParticipanteDeTodasEntidadaes(usuario, computadores);

                    trans.Complete();

                    return participantes;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Erro ao tentar obter os parceiros.", ex);
                throw;
            }
        }
        /// <summary>
        /// Same flow as ObterPorCardCode, but the filter values are CNPJs and only the CNPJ flag is
        /// set to 1.
        /// </summary>
        public List<Participante> ObterPorCnpj(string[] cnpjs, params int[] estabelecimentos)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();

                    estabelecimentos
                        .OrderBy(x => x)
                        .ProgressoParaleloSeForHana(establecimento =>
                        {
                            // Writes this establishment's CNPJ filter rows before the procedure
                            // runs.
                            DefinirFiltroCnpj(cnpjs, establecimento);

                            var geracaoDeParceiros = DBGaldeZa.CreateObject<sp0017_GetParceiros>();
                            Log.InfoFormat("Gerando dados dos parcero para o estabelecimento [{0}]", establecimento);
                            geracaoDeParceiros.Entidade = establecimento;
                            geracaoDeParceiros.Computador = establecimento.PrefixoComUsuarioEMaquina();
                            geracaoDeParceiros.Usuario = usuario;
                            geracaoDeParceiros.FiltrarPeloCardCode = 0;
                            geracaoDeParceiros.FiltrarPeloCnpj = filtrarPeloCnpj;
                            geracaoDeParceiros.ExecuteSemValorPadrao();
                        });

                    var computadores = estabelecimentos.ToDictionary(d => d.PrefixoComUsuarioEMaquina(), d => d);
                    var participantes = ObterParticipanteDeTodasEntidadaes(usuario, computadores);

                    trans.Complete();

                    return participantes;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Erro ao tentar obter os parceiros.", ex);
                throw;
            }
        }
        /// <summary>
        /// Builds an IN condition on the computer strings and an equality condition on the user id.
        /// This returns only rows written by this call's procedure runs for these establishments.
        /// </summary>
        private List<Participante> ObterParticipanteDeTodasEntidadaes(int parceirosProcedureUsuario, Dictionary<string, int> computadores)
        {
            Log.InfoFormat("Obter os parceiros gerados pela execução da procedure");

            var temp = DBGaldeZa.CreateObject<Parceiros>();

            var query = new TableQuery(temp);
            query.Where.Add(new QueryParam(temp.Collumns[Parceiros.FieldsName.Computador], eCondition.In, computadores.Keys));
            query.Where.Add(new QueryParam(temp.Collumns[Parceiros.FieldsName.Usuario], parceirosProcedureUsuario));

            Log.InfoFormat("Convertendo os dados do resultado para a lista de parceiros");

            // QueryOptionmized hands each reader row and a column dictionary to GetParticipante,
            // and the mapped results become the returned list.
            var resultado = this.QueryOptionmized(query, (dataRow, columnCached) => GetParticipante(dataRow, computadores, columnCached)).ToList();

            Log.InfoFormat("Conversão de parceiros finalizada : Linhas [{0}]", resultado.Count);

            return resultado;

        }

        /// <summary>
        /// Converts one reader row. It throws if the row's computer string is not among the
        /// requested establishments, rather than assigning an establishment id of 0.
        /// </summary>
        private static Participante GetParticipante(IDataReader dataRow, Dictionary<string, int> computadores, Dictionary<string, int> ordinalColumn)
        {
            // The same ordinalColumn dictionary is passed by ref to every FieldString call for the
            // row.
            var computador = dataRow.FieldString(Parceiros.FieldsName.Computador, ref ordinalColumn);
            int entidadeId = 0;

            // For example, a row whose Computador is not a key in computadores stops the whole
            // read with this exception.
            if (!computadores.TryGetValue(computador, out entidadeId)) { throw new Exception($"Não foi encontrado entidade para o computador [{computador}]"); }

            // Codigo and CardCode are both read from the CardCode column, so they always hold the
            // same value.
            var participante = new Participante
            {
                EstabelecimentoId = entidadeId,
                Codigo = dataRow.FieldString(Parceiros.FieldsName.CardCode, ref ordinalColumn),
                Nome = dataRow.FieldString(Parceiros.FieldsName.CardName, ref ordinalColumn),
                CodigoPais = dataRow.FieldString(Parceiros.FieldsName.Pais, ref ordinalColumn),
                Cnpj = dataRow.FieldString(Parceiros.FieldsName.CNPJ, ref ordinalColumn),
                Cpf = dataRow.FieldString(Parceiros.FieldsName.CPF, ref ordinalColumn),
                Ie = dataRow.FieldString(Parceiros.FieldsName.IE, ref ordinalColumn),
                CodigoMunicipio = dataRow.FieldString(Parceiros.FieldsName.CodIBGE, ref ordinalColumn),
                Suframa = dataRow.FieldString(Parceiros.FieldsName.Suframa, ref ordinalColumn),
                Endereco = dataRow.FieldString(Parceiros.FieldsName.Endereco, ref ordinalColumn),
                Numero = dataRow.FieldString(Parceiros.FieldsName.Numero, ref ordinalColumn),
                Complemento = dataRow.FieldString(Parceiros.FieldsName.Compl, ref ordinalColumn),
                Bairro = dataRow.FieldString(Parceiros.FieldsName.Bairro, ref ordinalColumn),
                State = dataRow.FieldString(Parceiros.FieldsName.UF, ref ordinalColumn),
                CardCode = dataRow.FieldString(Parceiros.FieldsName.CardCode, ref ordinalColumn),
                ProdutorRural = dataRow.FieldString(Parceiros.FieldsName.ProdutorRural, ref ordinalColumn),
                Cep = dataRow.FieldString(Parceiros.FieldsName.CEP, ref ordinalColumn),
                CodigoParticipante = dataRow.FieldString(Parceiros.FieldsName.Participante, ref ordinalColumn)

            };

            return participante;
        }

        /// <summary>
        /// Same fill-only flow as AtualizarParticipantes, but it uses sp0059_GetParceirosContrib,
        /// takes the user id from that class, and passes a date range to every run.
        /// </summary>
        public void AtualizarParticipantesContrib(int[] estabelecimentos, Entidade entidade, DateTime dataInicial, DateTime dataFinal)
        {
            // Declared before the try but assigned and used only inside it.
            int usuario;
            
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    usuario = sp0059_GetParceirosContrib.ObterIdUsuarioCorrente();

                    estabelecimentos
                        .OrderBy(x => x)
                        .ProgressoParaleloSeForHana(entidade.ProcessamentoSimultaneoEntidades, establecimento =>
                        {
                            var geracaoDeParceiros = DBGaldeZa.CreateObject<sp0059_GetParceirosContrib>();
                            Log.InfoFormat("Gerando dados dos parceiro para o estabelecimento [{0}]", establecimento);
                            geracaoDeParceiros.Entidade = establecimento;
                            geracaoDeParceiros.Computador = establecimento.PrefixoComUsuarioEMaquina();
                            geracaoDeParceiros.Usuario = usuario;
                            geracaoDeParceiros.DataInicial = dataInicial;
                            geracaoDeParceiros.DataFinal = dataFinal;
                            geracaoDeParceiros.ExecuteSemValorPadrao();
                        });

                    trans.Complete();
                }
                
            }
            catch (Exception ex)
            {
                Log.Error("Erro ao tentar capurar os parceiros.", ex);
                throw;
            }
        }

        /// <summary>
        /// Stores one filter row per distinct card code, keyed by user and computer string. It gets
        /// the user id and computer string itself, and these must match the values the procedure
        /// run receives.
        /// </summary>
        private void DefinirFiltros(string[] cardCode, int estabelecimento)
        {
            // Duplicates are removed first, so {"A", "A", "B"} yields two filter rows. A null
            // array throws here through Distinct.
            cardCode = cardCode.Distinct().ToArray();

            var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
            var computador = estabelecimento.PrefixoComUsuarioEMaquina();
            // The filter repository is resolved from the container on every call, once per
            // establishment.
            var repository = this.Resolve<ITodosOsFiltrosCardCode>();
            var filtros = cardCode.Select(x => new TabelaFiltroCardCode { CardCode = x, Usuario = usuario, Computador = computador }).ToArray();

            // The user and computer are passed to Incluir alongside rows that already carry them.
            repository.Incluir(filtros, usuario, computador);
        }

        /// <summary>
        /// Works like DefinirFiltros, but stores CNPJ values through ITodosOsFiltrosCnpj.
        /// </summary>
        private void DefinirFiltroCnpj(string[] cnpjs, int estabelecimento)
        {
            // Removes duplicate CNPJs, so each value is stored once per establishment.
            cnpjs = cnpjs.Distinct().ToArray();

            var usuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
            var computador = estabelecimento.PrefixoComUsuarioEMaquina();
            var repository = this.Resolve<ITodosOsFiltrosCnpj>();
            var filtros = cnpjs.Select(x => new TabelaFiltroCnpj { CNPJ = x, Usuario = usuario, Computador = computador }).ToArray();

            repository.Incluir(filtros, usuario, computador);
        }
    }
}
