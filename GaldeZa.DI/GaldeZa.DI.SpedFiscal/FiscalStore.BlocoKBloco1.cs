/*
 * Loads the data for one entity (EntidadeId) and one period (DataInicio to DataFinal) into the
 * FiscalStore's properties, reading from DBTaxOne, repositories, a GIAF service and the SAP
 * Business One company database. Each loader fills its own property, and several only query when
 * their register flag (Registro1600, Registro1390, RegistroC176, RegistroC180C185, BlocoK,
 * GerarRegistrosGIAF) is on, falling back to an empty list otherwise. GetCodigoVersao picks the
 * layout version from DataInicio alone. LoadBlocodK compares VersaoLayoutEnum, so its result
 * depends on LoadLayout having run before it. LoadRessarcimentos can also switch Registro1250 on
 * as a side effect.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Controllers;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.PaymentMethods;
using Obberel.Framework.Common;
using Obberel.Framework.Common.Objects;
using Obberel.Framework.Common.Objects.Log;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Loads fuel movement records whose closing date lies in the period, then the pump
        /// records, loading each record's children after its list is filled.
        /// </summary>
        private void LoadMovDiariaDeCombustiveis1300()
        {
            LogMemory("Inicio do Carregamento dos MovDiario de Combustiveis");

            var adapter = DBTaxOne.CreateObject<SpedFiscal1300.MovDiariaDeCombustiveis1300>();
            var query = new TableQuery(adapter);
            query.Where.Add(new QueryParam(adapter.Collumns[SpedFiscal.SpedFiscal1300.MovDiariaDeCombustiveis1300.FieldsName.EntidadeId], eCondition.EqualTo, EntidadeId));
            query.Where.Add(new QueryParam(adapter.Collumns[SpedFiscal.SpedFiscal1300.MovDiariaDeCombustiveis1300.FieldsName.DataFechamentoMov], eCondition.Between, DataInicio, DataFinal));
            // A null result becomes an empty list, so the ForEach below does nothing when no rows
            // match.
            MovDiariaDeCombustiveis1300S =
                adapter.FillCollection<SpedFiscal1300.MovDiariaDeCombustiveis1300>(query, null) ??
                new List<SpedFiscal1300.MovDiariaDeCombustiveis1300>();

            MovDiariaDeCombustiveis1300S.ForEach(c => c.LoadFilhos());

            var adapter1350 = DBTaxOne.CreateObject<SpedFiscal1350.Bomba1350>();
            query = new TableQuery(adapter1350);
            // Pumps are filtered by entity only, so every pump of the entity is loaded whatever
            // the period.
            query.Where.Add(new QueryParam(adapter1350.Collumns[SpedFiscal.SpedFiscal1350.Bomba1350.FieldsName.EntidadeId], eCondition.EqualTo, EntidadeId));

            Bomba1350S =
                adapter1350.FillCollection<SpedFiscal1350.Bomba1350>(query, null) ??
                new List<SpedFiscal1350.Bomba1350>();

            Bomba1350S.ForEach(c => c.LoadFilhos());

            LogMemory("Fim do Carregamento dos MovDiario de Combustiveis");
        }
        /// <summary>
        /// Fetches the GIAF 1960, 1970 and 1980 lists only when GerarRegistrosGIAF is on; the 1970
        /// rows get their lines filled right after they are fetched.
        /// </summary>
        private void LoadRegistrosGIAF()
        {
            if (GerarRegistrosGIAF)
            {
                SpedFiscal1960List =
                    _spedFiscalGIAFService.GetSpedFiscal1960(DataInicio, DataFinal, EntidadeId);
                SpedFiscal1970List =
                    _spedFiscalGIAFService.GetSpedFiscal1970(DataInicio, DataFinal, EntidadeId);
                SpedFiscal1970List.ForEach(c => c.PreencherLinhas());
                SpedFiscal1980List =
                    _spedFiscalGIAFService.GetSpedFiscal1980(DataInicio, DataFinal, EntidadeId);
            }

            // These checks run whether or not the flag is set: a list that is still null becomes
            // empty, while a list already assigned earlier is kept as it is.
            if (SpedFiscal1960List == null)
            {
                SpedFiscal1960List = new List<GaldeZa.DI.SpedFiscal.SpedFiscalGIAF.SpedFiscal1960>();
            }

            if (SpedFiscal1970List == null)
            {
                SpedFiscal1970List = new List<GaldeZa.DI.SpedFiscal.SpedFiscalGIAF.SpedFiscal1970>();
            }

            if (SpedFiscal1980List == null)
            {
                SpedFiscal1980List = new List<GaldeZa.DI.SpedFiscal.SpedFiscalGIAF.SpedFiscal1980>();
            }
        }
        /// <summary>
        /// Loads the 1700 records of the entity whose DataRegistro lies in the period, using an
        /// empty list when the query returns null.
        /// </summary>
        private void LoadDocumentosFiscaisUtilizados1700()
        {
            LogMemory("Inicio do Carregamento dos Documentos 1700");
            var adapter = DBTaxOne.CreateObject<GaldeZa.DI.SpedFiscal.SpedFiscal1700.DocumentosFiscaisUtilizados1700>();
            var query = new TableQuery(adapter);
            query.Where.Add(new QueryParam(adapter.Collumns[SpedFiscal.SpedFiscal1700.DocumentosFiscaisUtilizados1700.FieldsName.EntidadeId], eCondition.EqualTo, EntidadeId));
            query.Where.Add(new QueryParam(adapter.Collumns[SpedFiscal.SpedFiscal1700.DocumentosFiscaisUtilizados1700.FieldsName.DataRegistro], eCondition.Between, DataInicio, DataFinal));
            DocumentosFiscaisUtilizados1700s =
                adapter.FillCollection<SpedFiscal1700.DocumentosFiscaisUtilizados1700>(query, null) ?? new List<SpedFiscal1700.DocumentosFiscaisUtilizados1700>();
            LogMemory("Fim do Carregamento dos Documentos 1700");
        }
        /// <summary>
        /// The indexer is built on the company database, and the query has no Where clause, so all
        /// its rows are loaded rather than only those of the entity or period.
        /// </summary>
        private void LoadCodTabelaAnp()
        {
            LogMemory("Inicio do Carregamento das Tabelas ANP");

            var brazilFuelIndexer = new BrazilFuelIndexer(Entidade.CompanyDb);
            var query = new TableQuery(brazilFuelIndexer);
            CodigoProdutoTabelaAnps =
                brazilFuelIndexer.FillCollection<BrazilFuelIndexer>(query, null).ToList();

            LogMemory("Fim do Carregamento das Tabelas ANP");
        }
        /// <summary>
        /// Credit cards are filtered by entity, while every card modality row is loaded with no
        /// filter.
        /// </summary>
        private void LoadMovimentoCartao()
        {
            LogMemory("Inicio - LoadMovimentoCartao");

            CartaoCredito = DBTaxOne.GetAll<CartoesDeCredito.CartoesCredito>(new KeyValuePair<string, object>(CartoesDeCredito.CartoesCredito.FieldsName.EntidadeId, EntidadeId));
            CartoesCreditoModalidade = DBTaxOne.GetAll<CartoesDeCredito.CartoesCreditoModalidade>();
            // Card movements are only read when Registro1600 is on; otherwise the list is empty so
            // later code can still iterate it.
            if (Registro1600)
            {
                MovimentoCartao =
                    _movimentoCartaoRepository.GetAll(EntidadeId, DataInicio, DataFinal);
            }
            else
            {
                MovimentoCartao = new List<Sped.MovimentoCartao>();
            }

            LogMemory("Fim - LoadMovimentoCartao");
        }
        private void LoadControleDeProducaoDeUsinasRegistro1390()
        {
            LogMemory("Inicio do Carregamento dos Proucao de Usinas");

            // The repository is only built when Registro1390 is on; its constructor receives the
            // entity and period, and only its ControleDeProducaoDeUsinas list is kept.
            ControleDeProducaoDeUsinas =
                Registro1390 ? new ControleDeProducaoDeUsinaRepositorio(EntidadeId, DataInicio, DataFinal)
                    .ControleDeProducaoDeUsinas :
                new List<SpedFiscal1390.ControleDeProducaoDeUsina>();


            LogMemory("Fim do Carregamento dos Controles de Produção de Usinar");
        }
        private void LoadRessarcimentos()
        {
            LogMemory("Inicio do Carregamento dos Resssarcimentos");
            // Reimbursements are only queried when RegistroC176 is on.
            if (RegistroC176)
            {
                Ressarcimentos =
                new Sped.Repositories.RessarcimentoRepository(EntidadeId, DataInicio, DataFinal).Ressarcimentos;
            }
            else
            {
                Ressarcimentos =
                    new List<Sped.Models.Ressarcimento>();
            }

            // Entries and exits come from two separate repository instances built with the same
            // arguments, taking RessarcimentosEntrada from one and Ressarcimentos from the other.
            if (RegistroC180C185)
            {
                RessarcimentosRestituicaoICMSSTEntradas =
                    new Sped.Repositories.RessarcimentoRepository(EntidadeId, DataInicio, DataFinal).RessarcimentosEntrada;
                RessarcimentosRestituicaoICMSSTSaidas =
                    new Sped.Repositories.RessarcimentoRepository(EntidadeId, DataInicio, DataFinal).Ressarcimentos;

                // Registro1250 is switched on whenever at least one exit exists, and off when
                // there are none; it is only assigned on this branch, so with RegistroC180C185 off
                // it keeps whatever value it had.
                Registro1250 = RessarcimentosRestituicaoICMSSTSaidas.Any();
            }
            else
            {
                RessarcimentosRestituicaoICMSSTEntradas =
                    new List<GaldeZa.DI.Sped.Models.RessarcimentoEntradas>();
                RessarcimentosRestituicaoICMSSTSaidas =
                    new List<Sped.Models.Ressarcimento>();
            }
            LogMemory("Fim do Carregamento dos Ressarcimentos");
        }

        /// <summary>
        /// Stores the layout chosen from DataInicio in VersaoLayoutEnum, which LoadBlocodK later
        /// compares.
        /// </summary>
        private void LoadLayout()
        {
            VersaoLayoutEnum = GetCodigoVersao();
        }

        /// <summary>
        /// Starts from Layout20 and runs every check from the latest cutoff to the earliest; each
        /// match overwrites the previous one, so the last and earliest matching cutoff wins. For
        /// example, a start date after the Layout4 cutoff but on or before the Layout5 cutoff
        /// matches the Layout6 check, then the Layout5 check, fails the Layout4 check, and returns
        /// Layout5. DataFinal is never read.
        /// </summary>
        private VersaoLayoutEnum GetCodigoVersao()
        {
            DateTime dataReferencia = DataInicio;
            VersaoLayoutEnum = VersaoLayoutEnum.Layout20;

            // The comparison includes the time of day, so a DataInicio on a cutoff date with a
            // nonzero time counts as after that cutoff.
            if (dataReferencia <= new DateTime(2025, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout19;
            }
            if (dataReferencia <= new DateTime(2024, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout18;
            }
            if (dataReferencia <= new DateTime(2023, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout17;
            }
            if (dataReferencia <= new DateTime(2022, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout16;
            }
            if (dataReferencia <= new DateTime(2021, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout15;
            }
            if (dataReferencia <= new DateTime(2020, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout14;
            }
            if (dataReferencia <= new DateTime(2019, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout13;
            }
            if (dataReferencia <= new DateTime(2018, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout12;
            }
            if (dataReferencia <= new DateTime(2017, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout11;
            }
            if (dataReferencia <= new DateTime(2016, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout10;
            }
            if (dataReferencia <= new DateTime(2015, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout9;
            }
            if (dataReferencia <= new DateTime(2014, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout8;
            }
            if (dataReferencia <= new DateTime(2013, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout7;
            }
            if (dataReferencia <= new DateTime(2012, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout6;
            }
            if (dataReferencia <= new DateTime(2012, 6, 30))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout5;
            }
            if (dataReferencia <= new DateTime(2011, 12, 31))
            {
                VersaoLayoutEnum = VersaoLayoutEnum.Layout4;
            }

            return VersaoLayoutEnum;
        }

        private void LoadBlocodK()
        {
            _log.Info("Inicio do Carregamento do Bloco K");

            // Layouts older than Layout17 force the complete layout indicator, replacing any value
            // set before.
            if (VersaoLayoutEnum < VersaoLayoutEnum.Layout17)
            {
                IndicadorLeiauteRegistroK010Enum = IndicadorLeiauteRegistroK010Enum.leiautecompleto;
            }

            if (BlocoK)
            {
                // A period that is already set is reused; otherwise the first row matching the
                // entity and exactly these start and end dates is taken.
                if (BlocoKPeriodo == null)
                {
                    BlocoKPeriodo =
                        DBTaxOne.GetAll<BlocoKImport.BlocoKPeriodo>(new KeyValuePair<string, object>(BlocoKImport.BlocoKPeriodo.FieldsName.EntidadeId, EntidadeId),
                                                                     new KeyValuePair<string, object>(BlocoKImport.BlocoKPeriodo.FieldsName.DataInicio, DataInicio),
                                                                     new KeyValuePair<string, object>(BlocoKImport.BlocoKPeriodo.FieldsName.DataFim, DataFinal))
                            .FirstOrDefault();
                }

                if (BlocoKPeriodo != null)
                {
                    // Stock is loaded before the early return below, so the stock-balance-only
                    // layout still gets its balances.
                    LoadEstoqueEscrituradoSeNecessario();

                    // With the stock-balance layout the method returns here, so neither the other
                    // registers nor the closing log line are reached.
                    if (IndicadorLeiauteRegistroK010Enum == IndicadorLeiauteRegistroK010Enum
                        .leiauteregistrosaldoestoque)
                    {
                        // não busca outros registros
                        return;
                    }

                    // These parent lists are loaded for any indicator other than stock-balance;
                    // their children are loaded further down only in the complete layout.
                    BlocoKPeriodo.LoadOutrasMovimentacoes();

                    BlocoKPeriodo.LoadItensProduzidos();

                    BlocoKPeriodo.LoadIndTerItensProduzidos();

                    BlocoKPeriodo.LoadCorrecaoDeApontamento();

                    BlocoKPeriodo.LoadBlocoK290ProdConjOrdensDeProducao();

                    BlocoKPeriodo.LoadBlocoK300ProducaoConjuntaPorTerceiros();

                    if (IndicadorLeiauteRegistroK010Enum == IndicadorLeiauteRegistroK010Enum.leiautecompleto)
                    {
                        _log.Info("  Inicio Carregar dados completos bloco K");

                        BlocoKPeriodo.LoadDesmontagemMercadoriaOrigem();
                        BlocoKPeriodo.DesmontagemMercadoriaOrigem.ForEach(c => c.LoadDesmontagemDestino());

                        _log.Info("  Inicio ObterTodosInsumosConsumidosBlocoK");
                        // ToList materializes the filtered rows once, so the count logged and the
                        // grouping below reuse the same list instead of querying again.
                        var insumosConsumidosBlocoK = ObterTodosInsumosConsumidosBlocoK().ToList();
                        _log.Info($"  Fim ObterTodosInsumosConsumidosBlocoK - linhas {insumosConsumidosBlocoK.Count()}");

                        _log.Info("  Inicio atribuir itens consumidos nos itens produzidos K230 K235");
                        // Groups consumed inputs by their produced item id; inputs with ids 5, 5
                        // and 7 give {5: [a, b], 7: [c]}, and a produced item with no entry keeps
                        // its current InsumosConsumidos.
                        var insumosAgrupados = insumosConsumidosBlocoK
                            .GroupBy(insumo => insumo.BlocoKItensProduzidosId)
                            .ToDictionary(grupo => grupo.Key, grupo => grupo.ToList());

                        BlocoKPeriodo.ItensProduzidos.ForEach(item =>
                        {
                            if (insumosAgrupados.ContainsKey(item.Id))
                            {
                                item.InsumosConsumidos = insumosAgrupados[item.Id];
                            }
                        });
                        _log.Info("  Fim atribuir itens consumidos nos itens produzidos K230 K235");

                        _log.Info("  Inicio ObterTodosInsumosTerceiroConsumidosBlocoK");
                        var insumosTerceiroConsumidosBlocoK = ObterTodosInsumosTerceiroConsumidosBlocoK().ToList();
                        _log.Info($"  Fim ObterTodosInsumosTerceiroConsumidosBlocoK - linhas {insumosTerceiroConsumidosBlocoK.Count()}");

                        _log.Info("  Inicio atribuir itens consumidos em terceiros K250 K255");
                        // Third-party inputs are keyed by their BlocoKIndTerItensProduzidos value,
                        // which is matched against each third-party produced item's Id.
                        var insumosTerceiroAgrupados = insumosTerceiroConsumidosBlocoK
                            .GroupBy(insumo => insumo.BlocoKIndTerItensProduzidos)
                            .ToDictionary(grupo => grupo.Key, grupo => grupo.ToList());

                        BlocoKPeriodo.IndTerItensProduzidos.ForEach(item =>
                        {
                            if (insumosTerceiroAgrupados.ContainsKey(item.Id))
                            {
                                item.InsumosConsumidos = insumosTerceiroAgrupados[item.Id];
                            }
                        });
                        _log.Info("  Fim atribuir itens consumidos em terceiros K250 K255");

                        BlocoKPeriodo.LoadReprocessamentoReparoDeProdutoInsumos();
                        BlocoKPeriodo.ReprocessamentoReparoDeProdutoInsumos.ForEach(c => c.LoadReprocessamentoMercadoriaConsumida());

                        // Correction children are loaded only here, although the correction
                        // parents were loaded above for every layout except stock-balance.
                        BlocoKPeriodo.CorrecaoDeApontamento.ForEach(c => c.LoadCorrecaoDeApontamentoK275());

                        BlocoKPeriodo.BlocoK290ProdConjOrdensDeProducao.ForEach(PreencherFilhosK290);

                        BlocoKPeriodo.BlocoK300ProducaoConjuntaPorTerceirosList.ForEach(PreencherFilhosK300);

                        _log.Info("  Fim Carregar dados completos bloco K");
                    }
                }
                else
                {
                    // When no period row exists, an empty period is used so later code reads an
                    // object instead of null; the same happens at the else below when BlocoK is
                    // off.
                    BlocoKPeriodo = new BlocoKImport.BlocoKPeriodo();
                }
            }
            else
            {
                BlocoKPeriodo = new BlocoKImport.BlocoKPeriodo();
            }

            _log.Info("Fim do Carregamento do Bloco K");
        }
        /// <summary>
        /// GetAll returns every consumed-input row and the date filter runs in memory with both
        /// bounds inclusive; the Where is deferred until the caller enumerates it.
        /// </summary>
        private IEnumerable<BlocoKImport.BlocoKInsumosConsumidos> ObterTodosInsumosConsumidosBlocoK()
        {
            return DBTaxOne.GetAll<BlocoKImport.BlocoKInsumosConsumidos>().Where(c => c.DataSaida >= DataInicio && c.DataSaida <= DataFinal);
        }
        /// <summary>
        /// Same as above for third-party consumption, filtered on DataConsumo inclusive of both
        /// period ends.
        /// </summary>
        private IEnumerable<BlocoKImport.BlocoKIndTerInsumosConsumidos> ObterTodosInsumosTerceiroConsumidosBlocoK()
        {
            return DBTaxOne.GetAll<BlocoKImport.BlocoKIndTerInsumosConsumidos>().Where(c => c.DataConsumo >= DataInicio && c.DataConsumo <= DataFinal);
        }
        /// <summary>
        /// Stock balances, the K200 participant handling and stock corrections are all skipped when
        /// BlocoKDecretoMG is on.
        /// </summary>
        private void LoadEstoqueEscrituradoSeNecessario()
        {
            if (!BlocoKDecretoMG)
            {
                BlocoKPeriodo.LoadEstoquesEscriturados();

                TratarParticipanteBlocoK200(Estabelecimento);

                BlocoKPeriodo.LoadCorrecaoDeApontamentoEstoqueEscriturados();
            }
        }
        /// <summary>
        /// Loads the K301 produced items and K302 consumed inputs of one K300 record; used as a
        /// ForEach delegate.
        /// </summary>
        private void PreencherFilhosK300(BlocoKImport.BlocoK300ProducaoConjuntaPorTerceiros blocoK300Producao)
        {
            blocoK300Producao.LoadBlocoK301ItensProduzidos();
            blocoK300Producao.LoadBlocoK302InsumosConsumidos();
        }
        /// <summary>
        /// Loads the K291 produced items and K292 consumed inputs of one K290 record; used as a
        /// ForEach delegate.
        /// </summary>
        private void PreencherFilhosK290(BlocoKImport.BlocoK290ProdConjOrdemDeProducao blocoK290ProdConjOrdemDeProducao)
        {
            blocoK290ProdConjOrdemDeProducao.LoadK291ItensProduzidos();
            blocoK290ProdConjOrdemDeProducao.LoadK292InsumosConsumidos();
        }
        /// <summary>
        /// Creates an empty period when BlocoKPeriodo is null and otherwise leaves it unchanged.
        /// </summary>
        private void TratarParticipanteBlocoK200(Sped.Models.Estabelecimento estabelecimento)
        {
            if (BlocoKPeriodo == null)
            {
                BlocoKPeriodo = new BlocoKImport.BlocoKPeriodo();
            }
        }

        private void LoadTipoTitulos()
        {
            LogMemory("Inicio do Carregamento dos Titulos");
            if (PaymentMethods == null)
            {
                PaymentMethods = new List<PaymentMethod>();
            }
            // Payment methods are read from the entity's company database and replace whatever
            // list was there.
            PaymentMethods = B1Helper.GetAll<PaymentMethod>(Entidade.CompanyDb);

            LogMemory("Fim do Carregamento dos Titulos");
        }
        private void LoadMunicipios()
        {
            LogMemory("Inicio do Carregamento dos Municipios");
            // Municipalities are loaded for the entity only, with no period filter.
            Municipios = _municipioRepository.GetAll(EntidadeId);
            LogMemory("Fim do Carregamento dos Municipios");
        }

        /// <summary>
        /// Returns true only when the establishment's activity indicator is
        /// IndustrialOrTreatedIndustrial; every other value returns false.
        /// </summary>
        public bool IsIndustria()
        {
            return Estabelecimento.IndicadorAtividade == Entidades.AtividadeEnum.IndustrialOrTreatedIndustrial;
        }
    }
}
