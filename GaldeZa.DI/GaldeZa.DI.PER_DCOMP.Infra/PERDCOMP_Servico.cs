/*
 * Rebuilds, reloads and saves the R11, R12 and R13 record lists of a PER/DCOMP apuração.
 * CarregarMovimentos is the main path. It loads the stored records, calls Remove on each, and
 * fetches entry and exit movements for the apuração's entity and dates. It then keeps only
 * non-service movements that carry IPI, builds new records from them, and saves. ObterParametros
 * turns a month or quarter name into a date range, which the Periodo methods use to reload one
 * record type. Each of the reload methods sets StateRecord to Readonly on every record it loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PER_DCOMP.Dominio;
using GaldeZa.DI.PER_DCOMP.Dominio.Enums;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PER_DCOMP.Infra
{
    /// <summary>
    /// Reads go through the static DBGaldeZa helpers; only the movement repository below is held
    /// per instance.
    /// </summary>
    public class PERDCOMP_Servico : IPERDCOMP_Servico
    {
        #region Ctor

        public PERDCOMP_Servico()
        {
        }

        #endregion Ctor

        #region Fields

        /// <summary>
        /// Created with the service and used only by CarregarMovimentos to fetch entry and exit
        /// movements.
        /// </summary>
        private readonly MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();

        #endregion Fields

        #region Public methodos

        /// <summary>
        /// Replaces all three lists with every stored record linked to the apuração's ID,
        /// regardless of date, so any unsaved records already in those lists are dropped.
        /// </summary>
        public void PreencherRegistros(PERDCOMP_Apuracao apuracao)
        {
            // GetAll is given the key value and the field to match it against; the same pattern
            // repeats for R12 and R13.
            apuracao.RegistrosR11 = DBGaldeZa.GetAll<PERDCOMP_R11>(apuracao.ID, PERDCOMP_R11.FieldsName.PERDECOP_ApuracaoId).ToList();
            apuracao.RegistrosR12 = DBGaldeZa.GetAll<PERDCOMP_R12>(apuracao.ID, PERDCOMP_R12.FieldsName.PERDECOP_ApuracaoId).ToList();
            apuracao.RegistrosR13 = DBGaldeZa.GetAll<PERDCOMP_R13>(apuracao.ID, PERDCOMP_R13.FieldsName.PERDECOP_ApuracaoId).ToList();

            // Records are marked Readonly right after loading; CarregarMovimentos later calls
            // Remove on these same instances.
            apuracao.RegistrosR11.ForEach(c => c.StateRecord = eState.Readonly);
            apuracao.RegistrosR12.ForEach(c => c.StateRecord = eState.Readonly);
            apuracao.RegistrosR13.ForEach(c => c.StateRecord = eState.Readonly);
        }

        /// <summary>
        /// Reloads only R11 for a period; the database filter uses just the apuração ID and a year,
        /// and months are narrowed afterwards in memory.
        /// </summary>
        public void PreencherRegistrosR11Periodo(PERDCOMP_Apuracao apuracao, ParametrosPERDCOMP parametros)
        {
            // The year comes from DataFinal alone. This works for ranges built by ObterParametros,
            // which always start and end in the same year.
            var param = new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(PERDCOMP_R11.FieldsName.PERDECOP_ApuracaoId, apuracao.ID),
                new KeyValuePair<string, object>(PERDCOMP_R11.FieldsName.AnoApuracao, parametros.DataFinal.Year)
            };

            // Keeps months from DataInicial.Month to DataFinal.Month inclusive. For example, 2º
            // Trimestre gives months 4 to 6, so records for April, May and June remain.
            apuracao.RegistrosR11 = DBGaldeZa.GetAll<PERDCOMP_R11>(param)
                .Where(c => c.MesApuracao >= parametros.DataInicial.Month && c.MesApuracao <= parametros.DataFinal.Month).ToList();
            apuracao.RegistrosR11.ForEach(c => c.StateRecord = eState.Readonly);
        }

        /// <summary>
        /// Same approach as the R11 version: filter by apuração ID and DataFinal's year, then by
        /// month range in memory.
        /// </summary>
        public void PreencherRegistrosR12Periodo(PERDCOMP_Apuracao apuracao, ParametrosPERDCOMP parametros)
        {
            var param = new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(PERDCOMP_R12.FieldsName.PERDECOP_ApuracaoId, apuracao.ID),
                new KeyValuePair<string, object>(PERDCOMP_R12.FieldsName.AnoApuracao, parametros.DataFinal.Year)
            };

            apuracao.RegistrosR12 = DBGaldeZa.GetAll<PERDCOMP_R12>(param)
                .Where(c => c.MesApuracao >= parametros.DataInicial.Month && c.MesApuracao <= parametros.DataFinal.Month).ToList();
            apuracao.RegistrosR12.ForEach(c => c.StateRecord = eState.Readonly);
        }

        /// <summary>
        /// R13 records carry a full entry date rather than a year and month, so this filters on
        /// that date with a between condition.
        /// </summary>
        public void PreencherRegistrosR13Periodo(PERDCOMP_Apuracao apuracao, ParametrosPERDCOMP parametros)
        {
            // The object is created only to expose its column definitions for building the query
            // and to run FillCollection.
            var dummy = DBGaldeZa.CreateObject<PERDCOMP_R13>();
            var query = new TableQuery(dummy, false);

            query.Where.Add(new QueryParam(dummy.Collumns[PERDCOMP_R13.FieldsName.PERDECOP_ApuracaoId], eCondition.Equals, apuracao.ID));
            // Both bounds are the DateTime values from the parameters. DataFinal is midnight of
            // the range's last day, as built by ObterParametros.
            query.Where.Add(new QueryParam(dummy.Collumns[PERDCOMP_R13.FieldsName.DataEntradaEstabelecimento], eCondition.Between, parametros.DataInicial, parametros.DataFinal));

            apuracao.RegistrosR13 = dummy.FillCollection<PERDCOMP_R13>(query, null).ToList();
            apuracao.RegistrosR13.ForEach(c => c.StateRecord = eState.Readonly);
        }

        /// <summary>
        /// Returns every apuração whose EntidadeId field equals the given id, without date
        /// filtering.
        /// </summary>
        public List<PERDCOMP_Apuracao> ObterApuracoesPor(int entidadeId)
        {
            return DBGaldeZa.GetAll<PERDCOMP_Apuracao>(entidadeId, PERDCOMP_Apuracao.FieldsName.EntidadeId).ToList();
        }

        /// <summary>
        /// All persistence from this service, including CarregarMovimentos, goes through this
        /// single call with the whole apuração.
        /// </summary>
        public void Salvar(PERDCOMP_Apuracao apuracao)
        {
            DBGaldeZa.Save(apuracao);
        }

        /// <summary>
        /// Only the year of dataInicial is used; month and day are ignored. Servico, Apuracao and
        /// TipoRegistroIndividual stay at their defaults. The switch compares strings exactly, so
        /// case, accents and the º sign must match. Any other value, including null, falls to the
        /// full-year default.
        /// </summary>
        public ParametrosPERDCOMP ObterParametros(string periodo, DateTime dataInicial)
        {
            switch (periodo)
            {
                case "Janeiro":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 1, 1),
                        DataFinal = new DateTime(dataInicial.Year, 1, 31),
                        Periodo = periodo
                    };
                }

                // The last day is found as the day before 1 March. For 2024 this gives 29
                // February, and for 2023 it gives 28 February.
                case "Fevereiro":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 2, 1),
                        DataFinal = new DateTime(dataInicial.Year, 3, 1).AddDays(-1),
                        Periodo = periodo
                    };
                }

                case "Março":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 3, 1),
                        DataFinal = new DateTime(dataInicial.Year, 3, 31),
                        Periodo = periodo
                    };
                }

                case "Abril":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 4, 1),
                        DataFinal = new DateTime(dataInicial.Year, 4, 30),
                        Periodo = periodo
                    };
                }

                case "Maio":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 5, 1),
                        DataFinal = new DateTime(dataInicial.Year, 5, 31),
                        Periodo = periodo
                    };
                }

                case "Junho":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 6, 1),
                        DataFinal = new DateTime(dataInicial.Year, 6, 30),
                        Periodo = periodo
                    };
                }

                case "Julho":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 7, 1),
                        DataFinal = new DateTime(dataInicial.Year, 7, 31),
                        Periodo = periodo
                    };
                }

                case "Agosto":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 8, 1),
                        DataFinal = new DateTime(dataInicial.Year, 8, 31),
                        Periodo = periodo
                    };
                }

                case "Setembro":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 9, 1),
                        DataFinal = new DateTime(dataInicial.Year, 9, 30),
                        Periodo = periodo
                    };
                }

                case "Outubro":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 10, 1),
                        DataFinal = new DateTime(dataInicial.Year, 10, 31),
                        Periodo = periodo
                    };
                }

                case "Novembro":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 11, 1),
                        DataFinal = new DateTime(dataInicial.Year, 11, 30),
                        Periodo = periodo
                    };
                }

                case "Dezembro":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 12, 1),
                        DataFinal = new DateTime(dataInicial.Year, 12, 31),
                        Periodo = periodo
                    };
                }

                // Quarters span three whole months; 1º Trimestre of 2023 runs from 1 January to 31
                // March 2023.
                case "1º Trimestre":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 1, 1),
                        DataFinal = new DateTime(dataInicial.Year, 3, 31),
                        Periodo = periodo
                    };
                }

                case "2º Trimestre":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 4, 1),
                        DataFinal = new DateTime(dataInicial.Year, 6, 30),
                        Periodo = periodo
                    };
                }

                case "3º Trimestre":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 7, 1),
                        DataFinal = new DateTime(dataInicial.Year, 9, 30),
                        Periodo = periodo
                    };
                }

                case "4º Trimestre":
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 10, 1),
                        DataFinal = new DateTime(dataInicial.Year, 12, 31),
                        Periodo = periodo
                    };
                }

                // Unrecognised period names fall back to the whole year of dataInicial, 1 January
                // to 31 December.
                default:
                {
                    return new ParametrosPERDCOMP
                    {
                        DataInicial = new DateTime(dataInicial.Year, 1, 1),
                        DataFinal = new DateTime(dataInicial.Year, 12, 31),
                        Periodo = periodo
                    };
                }
            }
        }

        /// <summary>
        /// Regenerates all three record types from movements within the apuração's own DataInicial
        /// and DataFinal, not from a ParametrosPERDCOMP. The steps must run in order: load, remove,
        /// fetch, filter, build, save.
        /// </summary>
        public void CarregarMovimentos(PERDCOMP_Apuracao apuracao)
        {
            // The stored records must be loaded first so that Remove can be called on each one
            // before new records are added.
            PreencherRegistros(apuracao);
            apuracao.RegistrosR11.ForEach(c => c.Remove());
            apuracao.RegistrosR12.ForEach(c => c.Remove());
            apuracao.RegistrosR13.ForEach(c => c.Remove());
            // Flags the apuração itself as modified before it is passed to Salvar at the end.
            apuracao.SetModifyState();

            // Entries and exits are fetched separately by operation indicator for the same entity
            // and date range.
            var movimentosEntrada = _movimentoRepositorio.GetAll(apuracao.EntidadeId, IndicadorOperacaoEnum.Entrada, apuracao.DataInicial, apuracao.DataFinal);
            var movimentosSaida = _movimentoRepositorio.GetAll(apuracao.EntidadeId, IndicadorOperacaoEnum.Saida, apuracao.DataInicial, apuracao.DataFinal);

            // Both lists pass through the same filter; the entry list is then reused for both R11
            // and R13.
            movimentosEntrada = FiltrarMovimentos(movimentosEntrada);
            movimentosSaida = FiltrarMovimentos(movimentosSaida);

            // The entity is read by key with the "Entidade" argument, and its MatrizConsolidadora
            // value is used as the key for a second lookup.
            var entidadeEmitente = DBGaldeZa.GetByKey<Entidade>(apuracao.EntidadeId, "Entidade");
            var entidadeMatriz = DBGaldeZa.GetByKey<Entidade>(entidadeEmitente.MatrizConsolidadora);
            // If no consolidating headquarters entity is found, every new record gets an empty
            // CNPJDeclarante.
            var cnpjMatrizConsolidadora = entidadeMatriz?.CNPJ ?? string.Empty;

            // New records are appended to the same lists that still hold the removed instances, so
            // the single Salvar call receives both.
            DefinirRegistrosR11(apuracao, movimentosEntrada, entidadeEmitente, cnpjMatrizConsolidadora);
            DefinirRegistrosR12(apuracao, movimentosSaida, entidadeEmitente, cnpjMatrizConsolidadora);
            DefinirRegistrosR13(apuracao, movimentosEntrada, entidadeEmitente, cnpjMatrizConsolidadora);

            Salvar(apuracao);
        }

        #endregion Public methodos

        #region Private methodos

        /// <summary>
        /// Keeps a movement only if its Model is not in ModelosServicos and at least one of
        /// ValorIpi, ValorIpiIsentas or ValorIpiOutras is above zero. For example, 0, 0 and 5 is
        /// kept, while 0, 0 and 0 is dropped.
        /// </summary>
        private List<Movimento> FiltrarMovimentos(List<Movimento> movimentos)
        {
            return movimentos.Where(c => PERDCOMP_Constantes.ModelosServicos.Contains(c.Model) == false && (c.ValorIpi > 0 || c.ValorIpiIsentas > 0 || c.ValorIpiOutras > 0)).ToList();
        }

        /// <summary>
        /// Produces one R11 record per year, month of DocLanc, and CFOP, with the four IPI amounts
        /// summed over that group.
        /// </summary>
        private void DefinirRegistrosR11(PERDCOMP_Apuracao apuracao, List<Movimento> movimentosEntrada, Entidade entidade, string cnpjDeclarante)
        {
            // For example, three March 2024 entries with CFOP 1101 and one with CFOP 1102 become
            // two records. The 1101 record sums the three movements' BaseIpi, ValorIpi,
            // ValorIpiIsentas and ValorIpiOutras.
            var movimentosAgrupados = movimentosEntrada.GroupBy(c => new { Ano = c.DocLanc.Year, Mes = c.DocLanc.Month, c.Cfop }).ToList();

            foreach (var grupo in movimentosAgrupados)
            {
                // CNPJDeclarante is the consolidating headquarters CNPJ, and CNPJEstabelecimento
                // is the entity's own CNPJ. DecendioQuinzenaApuracao is always 0 here.
                var registroR11 = new PERDCOMP_R11
                {
                    CNPJDeclarante = cnpjDeclarante,
                    CNPJEstabelecimento = entidade.CNPJ,
                    CNPJSucedida = apuracao.CNPJEstabelecimentoDetentorCredito,
                    MesApuracao = grupo.Key.Mes,
                    AnoApuracao = grupo.Key.Ano,
                    DecendioQuinzenaApuracao = 0,
                    CFOP = grupo.Key.Cfop,
                    BaseCalculo = grupo.Sum(c => c.BaseIpi),
                    IPICreditado = grupo.Sum(c => c.ValorIpi),
                    IsentasNaoTributadas = grupo.Sum(c => c.ValorIpiIsentas),
                    Outras = grupo.Sum(c => c.ValorIpiOutras)
                };

                apuracao.RegistrosR11.Add(registroR11);
            }
        }

        /// <summary>
        /// Same grouping and sums as R11 but over exit movements. IPICreditado is still filled from
        /// ValorIpi.
        /// </summary>
        private void DefinirRegistrosR12(PERDCOMP_Apuracao apuracao, List<Movimento> movimentosSaida, Entidade entidade, string cnpjDeclarante)
        {
            var movimentosAgrupados = movimentosSaida.GroupBy(c => new { Ano = c.DocLanc.Year, Mes = c.DocLanc.Month, c.Cfop }).ToList();

            foreach (var grupo in movimentosAgrupados)
            {
                var registroR12 = new PERDCOMP_R12
                {
                    CNPJDeclarante = cnpjDeclarante,
                    CNPJEstabelecimento = entidade.CNPJ,
                    CNPJSucedida = apuracao.CNPJEstabelecimentoDetentorCredito,
                    MesApuracao = grupo.Key.Mes,
                    AnoApuracao = grupo.Key.Ano,
                    DecendioQuinzenaApuracao = 0,
                    CFOP = grupo.Key.Cfop,
                    BaseCalculo = grupo.Sum(c => c.BaseIpi),
                    IPICreditado = grupo.Sum(c => c.ValorIpi),
                    IsentasNaoTributadas = grupo.Sum(c => c.ValorIpiIsentas),
                    Outras = grupo.Sum(c => c.ValorIpiOutras)
                };

                apuracao.RegistrosR12.Add(registroR12);
            }
        }

        /// <summary>
        /// Produces one R13 record per document, keyed on number, issuer CNPJ, series, issue date,
        /// entry date and CFOP. A document with two CFOPs therefore yields two records.
        /// </summary>
        private void DefinirRegistrosR13(PERDCOMP_Apuracao apuracao, List<Movimento> movimentosEntrada, Entidade entidade, string cnpjDeclarante)
        {
            // Groups whose ValorIpi sum IsZero reports as zero are left out. A movement kept by
            // FiltrarMovimentos only for its exempt or other IPI amounts therefore produces an R11
            // record but no R13 record.
            var movimentosAgrupados = movimentosEntrada.GroupBy(c => new { c.Serial, c.Cnpj, c.SeriesStr, c.DocDate, c.DocLanc, c.Cfop })
                .Where(x => !x.Sum(z => z.ValorIpi).IsZero()).ToList();

            foreach (var grupo in movimentosAgrupados)
            {
                // ValorTotal sums ValorContabil, ValorIPIDestacado sums ValorIpiDestacado, and
                // ValorIPICreditado sums ValorIpi over the group.
                var registroR13 = new PERDCOMP_R13
                {
                    CNPJDeclarante = cnpjDeclarante,
                    CNPJEstabelecimento = entidade.CNPJ,
                    CNPJSucedida = apuracao.CNPJEstabelecimentoDetentorCredito,
                    CNPJEmitente = grupo.Key.Cnpj,
                    NumeroNotaFiscal = grupo.Key.Serial,
                    Serie = grupo.Key.SeriesStr,
                    DataEmissao = grupo.Key.DocDate,
                    DataEntradaEstabelecimento = grupo.Key.DocLanc,
                    CFOP = grupo.Key.Cfop,
                    ValorTotal = grupo.Sum(c => c.ValorContabil),
                    ValorIPIDestacado = grupo.Sum(c => c.ValorIpiDestacado),
                    ValorIPICreditado = grupo.Sum(c => c.ValorIpi)
                };

                apuracao.RegistrosR13.Add(registroR13);
            }
        }

        #endregion Private methodos
    }
}
