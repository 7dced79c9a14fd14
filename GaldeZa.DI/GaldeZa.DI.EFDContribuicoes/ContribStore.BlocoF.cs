/*
 * Loads the period's EFD-Contribuições block F records (F100, F120, F200, F525, F600, F700, F800),
 * plus M100 records and the PIS/COFINS credit and retention balances, into this store's lists.
 * Most loaders run one table query filtered by an establishment id list, a date column between
 * DataInicio and DataFinal, and the current PisCofinsSetting id. Some then append records built by
 * the injected services when a setting flag asks for it. Each list is first assigned by its query
 * and only then extended, so the query step must run before any appending step for the same list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Utils.Extensions;
using Obberel.DI;
using GaldeZa.DI.EFDContribuicoes.Services;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Lalurs.Services;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Services;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.Exceptions;
using GaldeZa.DI.Sbo.Arquivos;
using GaldeZa.DI.SBO.Helpers;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Helpers;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Services;
using GaldeZa.DI.Sped.Settings;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.BancosDados;
using TAXONE.Dominio.Sbo.Banks;
using GaldeZa.Dominio.Sbo.CodigosFiscais;
using GaldeZa.Dominio.Sbo.ConfiguracoesDoSap;
using GaldeZa.Dominio.Sbo.Contas;
using GaldeZa.Dominio.Sbo.Depreciacao;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.FiliaisDaUniao;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Dominio.Sbo.TabelasGerais;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        /// <summary>
        /// Asks the SAP user-field catalogue whether the TX_CSTPIS and TX_CSTCOFINS user fields
        /// exist on the JDT1 table for the given entity.
        /// </summary>
        private bool ExisteCamposDeUsuarioCst(GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade entidade)
        {
            var campos = new[] {
                "TX_CSTPIS",
                "TX_CSTCOFINS" };
            return _todosOsCamposDeUsuariosDoSap.ExisteCampos(entidade, "JDT1", campos);
        }

        private void RemoveMovimentIfExistsF100(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF100DocumentsImported>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF100DocumentsImported.FieldsName.EntityId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF100DocumentsImported.FieldsName.DocDate],
                DataInicio, DataFinal));
            var query2 = table.FillCollection(query);
            query2.Any();
        }

        private void LoadF120Records(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF120>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF120.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF120.FieldsName.DataMovimento],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF120.FieldsName.PisCofinsSettingId], PisCofinsSetting.Id));
            F120Records = table.FillCollection(query);

            if (PisCofinsSetting.IncluirAutomaticamenteF120 == true)
            {
                AdicionarRegistrosF120Automaticos();
            }

        }

        private void AdicionarRegistrosF120Automaticos()
        {
            AdicionarF120PorDocumentoDepreciacaoSAP();
            AdicionarF120PorLCM();
        }

        /// <summary>
        /// For each establishment, imports depreciation movements of its asset classes into F120
        /// and then reads the saved F120 records for that entity back into F120Records. The date
        /// range comes from PisCofinsSetting.DataInicial and DataFinal, not from the store's
        /// DataInicio and DataFinal.
        /// </summary>
        private void AdicionarF120PorDocumentoDepreciacaoSAP()
        {
            foreach (var estabelecimento in Estabelecimentos)
            {
                var classesAtivas = _pisCofinsF120Service.ObterTodasClassesAtivosPorEntidade(estabelecimento.Codigo);
                var entidade = DBTaxOne.GetByKey<Entidade>(estabelecimento.Codigo);
                var movimentoDepreciacao = _pisCofinsF120Service.ObterMovimentosDepreciacao(entidade, classesAtivas, PisCofinsSetting.DataInicial, PisCofinsSetting.DataFinal);
                // The service's setting is assigned before the import and the read-back calls that
                // follow.
                _pisCofinsF120Service.PisCofinsSetting = PisCofinsSetting;
                _pisCofinsF120Service.ImportF120ByMovimentoList(movimentoDepreciacao, true);

                var registroF120 = _pisCofinsF120Service.ObterRegistrosF120(PisCofinsSetting, true, entidade.ID);
                F120Records.AddRange(registroF120);
            }
        }

        /// <summary>
        /// Builds F120 records from SAP journal lines, one search per establishment and asset
        /// class. The company database and entity id come from the single EntidadeId entity, while
        /// the business place changes per establishment. For example, 2 establishments with 3 asset
        /// classes each give 6 searches.
        /// </summary>
        private void AdicionarF120PorLCM()
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);
            var registros = new List<PisCofinsF120>();

            foreach (var bPLace in Estabelecimentos)
            {
                var classesAtivas = _pisCofinsF120Service.ObterTodasClassesAtivosPorEntidade(bPLace.Codigo);
                foreach (var classeAtivo in classesAtivas)
                {
                    // Each search is narrowed to the asset class's transaction type and ledger
                    // account within the store's period.
                    var data = new ParametrosBuscaLCM(entidade.CompanyDb, DataInicio, DataFinal, bPLace.BusinessPlaceId,
                        classeAtivo.TipoTransacao, entidade.ID, classeAtivo.AcctCode);

                    var linhasDoLcm = _todosLCMs.ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(data);
                    var registrosF120PorLcm = _pisCofinsF120Service.ObterRegistrosF120PorLcm(linhasDoLcm, PisCofinsSetting, classeAtivo, bPLace);
                    registros.AddRange(registrosF120PorLcm);
                }

            }

            // Calls Add on every collected record before appending them. This runs after both
            // loops finish, so nothing is added if any search throws.
            registros.ForEach(x => x.Add());
            F120Records.AddRange(registros);
        }

        /// <summary>
        /// Prepares MovimentoCumulativoEhNaoCumulativoF100 and loads F100Records, except for the
        /// cumulative, consolidated-competence regime, which returns early and leaves F100Records
        /// unassigned by this call.
        /// </summary>
        private void LoadF100Records(int[] estabelecimentos)
        {
            // A non-empty list from an earlier call is kept, so the AddRange further down appends
            // to it rather than starting over.
            if (MovimentoCumulativoEhNaoCumulativoF100.IsEmpty())
            {
                MovimentoCumulativoEhNaoCumulativoF100 = new List<Movimento>();
            }


            if (IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                && IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            { //Quando Cumulativo + Regime Cumulativo Competênica Consolidada não deve ter registros F100.
                return;
            }

            _log.Info("Inicio da Busca de F100");

            var table = DBTaxOne.CreateObject<PisCofinsF100>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF100.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF100.FieldsName.DocDate],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF100.FieldsName.PisCofinsSettingId],
                Obberel.DI.eCondition.EqualTo, PisCofinsSetting.Id));

            // Assigns the list before the helper calls and the automatic additions below, which
            // append to it.
            F100Records = table.FillCollection(query);

            RemoveMovimentIfExistsF100(estabelecimentos);

            LaodF100ReferenteM400Em800();

            // With automatic inclusion on, appends records built from journal entries first and
            // then records built from documents, both for all of the store's establishments.
            if (PisCofinsSetting.IncluirAutomaticamenteF100 == true)
            {
                var retorno = PisCofinsServico.ObterESalvarRegistrosF100PorLCM(PisCofinsSetting, Estabelecimentos);
                F100Records.AddRange(retorno);

                var retornoDocumentos = _pisCofinsF100Servico
                    .ObterRegistroF100PorDocumentos(PisCofinsSetting, Estabelecimentos);
                F100Records.AddRange(retornoDocumentos);
            }


            // Only in the mixed regime, collects the other movements of EntidadeId for both the
            // Entrada and the Saida indicator within the period into the cumulative/non-cumulative
            // movement list.
            if (IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo)
            {
                var indicadoresDeOperacao = new List<IndicadorOperacaoEnum>();
                indicadoresDeOperacao.Add(IndicadorOperacaoEnum.Entrada);
                indicadoresDeOperacao.Add(IndicadorOperacaoEnum.Saida);
                var pisCofinsF100Service = new PisCofinsF100Service();

                foreach (var indicadoresDeOperacaoAtual in indicadoresDeOperacao)
                {
                    var outrasOperacoes = pisCofinsF100Service
                        .GetMovimento(EntidadeId, indicadoresDeOperacaoAtual, DataInicio, DataFinal);
                    if (!outrasOperacoes.IsEmpty())
                    {
                        MovimentoCumulativoEhNaoCumulativoF100.AddRange(outrasOperacoes);
                    }
                }
            }

            _log.Info("Fim da Busca de F100");

        }

        /// <summary>
        /// Order matters: the manual loader assigns F600Records, so it must run before the
        /// automatic and branch steps that build on it.
        /// </summary>
        private void CarregarRegistrosF600(int[] estabelecimentos)
        {
            CarregarRegistrosF600FeitosManualmente(estabelecimentos);
            CarregarRegistrosF600Automaticos(estabelecimentos);
            CarregarRegistrosF600EscrituracaoMatrizContribuicoes();
        }

        /// <summary>
        /// Handles branches that report under a consolidating matrix. Their manual F600 records are
        /// added unchanged, while their automatic records have EntidadeId rewritten to the matrix
        /// before being added.
        /// </summary>
        private void CarregarRegistrosF600EscrituracaoMatrizContribuicoes()
        {
            var filiaisIds = GetFiliaisIds();
            var ids = filiaisIds.Select(x => x.Key).ToArray();
            // No branch points at any current establishment, so there is nothing to load.
            if (ids.Length == 0)
            {
                return;
            }

            Action<List<PisCofinsF600>> adicionaComoLocalDeApuracao = lista =>
             {
                 lista
                 .Where(x => ids.Contains(x.EntidadeId))
                 .ForEach(f600 =>
                 {
                     // TryGetValue leaves matrizId at 0 when the key is absent, and the record
                     // then keeps its own entity id. For example, with map {12: 5}, a record with
                     // EntidadeId 12 becomes 5.
                     filiaisIds.TryGetValue(f600.EntidadeId, out var matrizId);
                     f600.EntidadeId = matrizId != 0 ? matrizId : f600.EntidadeId;
                 });
             };

            CarregarRegistrosF600ManuaisFiliais(ids);
            CarregarRegistrosF600Automaticos(ids, adicionaComoLocalDeApuracao);
        }

        /// <summary>
        /// Maps each branch code to its MatrizConsolidadora, reaching two levels below the current
        /// establishments. For example, with establishments {1} and entities (2 → 1) and (3 → 2),
        /// the first pass yields {2: 1} and adds 2 to the list. The second pass yields {2: 1, 3:
        /// 2}, so entity 3 maps to 2, not 1. ToDictionary throws if two matching entities share a
        /// Codigo.
        /// </summary>
        private Dictionary<int, int> GetFiliaisIds()
        {
            // ToList makes a separate list, so adding branch codes below leaves
            // CodigoDosEstabelecimentos untouched.
            var codiEstabelecimentos = CodigoDosEstabelecimentos.ToList();

            var entidades = _estabelecimentoRepositorio.GetAllEscrituracaoMatrizContribuicoes();

            var matriz = entidades
                .Where(entidade => CodigoDosEstabelecimentos.Contains(entidade.MatrizConsolidadora))
                .ToDictionary(key => key.Codigo, value => value.MatrizConsolidadora);

            matriz
                .ForEach(x =>
                {
                    codiEstabelecimentos.Add(x.Key);
                });

            return entidades
               .Where(entidade => codiEstabelecimentos.Contains(entidade.MatrizConsolidadora))
               .ToDictionary(key => key.Codigo, value => value.MatrizConsolidadora);

        }

        /// <summary>
        /// Appends rather than assigns, so records already loaded for the store's own
        /// establishments stay in F600Records.
        /// </summary>
        private void CarregarRegistrosF600ManuaisFiliais(int[] filiaisIds)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF600>();
            var query = ObterQueryF600Munualmente(table, filiaisIds);
            var registrosDaFilial = table.FillCollection(query);
            F600Records.AddRange(registrosDaFilial);
        }

        private void CarregarRegistrosF600FeitosManualmente(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF600>();
            var query = ObterQueryF600Munualmente(table, estabelecimentos);
            F600Records = table.FillCollection(query);
        }

        /// <summary>
        /// Builds the shared F600 filter: entity id in the list, DataRetencao within the period,
        /// and the current setting id.
        /// </summary>
        private TableQuery ObterQueryF600Munualmente(PisCofinsF600 f600, int[] estabelecimentos)
        {
            var query = new TableQuery(f600);
            query.Where.Add(new QueryParam(f600.Collumns[PisCofinsF600.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));

            query.Where.Add(new QueryParam(f600.Collumns[PisCofinsF600.FieldsName.DataRetencao],
                DataInicio, DataFinal));

            query.Where.Add(new QueryParam(f600.Collumns[PisCofinsF600.FieldsName.PisCofinsSettingId],
                PisCofinsSetting.Id));

            return query;

        }

        /// <summary>
        /// Does nothing unless the setting enables RegistroF600. It gathers retention movements for
        /// every given entity, turns them into F600 records, and hands them back through the
        /// service.
        /// </summary>
        private void CarregarRegistrosF600Automaticos(int[] estabelecimentos
            , Action<List<PisCofinsF600>> considerarFiliaisComoMatriz = null)
        {
            if (!PisCofinsSetting.RegistroF600)
            {
                return;
            }

            var registrosRetencao = new List<MovimentoPisCofinsRet>();
            foreach (var estabelecimentoId in estabelecimentos)
            {
                registrosRetencao.AddRange(ObterMovimentosF600PorEntidade(estabelecimentoId));
            }

            _pisCofinsF600Servico.PisCofinsSetting = PisCofinsSetting;
            var todosOsRegistrosF600 = _pisCofinsF600Servico.ObterPisCofinsF600DosMovimentos(registrosRetencao, this);

            // The optional callback edits the records in place before AdicionarRegistrosF600, so
            // the remapped entity ids are the ones handed over. The callback is null when loading
            // the store's own establishments.
            considerarFiliaisComoMatriz?.Invoke(todosOsRegistrosF600);

            _pisCofinsF600Servico.AdicionarRegistrosF600(todosOsRegistrosF600, this);
        }



        private List<MovimentoPisCofinsRet> ObterMovimentosF600PorEntidade(int entidadeId)
        {
            // Passed to the service as its minimum-value argument for the movement search.
            decimal valorMinimo = 0.1m;
            return _pisCofinsF600Servico.GetMovimento(entidadeId, DataInicio, DataFinal, valorMinimo);
        }

        /// <summary>
        /// Assigns F700Records from the table using the DataMovimento column for the period.
        /// </summary>
        private void LoadF700Records(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF700>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF700.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF700.FieldsName.DataMovimento],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF700.FieldsName.PisCofinsSettingId],
                PisCofinsSetting.Id));
            F700Records = table.FillCollection(query);
        }

        /// <summary>
        /// Assigns F800Records using the DataPeriodoApuracao column for the period, with an
        /// explicit EqualTo on the setting id.
        /// </summary>
        private void LoadF800Records(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF800>();

            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF800.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF800.FieldsName.DataPeriodoApuracao],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF800.FieldsName.PisCofinsSettingId],
                Obberel.DI.eCondition.EqualTo, PisCofinsSetting.Id));

            F800Records = table.FillCollection(query);
        }

        /// <summary>
        /// For PIS (1100) and then COFINS (1500), restores credits marked as used under this
        /// setting before reading the prior credits still available. The PER/DCOMP credits are
        /// appended to that same list.
        /// </summary>
        private void LoadControleDeCreditos()
        {
            _controleCreditosPisServico.RestaurarCreditosUsados(PisCofinsSetting);
            _controleCreditosCofinsService.RestaurarCreditosUsados(PisCofinsSetting);

            ControleCreditosPis1100 = _controleCreditosPisServico.ObterCreditosAnterioresDisponiveisNoPeriodo(PisCofinsSetting);
            ControleCreditosPis1100.AddRange(_controleCreditosPisServico.ObterCreditosAnterioresDoPerdComp(PisCofinsSetting));

            ControleCreditosCofins1500 = _controleCreditosCofinsService.ObterCreditosAnterioresDisponiveisNoPeriodo(PisCofinsSetting);
            ControleCreditosCofins1500.AddRange(_controleCreditosCofinsService.ObterCreditosAnterioresDoPerdComp(PisCofinsSetting));
        }

        /// <summary>
        /// Restores retentions before reading the prior retentions available in the period, first
        /// for PIS into the 1300 list and then for COFINS into the 1700 list. The store itself is
        /// passed to the restore calls.
        /// </summary>
        private void CarregarRetencoesPisCofins()
        {
            _controleRetencaoPisServico.RestaurarRetencoes(this);
            PisCofins1300Records = _controleRetencaoPisServico.ObterRetencoesAnterioresDisponiveisNoPeriodo(PisCofinsSetting);

            _controleRetencaoCofinsServico.RestaurarRetencoes(this);
            PisCofins1700Records = _controleRetencaoCofinsServico.ObterRetencoesAnterioresDisponiveisNoPeriodo(PisCofinsSetting);

        }

        /// <summary>
        /// Assigns F200Records using DataOperacaoVenda as the period column.
        /// </summary>
        private void LoadF200Records(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF200>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF200.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF200.FieldsName.DataOperacaoVenda],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF200.FieldsName.PisCofinsSettingId],
                Obberel.DI.eCondition.EqualTo, PisCofinsSetting.Id));
            F200Records = table.FillCollection(query);
        }

        /// <summary>
        /// Assigns F525Records using DocDate as the period column.
        /// </summary>
        private void LoadF525Records(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsF525>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF525.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF525.FieldsName.DocDate],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsF525.FieldsName.PisCofinsSettingId],
                Obberel.DI.eCondition.EqualTo, PisCofinsSetting.Id));
            F525Records = table.FillCollection(query);
        }

        /// <summary>
        /// Assigns M100Records using DocDate for the period, then has every loaded record load its
        /// own lines through CarregarLinhas.
        /// </summary>
        private void LoadM100Records(int[] estabelecimentos)
        {
            var table = DBTaxOne.CreateObject<PisCofinsM100>();
            var query = new TableQuery(table);
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsM100.FieldsName.EntidadeId],
                Obberel.DI.eCondition.IN, estabelecimentos));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsM100.FieldsName.DocDate],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(table.Collumns[PisCofinsM100.FieldsName.PisCofinsSettingId],
                Obberel.DI.eCondition.EqualTo, PisCofinsSetting.Id));
            M100Records = table.FillCollection(query);
            M100Records.ForEach(c => c.CarregarLinhas());
        }
    }
}
