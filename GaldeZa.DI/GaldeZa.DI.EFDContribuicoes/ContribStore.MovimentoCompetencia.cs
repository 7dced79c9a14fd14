/*
 * Loads the period's document movement and the fiscal register records for the selected
 * establishments into the store's collections. LoadMovimentoCompetencia drives the process: it
 * refreshes the movement repository for the establishment codes and date range, then calls the
 * per-register loaders in a fixed order. Some loaders first have a service generate and save
 * automatic records, then query them back. Most loaders build a TableQuery filtered by
 * establishment codes, by a date range bounded by DataInicio and DataFinal, and by the current
 * PisCofinsSetting id, then replace their collection with the result. Others append to lists that
 * already exist, so earlier contents are kept.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Contribuicoes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Fiscal.MDFe;
using GaldeZa.DI.NFe.Models;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.BlocoM;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.Control;
using GaldeZa.DI.PisCofins.Settings.Control.Cagrupamentos;
using GaldeZa.DI.PisCofins.Settings.Control.Optantes;
using GaldeZa.DI.PisCofins.Settings.DocSaidaRelacionadaPorLinha;
using GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.ProcessosReferenciado.RecebimentosJudiciais;
using GaldeZa.DI.ProcessosReferenciado.SuspensoesExigibilidade;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extensions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.FonteDeDadosFiscais.RegimeCompetenciaCaixa.Sap.Enums;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Classificacoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enums;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoF;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.GuiasDoPis;
using GaldeZa.Dominio.ServicosDeAplicacao.Setup;
using GaldeZa.Dominio.Sbo.EnumsDominio;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        private void LoadMovimentoCompetencia()
        {
            // Ordering by Codigo means CodigoDosEstabelecimentos, and every loader that receives
            // it, sees the codes in ascending order.
            var estabelecimentos =
                Estabelecimentos.OrderBy(x => x.Codigo).ToList();

            _log.Info("Inicio da Busca de Documentos");
            // The codes are stored on the store rather than in a local, so later loaders and other
            // members share the same array.
            CodigoDosEstabelecimentos = estabelecimentos.Select(x => x.Codigo).ToArray();

            // The repository refresh runs even when there are no establishments, in which case it
            // receives an empty code array.
            _movimentoRepository.AtualizaMovimento(CodigoDosEstabelecimentos, DataInicio, DataFinal, _entidade);
            _log.Info($"Finalizado da Busca de Documentos");
            // With no establishments the method returns here, so none of the register collections
            // below are loaded by this call.
            if (!estabelecimentos.Any()) return;

           

            // Each loader below receives the same code array, so all of them filter by the same
            // set of establishments.
            LoadF100Records(CodigoDosEstabelecimentos);
            LoadF120Records(CodigoDosEstabelecimentos);
            LoadF130Records(CodigoDosEstabelecimentos);
            LoadF150Records(CodigoDosEstabelecimentos);
            LoadF200Records(CodigoDosEstabelecimentos);
            CarregarRegistrosF600(CodigoDosEstabelecimentos);
            LoadControleDeCreditos();

            CarregarRetencoesPisCofins();
            CarregarMovimentos1800();

            LoadF700Records(CodigoDosEstabelecimentos);
            LoadF800Records(CodigoDosEstabelecimentos);

            LoadBlocoIAutomatico();

            LoadI100Records(CodigoDosEstabelecimentos);
            LoadM100Records(CodigoDosEstabelecimentos);
            LoadM200Records(CodigoDosEstabelecimentos);
            CarregarRegistrosM350();
            LoadM500Records(CodigoDosEstabelecimentos);
            LoadM600Records(CodigoDosEstabelecimentos);

            LoadProcessoReferenciado(CodigoDosEstabelecimentos);

            // F550 movements built from accounting entries are produced only under the competence
            // regime.
            if (IsRegimeCompetencia())
                CarregarRegistrosF550PorLcm();

            DefinirRegistrosCriadosManualmentes();

            CarregarMovimentosRegistroM215_M615();
            CarregarMovimentosDevolucaoRegistrosM220_M620();
            _log.Info("FINLIZADO DOCUMENTOS ");
        }
        
        /// <summary>
        /// Unlike the F loaders, this filters on the Periodo column rather than a movement date,
        /// within the same DataInicio to DataFinal bounds.
        /// </summary>
        private void Load1700Records(int[] estabelecimentos)
        {
            var registroEntity = DBGaldeZa.CreateObject<PisCofins1700>();
            var query = new TableQuery(registroEntity);
            query.Where.Add(new QueryParam(
                registroEntity.Collumns[PisCofins1700.Name.EntidadeId],
                eCondition.In,
                estabelecimentos));

            // The two date values act as the lower and upper bounds of the Periodo filter.
            query.Where.Add(
                new QueryParam(registroEntity.Collumns[PisCofins1700.Name.Periodo], this.DataInicio, this.DataFinal));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofins1700.Name.PisCofinsSettingId],
                eCondition.Equal, this.PisCofinsSetting.Id));

            this.PisCofins1700Records = registroEntity.FillCollection<PisCofins1700>(query);
        }

        /// <summary>
        /// Filters only by the setting's single EntidadeId and setting id, with no date range or
        /// establishment list, so every 1800 record under the setting is loaded.
        /// </summary>
        private void  CarregarMovimentos1800()
        {
            var registroEntity = DBGaldeZa.CreateObject<PisCofins1800>();
            var query = new TableQuery(registroEntity);


            query.Where.Add(
                new QueryParam(registroEntity.Collumns[PisCofins1800.FieldsName.EntidadeId],
                    this.PisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofins1800.FieldsName.PisCofinsSettingId],
                this.PisCofinsSetting.Id));

            this.Registros1800 = registroEntity.FillCollection<PisCofins1800>(query);
        }



        private void LaodF100ReferenteM400Em800()
        {
            var anyAf100 = F100Records.Any();
        }

        /// <summary>
        /// When the setting enables it, automatic F130 records are generated and saved first, so
        /// the query that follows returns them together with any records already stored.
        /// </summary>
        private void LoadF130Records(int[] estabelecimento)
        {
            if (PisCofinsSetting.IncluirAutomaticamenteF130)
            {
                AdicionarRegistrosF130Automaticos(estabelecimento);
            }
            
            
            var registroEntity = DBGaldeZa.CreateObject<PisCofinsF130>();
            var query = new TableQuery(registroEntity);
            query.Where.Add(new QueryParam(
                registroEntity.Collumns[PisCofinsF130.FieldsName.EntidadeId],
                eCondition.In,
                estabelecimento));

            query.Where.Add(
                new QueryParam(registroEntity.Collumns[PisCofinsF130.FieldsName.DataMovimento], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsF130.FieldsName.PisCofinsSettingId],
                eCondition.Equal, this.PisCofinsSetting.Id));

            F130Records = registroEntity.FillCollection<PisCofinsF130>(query);
        }

        /// <summary>
        /// For each establishment code and each of its F130 configurations, fetches the matching
        /// movements and saves them as F130 records under the current setting id. Movements are
        /// bounded by the setting's own DataInicial and DataFinal, not by the store's DataInicio
        /// and DataFinal.
        /// </summary>
        private void AdicionarRegistrosF130Automaticos(int[] estabelecimentos)
        {
            foreach (var idEstabelecimento in estabelecimentos)
            { 
                var configuracoes = _f130Servico.ObterConfiguracoesPorEntidade(idEstabelecimento);

                if (configuracoes.Any())
                {
                    foreach (var configuracao in configuracoes)
                    {
                        // If the code is not among Estabelecimentos, a new Estabelecimento
                        // supplies its default BusinessPlaceId and DimensaoFiscalId to the
                        // movement query.
                        var estabelecimento = Estabelecimentos.FirstOrDefault(c => c.Codigo == idEstabelecimento) ?? new Estabelecimento();
                        var linhasComCabecalho = _f130Servico.ObterMovimentosPorConfiguracao(configuracao, DBGaldeZa.Instance.DataBaseName, PisCofinsSetting.DataInicial, PisCofinsSetting.DataFinal, estabelecimento.BusinessPlaceId, estabelecimento.DimensaoFiscalId);

                        _f130Servico.SalvarRegistrosF130APartirDosMovimentos(linhasComCabecalho, configuracao, PisCofinsSetting.Id);
                    }
                }
            }
        }

        private void LoadF150Records(int[] estabelecimentos)
        {
            var registroEntity = DBGaldeZa.CreateObject<PisCofinsF150>();
            var query = new TableQuery(registroEntity);
            query.Where.Add(new QueryParam(
                registroEntity.Collumns[PisCofinsF150.FieldsName.EntidadeId],
                eCondition.In,
                estabelecimentos));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsF150.FieldsName.DataMov],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsF150.FieldsName.PisCofinsSettingId],
                eCondition.Equal, this.PisCofinsSetting.Id));
            F150Records = registroEntity.FillCollection<PisCofinsF150>(query);
        }
        
        /// <summary>
        /// Loads M600 records for the period, then fills each record's M610 children through a
        /// separate load per record.
        /// </summary>
        private void LoadM600Records(int[] estabelecimentos)
        {
            var registroEntity = DBGaldeZa.CreateObject<PisCofinsM600>();
            var query = new TableQuery(registroEntity);
            query.Where.Add(
                new QueryParam(registroEntity.Collumns[PisCofinsM600.FieldsName.EntidadeId], eCondition.In,
                    estabelecimentos));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsM600.FieldsName.DocDate], DataInicio, DataFinal));
            query.Where.Add(  new QueryParam(registroEntity.Collumns[PisCofinsM600.FieldsName.PisCofinsSettingId],eCondition.Equal,this.PisCofinsSetting.Id));
            M600Records = registroEntity.FillCollection<PisCofinsM600>(query);
            M600Records.ForEach(c1 => { c1.LoadListM610(); });
        }

        /// <summary>
        /// Same pattern as M600: the M200 headers are queried first, then each record loads its own
        /// M210 list.
        /// </summary>
        private void LoadM200Records(int[] estabelecimentos)
        {
            var registroEntity = DBGaldeZa.CreateObject<PisCofinsM200>();
            var query = new TableQuery(registroEntity);
            query.Where.Add(
                new QueryParam(registroEntity.Collumns[PisCofinsM200.FieldsName.EntidadeId], eCondition.In,
                    estabelecimentos));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsM200.FieldsName.DocDate], DataInicio, DataFinal));
            query.Where.Add(  new QueryParam(registroEntity.Collumns[PisCofinsM200.FieldsName.PisCofinsSettingId],eCondition.Equal,this.PisCofinsSetting.Id));
            M200Records = registroEntity.FillCollection<PisCofinsM200>(query);
            M200Records.ForEach(i1 => { i1.LoadListM210(); });
        }

        /// <summary>
        /// Appends rather than replaces, so records from any earlier call stay in the list. The
        /// list is created only when it is still null.
        /// </summary>
        private void CarregarRegistrosM350()
        {
            if (M350Records == null)
            {
                M350Records = new List<PisCofinsM350>();
            }
            
            M350Records.AddRange(_blocoMService.ObterRegistrosM350Por(PisCofinsSetting.EntidadeId, DataInicio, DataFinal, PisCofinsSetting.Id));
        }

        /// <summary>
        /// Appends one establishment's cash-basis revenue lines, selected by document date within
        /// the period, to a shared list that is created on first use.
        /// </summary>
        private void LoadMovimentoReceitaCaixa(Estabelecimento estabelecimento)
        {
            if (MovimentoReceitaCaixa == null)
            {
                MovimentoReceitaCaixa = new List<MovimentoReceitaCaixa>();
            }
            
            var movimentoReceitaCaixaRepositorio = new MovimentoReceitaCaixaRepositorio();
            var movimentoReceitaCaixa = movimentoReceitaCaixaRepositorio.GetAll(estabelecimento.Codigo,
                TipoDataReceitaCaixaEnum.DataDocumento, DataInicio, DataFinal);
            // When this establishment has no lines, the method returns before the clean-up step
            // below.
            if (!movimentoReceitaCaixa.Any()) return;
            MovimentoReceitaCaixa.AddRange(movimentoReceitaCaixa);
            // The removal runs over the whole accumulated list, not only the lines just added.
            // Example: a line with SumAppliedLine 0 and a non-LCM InvType is removed, while an LCM
            // line with SumAppliedLine 0 is kept.
            MovimentoReceitaCaixa.RemoveAll(c => c.SumAppliedLine <= 0 && c.InvType != Consts.TipoLCM);
        }

        /// <summary>
        /// Appends the establishment's accounting consolidation for the period.
        /// ConsolidacaoContabil must already be a list, since AddRange on null throws.
        /// </summary>
        private void CarregarConsolidacaoContabil(Estabelecimento estabelecimento)
        {
            var consolidacaoContabils =
                _configuracaoLcmRegimeCompetenciaCaixaServico.ObterConsolidacaoContabil(estabelecimento.Codigo,
                    DataInicio, DataFinal);
            ConsolidacaoContabil.AddRange(consolidacaoContabils);
        }

        /// <summary>
        /// Loads I100 records with their nested I200 and I300 children. The I300 step iterates
        /// I200List, so it must come after LoadI200List has run on each record.
        /// </summary>
        private void  LoadI100Records(int[] estabelecimentos)
        {
            var registroEntity = DBGaldeZa.CreateObject<PisCofinsI100>();
            var query = new TableQuery(registroEntity);
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsI100.FieldsName.EntidadeId],
                eCondition.In,
                estabelecimentos));
            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsI100.FieldsName.DataMovimento],
                DataInicio, DataFinal));

            query.Where.Add(new QueryParam(registroEntity.Collumns[PisCofinsI100.FieldsName.PisCofinsSettingId],
                eCondition.Equal, PisCofinsSetting.Id));
            I100Records = registroEntity.FillCollection<PisCofinsI100>(query);
            I100Records.ForEach(i1 => i1.LoadI200List());
            I100Records.ForEach(i1 => i1.I200List.ForEach(i2 => i2.LoadI300List()));
        }

        private void LoadBlocoIAutomatico()
        {
            PisCofinsServico.SalvarRegistrosBlocoIAutomatico(PisCofinsSetting, Estabelecimentos);
        }

        /// <summary>
        /// Selects only processes whose DataInicial is on or after DataInicio and whose DataFinal
        /// is on or before DataFinal, so a process that starts before or ends after the period is
        /// left out.
        /// </summary>
        private void LoadProcessoReferenciado(int[] estabelecimentos)
        {
            var processoReferenciadoRepository = DBGaldeZa.CreateObject<ProcessoReferenciado>();

            var query = new TableQuery(processoReferenciadoRepository);
            query.Where.Add(new QueryParam(processoReferenciadoRepository.Collumns[ProcessoReferenciado.FieldsName.EntidadeId], eCondition.In, estabelecimentos));
            query.Where.Add(new QueryParam(processoReferenciadoRepository.Collumns[ProcessoReferenciado.FieldsName.DataInicial], eCondition.GreatherOrEqual, DataInicio));
            query.Where.Add(new QueryParam(processoReferenciadoRepository.Collumns[ProcessoReferenciado.FieldsName.DataFinal], eCondition.LessOrEqual, DataFinal));

            ProcessoReferenciados.AddRange(
                processoReferenciadoRepository.FillCollection<ProcessoReferenciado>(query));

            // Runs over the whole accumulated list, so processes already present before this call
            // also load their 1011 records again.
            ProcessoReferenciados.ForEach(i1 => { i1.CarregarRegistros1011(PisCofinsSetting.Id); });
        }

        private void CarregarRegistrosF550PorLcm()
        {
            DefinirRegistrosF550PorLcm();
        }


        
        /// <summary>
        /// Builds F550 movements from accounting entry lines. Entry-origin configurations are
        /// grouped by entity, entities that cannot be found are skipped, and the entity's lines for
        /// the period are fetched once. Those lines are then matched to each configuration group by
        /// accounting account, and the resulting movements are appended to MovimentosF550PorLCM.
        /// </summary>
        private void DefinirRegistrosF550PorLcm()
        {
            var estabelecimentoCods = Estabelecimentos.Select(e => e.Codigo).ToArray();

            var entidades = _todasAsEntidades.ObterTodosPorId(estabelecimentoCods);

            foreach (var configuracoesDaEntidade in _configuracaoLcmRegimeCompetenciaCaixaServico.ObterConfiguracaoPor(estabelecimentoCods, (int)eOrigemConfiguracaoLcmRegimeCaixaRegimeCompetencia.Entrada).GroupBy(x => x.EntidadeId))
            {
                var entidade = entidades.FirstOrDefault(x => x.ID == configuracoesDaEntidade.Key);

                if (entidade == null)
                    continue;

                // Whether the entity has user CST fields is passed to the line query, which uses
                // it when reading the CST values on each line.
                var existeCstDeUsuario = ExisteCamposDeUsuarioCst(entidade);

                var lcmDoPeriodo = _todosOsLcmsF550.ObterLinhasLcms(entidade, DataInicio, DataFinal, existeCstDeUsuario);


                // Configuration rows that share entity, account, both CSTs, both rates and nature
                // code form one group. Example: two rows equal in all seven fields but with other
                // differing values yield one group and one CriarMovimentos call.
                foreach (var configuracaoAgrupada in configuracoesDaEntidade.GroupBy(x => new { x.EntidadeId, x.ContaContabil, x.CSTCOFINS, x.CSTPIS, x.AliqCOFINS, x.AliqPIS, x.CodigoNatureza }))
                {
                    // Lines are matched to the configuration by account only. The CST split that
                    // follows comes from the CSTs on the lines themselves, grouped together with
                    // the account and the business place.
                    var lcms =
                        lcmDoPeriodo
                            .Where(c => c.Account == configuracaoAgrupada.Key.ContaContabil)
                            .GroupBy(c => new { Account = c.Account, BplId = c.BPLId, CstCofins = c.CstCofins, CstPis = c.CstPis})
                            .ToList();

                    List<MovimentoContrib> movimentoLcm = CriarMovimentos(configuracaoAgrupada, lcms, configuracoesDaEntidade.Key);
                    MovimentosF550PorLCM.AddRange(movimentoLcm);
                }
            }
        }
    }
}
