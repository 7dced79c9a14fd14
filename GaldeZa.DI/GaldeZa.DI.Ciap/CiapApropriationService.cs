/*
 * Builds a CIAP closing for one entity and period, then applies or reverses it against the stored
 * assets. GetEncerramento loads the period's movements and sums tax bases according to the
 * entity's base-calculation method. It divides those sums into an appropriation index, then builds
 * detail rows from open credit installments and from grouped asset movements, and totals them.
 * ApropriarCreditosBem marks each detail's installment as appropriated and lowers the asset's
 * accumulated ICMS balance, and DesapropriarCreditosBem undoes exactly those changes. The
 * Recalcular methods keep a detail row's index, its installment value and the closing totals
 * consistent after a row is edited.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.Ciap
{
    public class CiapApropriationService
    {
        /// <summary>
        /// CFOPs split output movements between the taxed sum (SomenteSemCfops) and the
        /// baseCalcIcmsNTrib sum (SomenteComCfops), so each output in the chosen situations lands
        /// in exactly one of the two.
        /// </summary>
        public static string[] RemessaFimExportacao_Transporte = new[] {"5501","5301","5303","6501","5932","6301","6303","6932"
        };

        /// <summary>
        /// Entry CFOPs whose accounting value is counted as returns and subtracted from the taxed
        /// total and from the output total.
        /// </summary>
        public static string[] CfopsDevolucao = new[] { "1201", "1202", "1203", "1204", "1205", "1206", "1207", "1410", "1411", "1553", "1660", "1661", "1662", "2201", "2202", "2203", "2204", "2205", "2206", "2207", "2410", "2411", "2553", "2660", "2661", "2662" };

        public CiapEncerramento GetEncerramento(CiapEncerramento ciapEncerramento)
        {
            // A PeriodoId of zero means no period was chosen, so nothing is computed.
            if (ciapEncerramento.PeriodoId == 0)
                throw new Exception("Favor selecionar um período de apuração.");

            var periodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(ciapEncerramento.PeriodoId, "Período Apuração");

            var movRepositorio = new MovimentoRepositorio();
            // Throws before any sums when the entity has no CFOPs configured for the closing.
            var movs = GetMoviments(ciapEncerramento, periodo, movRepositorio);

            var entidade = DBTaxOne.GetByKey<Entidade>(ciapEncerramento.EntidadeId, "Entidade");
            decimal baseCalIcmsTrib = 0;
            decimal baseCalcIcmsTribExp = 0;
            decimal vrDevolucaoTrib = 0;
            decimal baseCalcIcmsNTrib = 0;
            decimal vrDevolucaoNTrib = 0;

            // Situation codes passed to SomenteSituacoes in every sum below except the plain
            // output total used for vrDevolucaoNTrib.
            var tributCstsIcms = new[] { "00", "08" };
            if (entidade.TipoBaseCalculoCIAPEnum == MetodoBaseCalculoCiapEnum.BaseICMS)
            {
                // With the BaseICMS method all bases sum the ICMS base of the matching movements,
                // while returns and outputs still use the accounting value.
                baseCalIcmsTrib = movs.SomenteSaidas().SomenteSituacoes(tributCstsIcms).SomenteSemCfops(RemessaFimExportacao_Transporte).Sum(c => c.BaseIcms);
                baseCalcIcmsTribExp = movs.SomenteExportacao().SomenteSituacoes(tributCstsIcms).SomenteSemCfops(RemessaFimExportacao_Transporte).Sum(c => c.BaseIcms);
                baseCalcIcmsNTrib = movs.SomenteSaidas().SomenteSituacoes(tributCstsIcms).SomenteComCfops(RemessaFimExportacao_Transporte).Sum(c => c.BaseIcms);
                vrDevolucaoTrib = movs.SomenteEntradas().SomenteSituacoes(tributCstsIcms).SomenteComCfops(CfopsDevolucao).Sum(c => c.ValorContabil);
                // Despite its name, this is all outputs' accounting value minus returns; it is
                // stored as TotalSaidasPeriodo and is the index divisor.
                vrDevolucaoNTrib = movs.SomenteSaidas().Sum(c => c.ValorContabil) - vrDevolucaoTrib;
            }
            else if (entidade.TipoBaseCalculoCIAPEnum == MetodoBaseCalculoCiapEnum.BaseICMS_ICMSOutras)
            {
                // Identical to the BaseICMS branch except each taxed base also adds
                // ValorIcmsOutras to the ICMS base.
                baseCalIcmsTrib = movs.SomenteSaidas().SomenteSituacoes(tributCstsIcms).SomenteSemCfops(RemessaFimExportacao_Transporte).Sum(c => c.BaseIcms + c.ValorIcmsOutras);
                baseCalcIcmsTribExp = movs.SomenteExportacao().SomenteSituacoes(tributCstsIcms).SomenteSemCfops(RemessaFimExportacao_Transporte).Sum(c => c.BaseIcms + c.ValorIcmsOutras);
                baseCalcIcmsNTrib = movs.SomenteSaidas().SomenteSituacoes(tributCstsIcms).SomenteComCfops(RemessaFimExportacao_Transporte).Sum(c => c.BaseIcms + c.ValorIcmsOutras);
                vrDevolucaoTrib = movs.SomenteEntradas().SomenteSituacoes(tributCstsIcms).SomenteComCfops(CfopsDevolucao).Sum(c => c.ValorContabil);
                vrDevolucaoNTrib = movs.SomenteSaidas().Sum(c => c.ValorContabil) - vrDevolucaoTrib;
            }
            else
            {
                // Any other method sums accounting values; this set keeps outputs that carry ICMS
                // and whose CST does not end in 30 or 60.
                var movsComIcms = movs
                    .SomenteSaidas()
                    .Where(c => c.ValorIcms > 0 && !c.CstIcms.TerminaCom("30", "60"))
                    .SomenteSemCfops(RemessaFimExportacao_Transporte)
                    .SomenteSituacoes(tributCstsIcms);

                var listMovsCstComIcmsst = new List<Movimento>();
                // When the entity flag is set, the list stays empty and the Concat below adds
                // nothing, so CST 30/60 outputs are left out of the taxed base.
                if(!entidade.NaoConsiderarComoTributavelCSTComIcmsSt)
                {
                    listMovsCstComIcmsst = movs
                    .SomenteSaidas()
                    .Where(c => c.CstIcms.TerminaCom("30", "60"))
                    .SomenteSemCfops(RemessaFimExportacao_Transporte)
                    .SomenteSituacoes(tributCstsIcms)
                    .ToList();
                }
           
                // The two sets are disjoint by CST suffix, so no output is counted twice; CST
                // 30/60 outputs count here even when ValorIcms is zero.
                baseCalIcmsTrib = movsComIcms.Concat(listMovsCstComIcmsst).Sum(c => c.ValorContabil);

                //Base de Calculo Zona Franca
                baseCalcIcmsTribExp = movs
                    .Where(c => c.ValorIcms == 0)
                    .SomenteExportacao()
                    .SomenteSituacoes(tributCstsIcms)
                    .SomenteSemCfops(RemessaFimExportacao_Transporte)
                    .Sum(c => c.ValorContabil);

                //Base de Calculo Tributada
                baseCalcIcmsNTrib = movs
                    .SomenteSaidas()
                    .SomenteSituacoes(tributCstsIcms)
                    .SomenteComCfops(RemessaFimExportacao_Transporte)
                    .Sum(c => c.ValorContabil);

                // Returns are computed the same way in every branch: entries in the taxed
                // situations whose CFOP is in CfopsDevolucao.
                vrDevolucaoTrib = movs
                     .SomenteEntradas()
                     .SomenteSituacoes(tributCstsIcms)
                     .SomenteComCfops(CfopsDevolucao)
                     .Sum(c => c.ValorContabil);

                // Subtracts the returns from the accounting value of all outputs, with no
                // situation or CFOP filter.
                vrDevolucaoNTrib = movs.SomenteSaidas().Sum(c => c.ValorContabil) - vrDevolucaoTrib;
            }

            // Example: 1000 taxed plus 200 export plus 50 on listed CFOPs minus 100 returns gives
            // 1150.
            var totTribOpPraso = baseCalIcmsTrib + baseCalcIcmsTribExp + baseCalcIcmsNTrib - vrDevolucaoTrib;
            // With outputs of 2000 and returns of 100 the divisor is 1900, so the index is 1150 /
            // 1900 ≈ 0.6053; a zero divisor yields index 0 instead of a decimal divide-by-zero
            // exception.
            var indicadorApropriacao = vrDevolucaoNTrib == 0 ? 0 : totTribOpPraso / vrDevolucaoNTrib;

            ciapEncerramento.TotalTributadoExportacao = totTribOpPraso;
            ciapEncerramento.TotalSaidasPeriodo = vrDevolucaoNTrib;
            ciapEncerramento.TotalDevolucoesPeriodo = vrDevolucaoTrib;
            ciapEncerramento.IndiceApropriacao = indicadorApropriacao;

            ciapEncerramento.CiapEncerramentoDetalheList = GetDetalhes(ciapEncerramento, periodo);

            // Same totals as RecalcularTotais, computed inline on the fresh detail rows.
            var TotalSaldoIcms = ciapEncerramento.CiapEncerramentoDetalheList.Sum(c=>c.SaldoICMS);
            var totalPrevistaApropriacao  = ciapEncerramento.CiapEncerramentoDetalheList.Sum(c => c.ValorPrevistoApropriacao);
            var totalApropriado = ciapEncerramento.CiapEncerramentoDetalheList.Sum(c => c.ValorParcelaApropriacao);
            ciapEncerramento.SaldoICMS = TotalSaldoIcms;
            ciapEncerramento.TotalPrevisaoApropriacao = totalPrevistaApropriacao;
            ciapEncerramento.TotalApropriado = totalApropriado;
            RecalcularTotalOutrosCreditosCiap(ciapEncerramento);

            return ciapEncerramento;
        }

        /// <summary>
        /// Merges the period's outputs and entries into the outputs list, keeping only configured
        /// CFOPs and dropping cancelled movements.
        /// </summary>
        private static List<Movimento> GetMoviments(CiapEncerramento ciapEncerramento, ApuracaoPeriodo periodo, MovimentoRepositorio movRepositorio)
        {
            var simsaidasMovs = movRepositorio.GetAll(ciapEncerramento.EntidadeId, IndicadorOperacaoEnum.Saida, periodo.DataInicial, periodo.DataFinal);
            var sisentradasMovs = movRepositorio.GetAll(ciapEncerramento.EntidadeId, IndicadorOperacaoEnum.Entrada, periodo.DataInicial, periodo.DataFinal);

            // Only CFOP rows belonging to this entity are used as the allow list.
            var cfops = DBTaxOne.GetAll<CiapCfopsEncerramento>().Where(c => c.EntidadeId == ciapEncerramento.EntidadeId).ToList();

            if(cfops.IsEmpty())
            {
                throw new Exception("Favor Definir os CFOPs que serão considerados na Apuração");
            }
      
            // cfops.All is true when no configured CFOP matches the movement, so those movements
            // are removed; the removal applies only to movements whose Entidade equals the
            // closing's entity.
            simsaidasMovs.RemoveAll(m => m.Entidade == ciapEncerramento.EntidadeId && cfops.All(c => c.Cfop != m.Cfop));
            sisentradasMovs.RemoveAll(m => m.Entidade == ciapEncerramento.EntidadeId && cfops.All(c => c.Cfop != m.Cfop));

            simsaidasMovs.AddRange(sisentradasMovs);
            // Cancelled movements are removed after the merge, so both directions are filtered in
            // one pass.
            simsaidasMovs.RemoveAll(m => m.IsCancelado);

            return simsaidasMovs;
        }

        /// <summary>
        /// Builds one detail row per open credit installment, then one zero-valued row per distinct
        /// asset movement.
        /// </summary>
        private List<CiapEncerramentoDetalhe> GetDetalhes(CiapEncerramento ciapEncerramento, ApuracaoPeriodo periodo)
        {
            var creditos = GetCreditos(ciapEncerramento.EntidadeId, periodo.DataInicial, periodo.DataFinal);
            var returnDetalhes = new List<CiapEncerramentoDetalhe>();

            foreach (var c in creditos)
            {
                // One lookup per installment; the asset supplies the code, description and
                // accumulated ICMS balance.
                var b = DBTaxOne.GetByKey<CiapBem>(c.CiapBemId, "Bem");

                var novaApropriacao = new CiapEncerramentoDetalhe();
                novaApropriacao.CiapEncerramentoId = ciapEncerramento.Id;
                novaApropriacao.CiapBemId = c.CiapBemId;
                novaApropriacao.CodBem = b.CodBem;
                novaApropriacao.DescricaoBem = b.DescricaoBem;
                novaApropriacao.CiapBemMovCreditosId = c.ID;
                novaApropriacao.DataMov = c.DataMov;

                novaApropriacao.ParcelaId = c.ParcelaId;
                novaApropriacao.ValorPrevistoApropriacao = c.ValorPrevistoApropriacao;
                novaApropriacao.IndiceApropriacao = ciapEncerramento.IndiceApropriacao;
                // Example: a forecast of 300 with index 0.6 gives an installment value of 180.
                novaApropriacao.ValorParcelaApropriacao = CalcParcelaApropriacao(novaApropriacao.ValorPrevistoApropriacao, novaApropriacao.IndiceApropriacao );
                novaApropriacao.SaldoICMS = b.SaldoICMSAcumulado;
                // Takes G126 entries from the previous detail list by asset code, so rows sharing
                // an asset code each receive the same entries.
                novaApropriacao.CiapEncerramentoG126List = ciapEncerramento.CiapEncerramentoDetalheList.SelectMany(x=>x.CiapEncerramentoG126List).Where(x => x.CodProduto == novaApropriacao.CodBem).ToList();
                returnDetalhes.Add(novaApropriacao);
            }

            // These rows get ParcelaId 0, which the ParcelaId != 0 filter in ApropriarCreditosBem
            // and DesapropriarCreditosBem uses to skip them.
            var ciapBensMovs = GetBaixaAtivo(ciapEncerramento.EntidadeId, periodo.DataInicial, periodo.DataFinal);
            foreach (var c in ciapBensMovs)
            {
                var b = DBTaxOne.GetByKey<CiapBem>(c.CiapBemId, "Bem");

                var novaApropriacao = new CiapEncerramentoDetalhe();
                novaApropriacao.CiapEncerramentoId = ciapEncerramento.Id;
                novaApropriacao.CiapBemId = c.CiapBemId;
                novaApropriacao.CodBem = b.CodBem;
                novaApropriacao.DescricaoBem = b.DescricaoBem;
                // Holds a CiapBemMov ID rather than a credit installment ID; it is never looked up
                // as a credit because ParcelaId is 0.
                novaApropriacao.CiapBemMovCreditosId = c.ID; //Registro de Mov
                novaApropriacao.DataMov = c.DataMov;

                novaApropriacao.ParcelaId = 0;
                novaApropriacao.ValorPrevistoApropriacao = 0;
                novaApropriacao.IndiceApropriacao = 0;
                novaApropriacao.ValorParcelaApropriacao = 0;
                novaApropriacao.SaldoICMS = 0;
                novaApropriacao.CiapEncerramentoG126List = ciapEncerramento.CiapEncerramentoDetalheList.SelectMany(x => x.CiapEncerramentoG126List).Where(x => x.CodProduto == novaApropriacao.CodBem).ToList();
                returnDetalhes.Add(novaApropriacao);
            }

            return returnDetalhes;
        }

        /// <summary>
        /// Plain product of forecast value and index, with no rounding.
        /// </summary>
        decimal CalcParcelaApropriacao(decimal valorprevisto, decimal indiceapropriacao)
        {
            var valorApropriacao = valorprevisto * indiceapropriacao;
            return valorApropriacao;
        }

        /// <summary>
        /// Joins installments (T0) to their asset (T1) and keeps those of the entity's assets dated
        /// in the period with status Aberto, so installments already appropriated are not listed
        /// again.
        /// </summary>
        private List<CiapBemMovCreditos> GetCreditos(int entidateId, DateTime dataInicial, DateTime dataFinal)
        {
            var ciapBemMove = DBTaxOne.CreateObject<CiapBemMovCreditos>();
            var ciapBemMovT = new TableQuery(ciapBemMove, addFields: true, alias: "T0");

            var ciapBem = DBTaxOne.CreateObject<CiapBem>();
            var ciapBemT = new TableQuery(ciapBem, false, "T1");

            var joinBens = new QueryParam(ciapBem.Collumns[CiapBem.FieldsName.ID]) { Value1Column = new QueryParam(ciapBemMove.Collumns[CiapBemMovCreditos.FieldsName.CiapBemId]) };
            ciapBemMovT.Joins.Add(new Join(ciapBemT, new WhereCollection(joinBens)));
            ciapBemMovT.Where.Add(new QueryParam(ciapBem.Collumns[CiapBem.FieldsName.EntidadeId], entidateId));
            // The two date arguments form a range filter on the installment's DataMov.
            ciapBemMovT.Where.Add(new QueryParam(ciapBemMove.Collumns[CiapBemMovCreditos.FieldsName.DataMov], dataInicial, dataFinal));
            ciapBemMovT.Where.Add(new QueryParam(ciapBemMove.Collumns[CiapBemMovCreditos.FieldsName.ParcelaStatusId], CiapBemMovCreditosStatusEnum.Aberto));
            var returnlist = ciapBemMove.FillCollection<CiapBemMovCreditos>(ciapBemMovT);

            return returnlist;
        }

        /// <summary>
        /// Fetches the entity's asset movements in the period with types BA, AT, PE or OT, keeping
        /// one per asset and document.
        /// </summary>
        private List<CiapBemMov> GetBaixaAtivo(int entidateId, DateTime dataInicial, DateTime dataFinal)
        {
            var ciapBemMove = DBTaxOne.CreateObject<CiapBemMov>();
            var ciapBemMovT = new TableQuery(ciapBemMove, addFields: true, alias: "T0");

            var ciapBem = DBTaxOne.CreateObject<CiapBem>();
            var ciapBemT = new TableQuery(ciapBem, false, "T1");

            // Movement type codes matched with an In condition on TipoMovId.
            var movTypes = new[] { "BA", "AT", "PE", "OT" };

            var joinBens = new QueryParam(ciapBem.Collumns[CiapBem.FieldsName.ID]) { Value1Column = new QueryParam(ciapBemMove.Collumns[CiapBemMov.FieldsName.CiapBemId]) };
            ciapBemMovT.Joins.Add(new Join(ciapBemT, new WhereCollection(joinBens)));
            ciapBemMovT.Where.Add(new QueryParam(ciapBem.Collumns[CiapBem.FieldsName.EntidadeId], entidateId));
            ciapBemMovT.Where.Add(new QueryParam(ciapBemMove.Collumns[CiapBemMov.FieldsName.DataMov], dataInicial, dataFinal));
            ciapBemMovT.Where.Add(new QueryParam(ciapBemMove.Collumns[CiapBemMov.FieldsName.TipoMovId],eCondition.In, movTypes));
            var movs = ciapBemMove.FillCollection<CiapBemMov>(ciapBemMovT);

            var returnMovs = new List<CiapBemMov>();

            // Groups by asset, DocEntry and DocType and keeps the first movement of each group;
            // groups are never empty, so no null is added.
            movs
                .GroupBy(mov => new { mov.CiapBemId, mov.DocEntry, mov.DocType })
                .Select(groups => groups)
                .ToList()
                .ForEach(c =>
                {
                    returnMovs.Add(c.FirstOrDefault());
                });
            return returnMovs;
        }

        /// <summary>
        /// Marks each installment referenced by the detail rows as appropriated to this closing and
        /// reduces its asset's balance, saving one asset at a time.
        /// </summary>
        public void ApropriarCreditosBem(CiapEncerramento ciapEncerramento)
        {
            var bensDefinicoes = ciapEncerramento.CiapEncerramentoDetalheList
                .Where(c => c.ParcelaId != 0)  // filtra as rows validas
                .GroupBy(c => c.CiapBemId);

            foreach (var item in bensDefinicoes)
            {
                var bem = DBTaxOne.GetByKey<CiapBem>(item.Key, "Bem");
                foreach (var encerramentoDetalhe in item)
                {
                    // The installment is found in the asset's own credit list by the ID copied
                    // into the detail row in GetDetalhes.
                    var parcela = bem.CiapBemMovCreditosList.FirstOrDefault(c => c.ID == encerramentoDetalhe.CiapBemMovCreditosId);

                    if(parcela == null)
                    {
                        // Assets already passed to bem.Update before this point stay updated,
                        // because no transaction is opened in this method.
                        throw new Exception("Não encontrado movimento de crédito");
                    }

                    parcela.EncerramentoId = ciapEncerramento.Id;
                    parcela.ParcelaStatusEnum = CiapBemMovCreditosStatusEnum.Apropriada;
                    parcela.IndiceApropriacao = encerramentoDetalhe.IndiceApropriacao;
                    parcela.ValorParcelaApropriacao = encerramentoDetalhe.ValorParcelaApropriacao;
                    parcela.SetModifyState();

                    // Subtracts the forecast value, not the appropriated value: a balance of 1000
                    // with forecast 100 and appropriated 60 becomes 900.
                    bem.SaldoICMSAcumulado = bem.SaldoICMSAcumulado - parcela.ValorPrevistoApropriacao;
                }

                // SetModifyState marks each installment as changed before the asset is updated
                // once for all of its rows.
                bem.Update();
            }

            // The closing is reloaded by key before its status is set to Fechado; the new status
            // is not saved by this method.
            ciapEncerramento.GetByKey();
            ciapEncerramento.EncerramentoStatusEnum = CiapEncerramentoStatusEnum.Fechado;

        }


        /// <summary>
        /// Reverses ApropriarCreditosBem for the same rows, reopening installments and restoring
        /// the asset balance; the closing's status is left unchanged.
        /// </summary>
        public void DesapropriarCreditosBem(CiapEncerramento ciapEncerramento)
        {
            var bensDefinicoes = ciapEncerramento.CiapEncerramentoDetalheList
                .Where(c => c.ParcelaId != 0)  // filtra as rows validas
                .GroupBy(c => c.CiapBemId);

            foreach (var item in bensDefinicoes)
            {
                var bem = DBTaxOne.GetByKey<CiapBem>(item.Key, "Bem");
                foreach (var encerramentoDetalhe in item)
                {
                    var parcela = bem.CiapBemMovCreditosList.FirstOrDefault(c => c.ID == encerramentoDetalhe.CiapBemMovCreditosId);

                    if (parcela == null)
                    {
                        // As in ApropriarCreditosBem, assets updated before the throw remain
                        // updated.
                        throw new Exception("Nao encontrado movimento de credito");
                    }

                    // Adds back the same forecast value that ApropriarCreditosBem subtracted, so
                    // applying and then reversing leaves the balance unchanged.
                    bem.SaldoICMSAcumulado = bem.SaldoICMSAcumulado + parcela.ValorPrevistoApropriacao;
                    parcela.EncerramentoId = 0;
                    parcela.ParcelaStatusEnum = CiapBemMovCreditosStatusEnum.Aberto;
                    parcela.IndiceApropriacao = 0;
                    parcela.ValorParcelaApropriacao = 0;
                    parcela.SetModifyState();
                }

                bem.Update();
            }
        }

        /// <summary>
        /// Saves the closing inside a transaction; if DBTaxOne.Save throws, Complete is never
        /// reached.
        /// </summary>
        public void Save(CiapEncerramento ciapEncerramento)
        {
            using (var trans = TransManager.GetTrans())
            {
                DBTaxOne.Save(ciapEncerramento);
                trans.Complete();
            }
        }

        /// <summary>
        /// Inverse of RecalcularValorParcelaPropriacao: 180 / 300 gives 0.6, and a zero forecast
        /// gives 0 instead of dividing.
        /// </summary>
        public void RecalcularIndicadorApropriacao(CiapEncerramentoDetalhe ciapEncerramentoDetalhe)
        {
            ciapEncerramentoDetalhe.IndiceApropriacao = ciapEncerramentoDetalhe.ValorPrevistoApropriacao == 0 ? 0 : ciapEncerramentoDetalhe.ValorParcelaApropriacao / ciapEncerramentoDetalhe.ValorPrevistoApropriacao;
        }

        /// <summary>
        /// Recomputes the installment value from the row's current index, matching
        /// CalcParcelaApropriacao.
        /// </summary>
        public void RecalcularValorParcelaPropriacao(CiapEncerramentoDetalhe ciapEncerramentoDetalhe)
        {
            ciapEncerramentoDetalhe.ValorParcelaApropriacao = ciapEncerramentoDetalhe.ValorPrevistoApropriacao * ciapEncerramentoDetalhe.IndiceApropriacao;
        }

        /// <summary>
        /// Repeats the totals computed at the end of GetEncerramento, for use after detail rows are
        /// edited.
        /// </summary>
        public void RecalcularTotais(CiapEncerramento ciapEncerramento)
        {
            var TotalSaldoIcms = ciapEncerramento.CiapEncerramentoDetalheList.Sum(c => c.SaldoICMS);
            var totalPrevistaApropriacao = ciapEncerramento.CiapEncerramentoDetalheList.Sum(c => c.ValorPrevistoApropriacao);
            var totalApropriado = ciapEncerramento.CiapEncerramentoDetalheList.Sum(c => c.ValorParcelaApropriacao);
            ciapEncerramento.SaldoICMS = TotalSaldoIcms;
            ciapEncerramento.TotalPrevisaoApropriacao = totalPrevistaApropriacao;
            ciapEncerramento.TotalApropriado = totalApropriado;
            RecalcularTotalOutrosCreditosCiap(ciapEncerramento);
        }

        /// <summary>
        /// Sums ValorParcelaApropriada over every G126 entry of every detail row, so entries
        /// repeated across rows are counted once per row.
        /// </summary>
        public void RecalcularTotalOutrosCreditosCiap(CiapEncerramento ciapEncerramento)
        {
            var totalOutrosCreditos = ciapEncerramento.CiapEncerramentoDetalheList.SelectMany(x => x.CiapEncerramentoG126List).Sum(c => c.ValorParcelaApropriada);
            ciapEncerramento.TotalOutrosCreditosCiap = totalOutrosCreditos;
        }
    }
}
