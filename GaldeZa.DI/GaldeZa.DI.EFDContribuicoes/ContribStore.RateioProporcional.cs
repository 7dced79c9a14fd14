/*
 * Loads the data the contributions store needs for the period: M500 records, establishments, ECF
 * reductions, optional 0120 records, Cosit13 data and, when credit appropriation is proportional,
 * gross revenue in four categories. Revenue fields are added to as the configurations are walked.
 * CFOP configurations add sums taken from Movimentos, and ledger-account configurations add
 * positive ledger balances. After that, F100 revenue, the total and the detalhamento follow.
 * LoadEstabelecimentos sets Estabelecimentos and _entidade, which the other loaders and the ledger
 * queries read.
 */
using Obberel.DI;
using Obberel.DI.Numeration;
using Obberel.Framework.TaxOne;
using System;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.EFDContribuicoes.Detalhamento;
using GaldeZa.DI.EFDContribuicoes.RateioProporcional;
using GaldeZa.DI.PisCofins.RateioProporcional;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.RateioProporcional;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.EFDContribuicoes.Detalhamento;
using GaldeZa.Dominio.EFDContribuicoes.RateioProporcional;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using TaxOne.Ecf.UI;
using TaxOne.Infra.EFDContribuicoes.Repositorios.Detalhamento;
using TaxOne.Infra.EFDContribuicoes.Repositorios.Rateio;
using TaxOne.Tipos.Log;
using MovimentoListExtentions = GaldeZa.DI.EFDContribuicoes.MovimentoListExtentions;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        /// <summary>
        /// Restricts M500 rows to the given establishments, the period DataInicio..DataFinal and
        /// the current PisCofinsSetting.
        /// </summary>
        void LoadM500Records(int[] estabelecimentos)
        {
            var pisCofinsM500 = DBTaxOne.CreateObject<PisCofinsM500>();

            var query = new TableQuery(pisCofinsM500, false);

            query.Where.Add(new QueryParam(pisCofinsM500.Collumns[PisCofinsM500.FieldsName.EntidadeId], eCondition.In,
                estabelecimentos));
            query.Where.Add(new QueryParam(pisCofinsM500.Collumns[PisCofinsM500.FieldsName.DocDate], DataInicio,
                DataFinal));

            query.Where.Add(new QueryParam(pisCofinsM500.Collumns[PisCofinsM100.FieldsName.PisCofinsSettingId],
                eCondition.Equal, PisCofinsSetting.Id));

            M500Records = pisCofinsM500.FillCollection<PisCofinsM500>(query);

            // Each record then loads its own lines, one call per record.
            M500Records.ForEach(c => { c.CarregarLinhas(); });
            
        }

        void AtualizarMovimentos()
        {
            // Only establishments not kept in the head office's bookkeeping are refreshed. They
            // are ordered by Codigo, and the codes are stored in CodigoDosEstabelecimentos before
            // being passed to the repository.
            var estabelecimentos = Estabelecimentos.Where(c => !c.EscrituracaoMatrizContribuicoes).OrderBy(x => x.Codigo).ToList();
            
            CodigoDosEstabelecimentos = estabelecimentos.Select(x=> x.Codigo).ToArray(); 

            _movimentoRepository.AtualizaMovimento(CodigoDosEstabelecimentos, DataInicio, DataFinal, _entidade);
        }

        void LoadEstabelecimentos()
        {
            // _entidade is read later for CompanyDb in the ledger revenue queries.
            _entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, "Entidade");
            
            var estabelecimentoPrincipal = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            // With no main establishment the whole load stops with an exception.
            if (estabelecimentoPrincipal == null)
            {
                throw new Exception("Não foi encontrado nenhum establecimento");
            }

            // Branches bookkept by the head office are dropped, but the main establishment is
            // added afterwards without that check.
            var estabelecimentos = _estabelecimentoRepositorio.GetByMatriz(EntidadeId)
                .Where(c => !c.EscrituracaoMatrizContribuicoes).ToList();
            
            estabelecimentos.Add(estabelecimentoPrincipal);

            // Ordering and then grouping by Codigo keeps one establishment per code, so a main
            // establishment also returned by GetByMatriz appears once. For example, codes 5, 2, 5
            // give 2, 5.
            Estabelecimentos = estabelecimentos.OrderBy(x=> x.Codigo).GroupBy(x => x.Codigo).Select(x => x.First()).ToList();

            // For a participation-account company, every establishment takes the CNPJ of the
            // ostensive entity.
            if (IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
            {
                SetSociedadeOstensivaCnpj();
            }
        }

        private void SetSociedadeOstensivaCnpj()
        {
            var entidade = DBTaxOne.CreateObject<SociedadeEmContaDeParticipacao>();
            entidade.Entidade = EntidadeId;
            entidade.GetByKey();
            var entidadeOstensiva = DBTaxOne.CreateObject<Entidade>();
            entidadeOstensiva.ID = entidade.EntidadeOstensiva;
            // The CNPJ is overwritten only when the ostensive entity is found. Otherwise the
            // establishments keep their own CNPJ.
            var retorno = entidadeOstensiva.GetByKey();
            if (retorno)
                Estabelecimentos.ForEach(c => c.Cnpj = entidadeOstensiva.CNPJ);
        }

        void LoadReduzoesZ()
        {
            _log.Info("Inicio do Carregamento das Reduções Z");
            var codigosDosEstabelecimentos = Estabelecimentos.Select(c => c.Codigo).ToArray();

            EquipamentosEcfs = _equipamentoRepository.GetBy("2D", codigosDosEstabelecimentos);

            var codigoEquipamentos = EquipamentosEcfs.Select(c => c.Codigo).ToArray();

            ReducoesZ = _reducaoZRepository.GetByPeriodo(DataInicio, DataFinal, codigoEquipamentos).ToList();

            // Drops equipment with no reduction in the period. For example, equipment A and B with
            // reductions only for A leaves only A.
            EquipamentosEcfs = EquipamentosEcfs.Where(equi =>
                ReducoesZ.Any(reducao => reducao.EquipamentoId == equi.Codigo)).ToList();
            _log.InfoFormat("Fim do Carregamento das Reduções Z : Linhas {0}", ReducoesZ.Count);
        }
        
        private void CarregarRegistro0120()
        {
            // When the flag is off, PisCofins0120List is not assigned here.
            if  (IncluirRegistro0120)
            {
                PisCofins0120List = _registro0120Repositorio.ObterTodosRegistros0120Por(DataInicio, DataFinal, EntidadeId);
            }
        }

        private void CarregarCosit13()
        {
            // The four Cosit13 loads run only when the setting enables it, in this order.
            if (PisCofinsSetting.Cosit13)
            {
                ObterApuracaoIcms();
                ObterProcessoCosit13();
                ObterRegistrosM215Cosit();
                ObterRegistrosM615Cosit();
            }
        }

        private void CarregarRateioProporcional()
        {
            // With any other appropriation method the revenue fields are not touched here.
            if (IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
            {
                DefinirRateioProporcional();
            }
        }

        private void DefinirRateioProporcional()
        {
            // Configurations are fetched only when the list is empty, so a list already filled is
            // reused as is.
            if (!_configuracoesRateioProporcional.Any())
            {
                _configuracoesRateioProporcional = _configuracaoRateioProporcionalServico.ObterConfiguracoesRateioPor(EntidadeId);                
            }
            
            foreach (var configuracaoRateioProporcional in _configuracoesRateioProporcional)
            {
                // CFOP and account lists are loaded first because the Definir methods below read
                // them.
                configuracaoRateioProporcional.CarregarConfiguracaoCFOP();
                configuracaoRateioProporcional.CarregarConfiguracaoContaContabil();
                
                // Only ContaContabil and Cfop types add revenue; any other type contributes
                // nothing.
                switch (configuracaoRateioProporcional.TipoConfiguracao)
                {
                    case ConfiguracaoRateioProporcionalTipo.ContaContabil:
                        DefinirDefinirReceitaNaoAcumulativaTributadaMercadoInternoLcm(configuracaoRateioProporcional);
                        DefinirReceitaNaoAcumulativaNaoTributadaMercadoInternoLcm(configuracaoRateioProporcional);
                        DefinirReceitaNaoAcumulativaExportacaoLcm(configuracaoRateioProporcional);
                        DefinirReceitaReceitaBrutaCumulativaLcm(configuracaoRateioProporcional);
                        break;

                    case ConfiguracaoRateioProporcionalTipo.Cfop:
                        DefinirReceitaNaoAcumulativaTributadaMercadoInternoCfop(configuracaoRateioProporcional);
                        DefinirReceitaNaoAcumulativaNaoTributadaMercadoInternoCfop(configuracaoRateioProporcional);
                        DefinirReceitaNaoAcumulativaExportacaoCfop(configuracaoRateioProporcional);
                        DefinirReceitaReceitaBrutaCumulativaCfop(configuracaoRateioProporcional);
                        break;
                }
            }
            
            // The order matters: F100 revenue is added before the total is computed, and
            // DefinirDetalhamento copies the totals as they stand after these steps.
            AdicionarReceitaRegistroF100();
            DefinirReceitaBrutaTotal();
            DefinirDetalhamento();

        }

        /// <summary>
        /// Gross revenue already stored is removed when any exists, and credits per entity are
        /// always removed. New revenue is written only when the entity enables detalhamento per
        /// entity, so with the flag off the stored data ends up cleared.
        /// </summary>
        private void DefinirDetalhamento()
        {
            var receitaBrutaRepository = this.Resolve<ReceitaBrutaRepository>();
            var creditoPorEntidadeRepository = this.Resolve<CreditoPorEntidadeRepository>();
            var detalhamentoService = new DetalhamentoService(this.PisCofinsSetting, receitaBrutaRepository, creditoPorEntidadeRepository);
            
            var receitaBruta = detalhamentoService.ObterReceitasBrutas();
            // A null list makes the comparison false, so nothing is removed.
            if(receitaBruta?.Count > 0)
                RemoverReceitasBrutas(detalhamentoService);
            
            RemoverCreditosPorEntidade(detalhamentoService);
            
            if (!Entidade.HabilitarDetalhamentoPorEntidade)
                return; 
            
            DefinirReceitasBrutas(detalhamentoService);
        }

        private void RemoverReceitasBrutas(DetalhamentoService detalhamentoService)
        {
            detalhamentoService.RemoverReceitas();
        }

        private void DefinirReceitasBrutas(DetalhamentoService detalhamentoService)
        {
            // Copies the four category totals and the overall total into the DTO as they stand at
            // this point.
            var receitaBruta = new DetalhamentoService.ReceitaBrutaDTO
            {
                TotalReceitaNaoAcumulativaTributada = this.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno,
                TotalReceitaNaoAcumulativaNaoTributada = this.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno,
                TotalReceitaNaoAcumulativaExportacao = this.ReceitaBrutaNaoAcumulativaExportacao,
                TotalReceitaCumulativa = this.ReceitaBrutaCumulativa,
                Total = ReceitaBrutaTotal
            };
            
            detalhamentoService.DefinirReceitaBruta(receitaBruta);
        }

        private void RemoverCreditosPorEntidade(DetalhamentoService detalhamentoService)
        {
            detalhamentoService.RemoverCreditosPorEntidade();
        }

        /// <summary>
        /// Taxed domestic revenue from CFOPs. Movimentos is filtered to drop exports, rows carrying
        /// the cumulative PIS or COFINS rate, and export-revenue CFOPs. Configured CFOPs with a
        /// taxed PIS CST that are not cumulative CFOPs are kept. Each row's value is goods plus
        /// freight, insurance and other charges, minus both discounts. For example,
        /// 1000+50+10+5-20-15 = 1030.
        /// </summary>
        private void DefinirReceitaNaoAcumulativaTributadaMercadoInternoCfop(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            var cfops = this._configuracaoRateioProporcionalServico.ObterCFOPS(configuracaoRateioProporcional.ConfiguracoesRateioProporcionalCFOP);

            this.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno += (from c in Movimentos.SomenteNaoExportacao().SomenteSemAliquotaPIS(Sped.Consts.AliqPISAcumulativa).SomenteSemAliquotaCOFINS(Sped.Consts.ALiqCOFINSAcumulativa).SomenteSemCfops(Sped.Consts.CfopsParaConsiderarComoReceitaExportacao)
                where cfops.Contains(c.CFOP) && Sped.Consts.CSTSTributado.Contains(c.CstPis) && !Sped.Consts.CFOPCumulativo.Contains(c.CFOP)
                select c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha).Sum();
        }
        
        /// <summary>
        /// Taxed domestic revenue from ledger entries. The configured accounts of this type are
        /// queried for the company database, the period and the branch codes, and each line adds
        /// Credit minus Debit.
        /// </summary>
        private void DefinirDefinirReceitaNaoAcumulativaTributadaMercadoInternoLcm(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            var contasContabeis = configuracaoRateioProporcional.ConfiguracoesRateioProporcionalContaContabil.Where(c => c.TipoRateio == TipoRateioConfiguracaoCredito.ReceitaNaoAcumulativaTributada).ToList();
            var contasParaBusca = _configuracaoRateioProporcionalServico.ObterListaContasContabeis(contasContabeis);

            int[] codigosBPL = ObterCodigosFiliais();

            var parametroBusca = new ParametrosBuscaLCM
            {
                CompanyDb = _entidade.CompanyDb,
                DataInicial = DataInicio,
                DataFinal = DataFinal,
                ContasContabeis = contasParaBusca.ToArray(),
                BPLIds = codigosBPL
            };

            var linhasLCM = _lancamentosContabeisReceitaBruta.ObterSomatorioLinhasLCMPorRateio(parametroBusca);
            var somatorioLCM = linhasLCM.Sum(c => c.Credit - c.Debit);

            // Only a positive net balance is added. For example, credit 500 and debit 700 give
            // -200, and the field stays as it was.
            this.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno = somatorioLCM > 0 ? (this.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno + somatorioLCM) : (this.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno + 0);
        }

        /// <summary>
        /// Same as the taxed CFOP sum, but it keeps rows not taxed by PIS/COFINS with a non-taxed
        /// PIS CST, and it applies no rate filter.
        /// </summary>
        private void DefinirReceitaNaoAcumulativaNaoTributadaMercadoInternoCfop(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            var cfops = this._configuracaoRateioProporcionalServico.ObterCFOPS(configuracaoRateioProporcional.ConfiguracoesRateioProporcionalCFOP);

            this.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno += (from c in Movimentos.SomenteNaoExportacao().SomenteNaoTributadoPISCOFINS().SomenteSemCfops(Sped.Consts.CfopsParaConsiderarComoReceitaExportacao)
                where cfops.Contains(c.CFOP) && Sped.Consts.CSTSNaoTributado.Contains(c.CstPis) && !Sped.Consts.CFOPCumulativo.Contains(c.CFOP)
                select c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha).Sum();
        }
        
        /// <summary>
        /// Same ledger query as the taxed case, with the accounts marked as non-taxed revenue.
        /// </summary>
        private void DefinirReceitaNaoAcumulativaNaoTributadaMercadoInternoLcm(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            var contasContabeis = configuracaoRateioProporcional.ConfiguracoesRateioProporcionalContaContabil.Where(c => c.TipoRateio == TipoRateioConfiguracaoCredito.ReceitaNaoAcumulativaNaoTributada).ToList();
            var contasParaBusca = _configuracaoRateioProporcionalServico.ObterListaContasContabeis(contasContabeis);
            var codigosBPL = ObterCodigosFiliais();
            var parametroBusca = new ParametrosBuscaLCM
            {
                CompanyDb = _entidade.CompanyDb,
                DataInicial = DataInicio,
                DataFinal = DataFinal,
                ContasContabeis = contasParaBusca.ToArray(),
                BPLIds = codigosBPL
            };

            var linhasLCM = _lancamentosContabeisReceitaBruta.ObterSomatorioLinhasLCMPorRateio(parametroBusca);
            var somatorioLCM = linhasLCM.Sum(c => c.Credit - c.Debit);
            
            // As in the taxed case, a net balance of zero or less adds nothing.
            this.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno = somatorioLCM > 0 ? (this.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno + somatorioLCM) : (this.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno + 0);
        }
    }
}
