using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Extentions;
using Obberel.DI;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// Stateless service: every method works only on its arguments, the DBTaxOne persistence layer
    /// and the store passed in.
    /// </summary>
    public class ControleRetencaoPISServico
    {
        /// <summary>
        /// Método para o cliente ter um valor inicial para lançar;
        /// Pegar saldo das retenções dos meses anteriores.
        /// </summary>
        /// <param name="pisCofinsSetting"></param>
        public List<PisCofins1300> ObterRetencoesAnterioresPIS(PisCofinsSetting pisCofinsSetting)
        {
            // The blank object from CreateObject gives the column metadata for the query and also
            // runs FillCollection.
            PisCofins1300 registroGetType = DBTaxOne.CreateObject<PisCofins1300>();
            TableQuery tableQuery = new TableQuery(registroGetType);

            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.SaldoRetencao], eCondition.GreaterThan, decimal.Zero));
            // Previous balances are matched on the setting's PisCofinsSettingIdCredito, not on its
            // own Id.
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.PisCofinsSettingIdCredito));
            // Newest periods come first, so the most recent balances are listed ahead of older
            // ones.
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.Periodo]), eOrder.Decrescente));

            return registroGetType.FillCollection<PisCofins1300>(tableQuery);
        }
        public void CarregarRetencaoPIS(PisCofinsSetting pisCofinsSetting)
        {
            // Each previous record with a positive balance is cloned into the current setting,
            // together with its usage history.
            var registros1300Retido = ObterRetencoesAnterioresPIS(pisCofinsSetting);
            foreach (var registro1300Retido in registros1300Retido)
            {
                var pisCofins1300 = DBTaxOne.CreateObject<PisCofins1300>();
                // Saves the clone before its usage rows are copied, because those rows point at
                // pisCofins1300.Id.
                Adicionar1300Anterior(pisCofinsSetting, registro1300Retido, pisCofins1300);
                // The usage rows are read from the source record's Id, not from the clone's.
                var pisCofins1300Retencoes = ObterRetencaoUsadaPIS(pisCofins1300Id: registro1300Retido.Id);
                AdicionarRetencaoUsadaAnteriormente(pisCofins1300Retencoes, pisCofinsSetting, pisCofins1300);
            }
        }

        private void Adicionar1300Anterior(PisCofinsSetting pisCofinsSetting, PisCofins1300 registro1300, PisCofins1300 registro1300ApuracaoAtual)
        {
            registro1300ApuracaoAtual.EntidadeId = pisCofinsSetting.EntidadeId;
            // The clone belongs to the current setting's Id, while its values come from the
            // previous record.
            registro1300ApuracaoAtual.PisCofinsSettingId = pisCofinsSetting.Id;
            registro1300ApuracaoAtual.IndicadorRetencaoFonte = registro1300.IndicadorRetencaoFonte;
            registro1300ApuracaoAtual.Periodo = registro1300.Periodo;
            registro1300ApuracaoAtual.ValorTotalRetencao = registro1300.ValorTotalRetencao;
            registro1300ApuracaoAtual.ValorRetencaoDeduzida = registro1300.ValorRetencaoDeduzida;
            registro1300ApuracaoAtual.ValorRetencaoUtilizadaRestituicao = registro1300.ValorRetencaoUtilizadaRestituicao;
            registro1300ApuracaoAtual.ValorRetencaoDeclaracaoCompensacao = registro1300.ValorRetencaoDeclaracaoCompensacao;
            registro1300ApuracaoAtual.SaldoRetencao = registro1300.SaldoRetencao;
            // Both flags mark the clone as a carried-over, generated record, so later removal and
            // restoring queries can find it.
            registro1300ApuracaoAtual.GeradoAutomatico = true;
            registro1300ApuracaoAtual.RetencaoPeriodoAnterior = true;
            registro1300ApuracaoAtual.NaturezaReceitaId = registro1300.NaturezaReceitaId;
            DBTaxOne.Save(registro1300ApuracaoAtual);
        }

        /// <summary>
        /// Each filter is added only when given; with neither a setting nor a non-zero id, the
        /// query has no WHERE clause and returns every usage row.
        /// </summary>
        public List<PisCofins1300RetencaoUsada> ObterRetencaoUsadaPIS(PisCofinsSetting pisCofinsSetting = null, int pisCofins1300Id = 0)
        {
            PisCofins1300RetencaoUsada registroGetType = DBTaxOne.CreateObject<PisCofins1300RetencaoUsada>();
            TableQuery tableQuery = new TableQuery(registroGetType);

            if(pisCofinsSetting != null)
                tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300RetencaoUsada.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            if(pisCofins1300Id != 0)
                tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300RetencaoUsada.FieldsName.PisCofins1300Id], eCondition.Equal, pisCofins1300Id));

            return registroGetType.FillCollection<PisCofins1300RetencaoUsada>(tableQuery).ToList();
        }

        private void AdicionarRetencaoUsadaAnteriormente(List<PisCofins1300RetencaoUsada> pisCofins1300Retencoes, PisCofinsSetting pisCofinsSetting, PisCofins1300 pisCofins1300)
        {
            foreach (var pisCofins1300Retencao in pisCofins1300Retencoes)
            {
                var retencaoUsada = DBTaxOne.CreateObject<PisCofins1300RetencaoUsada>();
                retencaoUsada.EntidadeId = pisCofinsSetting.EntidadeId;
                retencaoUsada.PisCofinsSettingId = pisCofinsSetting.Id;
                // Re-points the copied usage row at the cloned record and keeps the source's
                // period and amounts.
                retencaoUsada.PisCofins1300Id = pisCofins1300.Id;
                retencaoUsada.PeriodoUsoRetencao = pisCofins1300Retencao.PeriodoUsoRetencao;
                retencaoUsada.RetencaoUtilizada = pisCofins1300Retencao.RetencaoUtilizada;
                retencaoUsada.RetencaoPeriodoSeguinte = pisCofins1300Retencao.RetencaoPeriodoSeguinte;
                retencaoUsada.RetencaoAnterior = pisCofins1300Retencao.RetencaoAnterior;
                retencaoUsada.Add();
            }
        }

        /// <summary>
        /// Método para ser usado somente quando deletar o registro 1100, para remover registro 1300 que foram utilizados.
        /// </summary>
        /// <param name="pisCofins1100Id"></param>
        public void RemoverRetencoesUsadas(int pisCofins1100Id)
        {
            // The given id is matched against PisCofins1300Id, and each usage row found is
            // deleted.
            var retencoesUsadas = ObterRetencaoUsadaPIS(pisCofins1300Id: pisCofins1100Id);
            retencoesUsadas.ForEach(c => c.Remove());
        }

        public void RemoverRetencoesPeriodoAnteriorPIS(PisCofinsSetting pisCofinsSetting)
        {
            var registroGetType = DBTaxOne.CreateObject<PisCofins1300>();
            var tableQuery = new TableQuery(registroGetType);
            // Only generated records of this exact setting are selected; records the user entered
            // by hand are kept.
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.GeradoAutomatico], eCondition.Equal, true));
            var registros1300 = registroGetType.FillCollection<PisCofins1300>(tableQuery).ToList();

            foreach(var registro1300 in registros1300)
            {
                // Deletes the record's usage rows before the record, so no usage row is left
                // pointing at a deleted Id.
                RemoverRetencoesUsadas(registro1300.Id);
                registro1300.Remove();
            }
        }

        /// <summary>
        /// Os registros da reter no mês são fixos, se o aumentar ou diminuir o percentual de retenção ou se documento de saída for criado, cancelado, aumentado valor total 
        /// ou diminuído, as retenções usadas de registros 1300 anteriores devem ser a original.
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="naturezaReceita"></param>
        public void RestaurarRetencoesUsadas(IContribStore contribStore, NaturezaReceitaEnum naturezaReceita)
        {
            // Keeps only the uses recorded for this period start; uses from other periods stay
            // untouched.
            var retencoesUsadasNoPeriodo = ObterRetencaoUsadaPIS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();
            var idsRetencoesUsadas = retencoesUsadasNoPeriodo.Select(c => c.PisCofins1300Id).ToArray();

            // Limits the loop to in-memory records that were used this period and belong to the
            // requested revenue nature.
            foreach (var registro1300 in contribStore.PisCofins1300Records.Where(c => idsRetencoesUsadas.Contains(c.Id) && c.NaturezaReceitaId == (int)naturezaReceita).ToList())
            {
                var retencoesUsadasNoRegistro1300NestePeriodo = retencoesUsadasNoPeriodo.Where(c => c.PisCofins1300Id == registro1300.Id && c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();
                // Gives back the total used in this period. For example, usage rows of 30 and 10
                // return 40 to the record's balance.
                RestaurarRetencoesUsada(registro1300, retencoesUsadasNoRegistro1300NestePeriodo.Sum(c => c.RetencaoUtilizada));
                // The usage rows are deleted after the amounts are restored, so a later
                // consumption pass writes fresh ones.
                retencoesUsadasNoRegistro1300NestePeriodo.ForEach(c => RemoverRetencaoUsada(c));
            }
        }

        /// <summary>
        /// Despite the name, this returns 1300 records, not usage rows: carried-over copies
        /// (RetencaoPeriodoAnterior) of this setting, newest period first.
        /// </summary>
        public List<PisCofins1300> ObterRetencoesUsadasNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1300 registroGetType = DBTaxOne.CreateObject<PisCofins1300>();
            TableQuery tableQuery = new TableQuery(registroGetType);
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.RetencaoPeriodoAnterior], eCondition.Equal, true));
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.Periodo]), eOrder.Decrescente));

            return registroGetType.FillCollection<PisCofins1300>(tableQuery);
        }

        private void RestaurarRetencoesUsada(PisCofins1300 registro1300, decimal valorRetencaoUsada)
        {
            // Marks the record as modified before Update. It then reverses a deduction: deducted
            // 40 and balance 60 with 40 restored become 0 and 100.
            registro1300.StateRecord = eState.Modified;
            registro1300.ValorRetencaoDeduzida = registro1300.ValorRetencaoDeduzida - valorRetencaoUsada;
            registro1300.SaldoRetencao = registro1300.SaldoRetencao + valorRetencaoUsada;
            registro1300.Update();
        }

        private void RemoverRetencaoUsada(PisCofins1300RetencaoUsada retencaoUsadaNestePeriodo)
        {
            // Sets the deleted state before Remove on the usage row.
            retencaoUsadaNestePeriodo.StateRecord = eState.Deleted;
            retencaoUsadaNestePeriodo.Remove();
        }

        /// <summary>
        /// Determinados registros possuirão vínculo com a natureza da receita, dessa forma, em casos do vínculo ser de 'Receita Não Cumulativa',
        /// apenas os registros 1300 vinculados em tais registros F600 que estejam igualmente vinculados a escrituração de 'Receita Não Cumulativa'
        /// serão utilizados. Já aqueles vinculados em registros F600 de 'Receita Cumulativa' serão utilizados apenas em registros 1300 vinculados
        /// em registros F600 de escrituração de 'Receita Cumulativa'.
        /// No caso de registros F600 que não estejam vinculados a nenhuma escrituração específica, eles poderão ser usados em qualquer registro 1300 de
        /// qualquer natureza de escrituração.
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="valorContribuicaoPIS"></param>
        /// <param name="naturezaReceita"></param>
        public decimal ObterValorRetencaoPIS(IContribStore contribStore, decimal valorContribuicaoPIS, NaturezaReceitaEnum naturezaReceita)
        {
            // Only the combined NaoCumulativoECumulativo incidence takes the dual path; every
            // other indicator is handled per revenue nature.
            if(contribStore.IndicadorIncidenciaTributaria != IncidenciaTributariaEnum.NaoCumulativoECumulativo)
            {
                return ObterValorRetencaoUnicaIncidenciaTributaria(contribStore, valorContribuicaoPIS, naturezaReceita);
            }
            else
            {
                return ObterValorRetencaoDuplaIncidenciaTributaria(contribStore, valorContribuicaoPIS, naturezaReceita);
            }
        }

        private decimal ObterValorRetencaoUnicaIncidenciaTributaria(IContribStore contribStore, decimal valorContribuicaoPIS, NaturezaReceitaEnum naturezaReceita)
        {
            // Restoring comes before removal, so the in-memory records still hold the amounts to
            // give back.
            RestaurarRetencoesUsadas(contribStore, naturezaReceita);
            // Drops this nature's generated records from the last run, so they are rebuilt from
            // current data.
            RemoverRegistro1300(contribStore, naturezaReceita);
            // With nothing to offset, no balance is spent; only zero-usage history and
            // current-period records with full balances are written.
            if(valorContribuicaoPIS == decimal.Zero)
            {
                GerarRetencaoPISNaoUtilizada(contribStore, naturezaReceita, valorContribuicaoPIS);
                return decimal.Zero;
            }

            // Older balances are spent first. If they cover the whole contribution, the
            // current-period withholding stays untouched.
            var valorRetencaoUsadaAnterior = UtilizarRetencaoPISAnteriores(contribStore, valorContribuicaoPIS, naturezaReceita);
            // Covered case: the period's records are created with nothing deducted, keeping the
            // whole F600 amount as balance.
            if(valorRetencaoUsadaAnterior >= valorContribuicaoPIS)
            {
                GerarRegistro1300ComValorZeroDeRetencaoUsadoPeriodo(contribStore, decimal.Zero, valorContribuicaoPIS, naturezaReceita);
                return valorRetencaoUsadaAnterior;
            }

            // The rest of the contribution is taken from this period's F600 withholdings, which
            // then become the new 1300 records.
            var valorRetencaoUsadaPeriodo = UtilizarRetencaoPeriodoAtual(contribStore, valorContribuicaoPIS, valorRetencaoUsadaAnterior, naturezaReceita);
            GerarRegistro1300NoPeriodo(contribStore, valorRetencaoUsadaPeriodo, valorContribuicaoPIS, naturezaReceita);

            // Total offset. For example, 30 from older balances plus 70 from the period is 100.
            return valorRetencaoUsadaAnterior + valorRetencaoUsadaPeriodo;
        }

        private decimal UtilizarRetencaoPISAnteriores(IContribStore contribStore, decimal valorContribuicaoPIS, NaturezaReceitaEnum tipoRetencao)
        {
            decimal valorRetencaoUsada = decimal.Zero;
            // Candidates are those with a positive balance and UtilizarRetencaoApuracao set,
            // newest period first.
            var registros1300Anteriores = ObterRegistros1300PeloTipoRetencao(contribStore, tipoRetencao);
            foreach(var registro1300Anterior in registros1300Anteriores)
            {
                // Stops once the contribution is covered; records not reached keep their balance.
                if(valorRetencaoUsada >= valorContribuicaoPIS) break;

                var saldoRetencao = registro1300Anterior.SaldoRetencao;
                // Takes the lesser of the balance and the part still uncovered. For a contribution
                // of 100 and balances 60 then 70, this uses 60, then 40.
                var valorUtilizado = saldoRetencao <= valorContribuicaoPIS - valorRetencaoUsada ? saldoRetencao : valorContribuicaoPIS - valorRetencaoUsada;

                AtualizarValoresRetencaoPIS(registro1300Anterior, valorUtilizado, contribStore.PisCofinsSetting);
                valorRetencaoUsada += valorUtilizado;
            }

            // Runs after consumption so that excluded records of this nature still get a
            // zero-usage row for the period.
            GerarHistoricoRetencaoNaoUsada(contribStore, tipoRetencao);
            return valorRetencaoUsada;
        }

        private List<PisCofins1300> ObterRegistros1300PeloTipoRetencao(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            // Filters through the nature extension methods. The combined nature accepts every
            // record, and any other value gives an empty list, so nothing is spent.
            switch(tipoRetencao)
            {
                case NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa:
                    return contribStore.PisCofins1300Records.Registros1300NaoCumulativos().Where(c => c.SaldoRetencao > decimal.Zero && c.UtilizarRetencaoApuracao).OrderByDescending(c => c.Periodo).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativa:
                    return contribStore.PisCofins1300Records.Registros1300Cumulativos().Where(c => c.SaldoRetencao > decimal.Zero && c.UtilizarRetencaoApuracao).OrderByDescending(c => c.Periodo).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa:
                    return contribStore.PisCofins1300Records.Where(c => c.SaldoRetencao > decimal.Zero && c.UtilizarRetencaoApuracao).OrderByDescending(c => c.Periodo).ToList();
                default:
                    return new List<PisCofins1300>();
            }
        }

        /// <summary>
        /// Method para gerar histórico de registros 1300 não utilizados em determinada apuração; Além de servir como histórico para empresa,
        /// isso foi feito para que se o vínculo de natureza de receita fosse modificado para 'Receita Não Cumulativa', os registros
        /// 1300 por ventura estarem assinalados como utilizados pelo tipo Receita Cumulativa não poderão ser utilizados.
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="tipoRetencao"></param>
        private void GerarHistoricoRetencaoNaoUsada(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            // Records of this nature kept out of the offset (UtilizarRetencaoApuracao false) get a
            // usage row with zero used.
            contribStore.PisCofins1300Records.Where(c => c.NaturezaReceitaId == (int)tipoRetencao && !c.UtilizarRetencaoApuracao).ToList()
                .ForEach(c => SalvarRetencaoUsada(c, contribStore.PisCofinsSetting, decimal.Zero));
        }

        public void AtualizarValoresRetencaoPIS(PisCofins1300 pisCofins1300, decimal valorUtilizado, PisCofinsSetting pisCofinsSetting)
        {
            // Marks the record as modified before Update, as the store expects.
            pisCofins1300.StateRecord = eState.Modified;
            pisCofins1300.ValorRetencaoDeduzida += valorUtilizado;
            // The balance is recomputed from all four amounts instead of being decremented. For
            // example, total 100, deducted 40 and the other two at 0 give 60.
            pisCofins1300.SaldoRetencao = pisCofins1300.ValorTotalRetencao - pisCofins1300.ValorRetencaoDeduzida - pisCofins1300.ValorRetencaoUtilizadaRestituicao - pisCofins1300.ValorRetencaoDeclaracaoCompensacao;
            // Stamps which setting consumed the balance; RestaurarRetencoes later finds these
            // records through this column.
            pisCofins1300.PisCofinsSettingIdUsouRetencao = pisCofinsSetting.Id;
            pisCofins1300.Update();

            // Logs the use after the update, so the row sees the new balance and deduction.
            SalvarRetencaoUsada(pisCofins1300, pisCofinsSetting, valorUtilizado);
            // Once a real amount is logged, zero-value placeholder rows for this record in this
            // period are deleted.
            RemoverRetencaoUsadaComValorZerado(pisCofins1300, pisCofinsSetting);
        }

        public void SalvarRetencaoUsada(PisCofins1300 pisCofins1300, PisCofinsSetting pisCofinsSetting, decimal valorUtilizado)
        {
            // Builds one usage row per call; calling it twice for the same record and period gives
            // two rows.
            var retencaoUsadaNestePeriodo = DBTaxOne.CreateObject<PisCofins1300RetencaoUsada>();
            retencaoUsadaNestePeriodo.EntidadeId = pisCofins1300.EntidadeId;
            retencaoUsadaNestePeriodo.PisCofins1300Id = pisCofins1300.Id;
            retencaoUsadaNestePeriodo.PisCofinsSettingId = pisCofins1300.PisCofinsSettingId;
            retencaoUsadaNestePeriodo.PeriodoUsoRetencao = pisCofinsSetting.DataInicial;
            retencaoUsadaNestePeriodo.RetencaoUtilizada = valorUtilizado;
            // Called after the balance was lowered, so adding the amount back gives the balance
            // before this use. For example, 60 + 40 = 100.
            retencaoUsadaNestePeriodo.RetencaoAnterior = pisCofins1300.SaldoRetencao + valorUtilizado;
            // Balance carried to the next period. With nothing deducted it is the balance;
            // otherwise it is total minus deducted. For example, 100 - 40 = 60.
            retencaoUsadaNestePeriodo.RetencaoPeriodoSeguinte = pisCofins1300.ValorRetencaoDeduzida == decimal.Zero
                ? pisCofins1300.SaldoRetencao
                : pisCofins1300.ValorTotalRetencao - pisCofins1300.ValorRetencaoDeduzida;

            DBTaxOne.Save(retencaoUsadaNestePeriodo);
        }

        private void RemoverRetencaoUsadaComValorZerado(PisCofins1300 pisCofins1300, PisCofinsSetting pisCofinsSetting)
        {
            // Only zero-value rows of this record dated at the current period start are removed.
            ObterRetencaoUsadaPIS(pisCofins1300Id: pisCofins1300.Id)
                .Where(c => c.PeriodoUsoRetencao == pisCofinsSetting.DataInicial && c.RetencaoUtilizada == decimal.Zero)
                .ToList().ForEach(c => c.Remove());
            
        }

        private decimal UtilizarRetencaoPeriodoAtual(IContribStore contribStore, decimal valorContribuicaoPIS, decimal valorUsado, NaturezaReceitaEnum tipoRetencao)
        {
            decimal valorRetencaoUsada = decimal.Zero;
            // saldoRetencao here is the part of the contribution still uncovered, never negative.
            // For example, 100 - 30 = 70.
            decimal saldoRetencao = valorUsado > valorContribuicaoPIS ? decimal.Zero : valorContribuicaoPIS - valorUsado;
            // The F600 list comes sorted by NaturezaRetencaoId, and GroupBy keeps first-appearance
            // order, so groups run in ascending retention nature.
            foreach(var registroF600AgrupadoPorNatureza in ObterRegistrosF600PeloTipoRetencao(contribStore, tipoRetencao).GroupBy(c => c.NaturezaRetencaoId).ToList())
            {
                // Returns as soon as the contribution is covered; later groups add nothing.
                if(saldoRetencao == decimal.Zero) return valorRetencaoUsada;
                // Each group gives the lesser of its withheld PIS sum and what is left. For groups
                // of 50 and 40 with 70 left, this gives 50, then 20.
                var valorUtilizado = registroF600AgrupadoPorNatureza.Sum(c => c.ValorPisRetido) <= saldoRetencao
                  ? registroF600AgrupadoPorNatureza.Sum(c => c.ValorPisRetido) : saldoRetencao;
                
                valorRetencaoUsada += valorUtilizado;
                saldoRetencao -= valorUtilizado;
            }

            return valorRetencaoUsada;
        }

        private List<PisCofinsF600> ObterRegistrosF600PeloTipoRetencao(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            // Matches F600 records on their NaturezaReceitaEnum. The combined nature takes them
            // all, and other values give an empty list.
            switch(tipoRetencao)
            {
                case NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa:
                    return contribStore.F600Records.Where(c => c.NaturezaReceitaEnum == NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa).OrderBy(c => c.NaturezaRetencaoId).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativa:
                    return contribStore.F600Records.Where(c => c.NaturezaReceitaEnum == NaturezaReceitaEnum.ReceitaNaturezaCumulativa).OrderBy(c => c.NaturezaRetencaoId).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa:
                    return contribStore.F600Records.OrderBy(c => c.NaturezaRetencaoId).ToList();
                default:
                    return new List<PisCofinsF600>();
            }
        }

        /// <param name="contribStore"></param>
        /// <param name="valorRetencaoUsadoPeriodo"></param>
        /// <param name="valorContribuicaoPIS"></param>
        private void GerarRegistro1300NoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoPIS, NaturezaReceitaEnum naturezaReceita)
        {
            // Uses the same F600 selection as UtilizarRetencaoPeriodoAtual, so the records built
            // here match the amounts spent there.
            var registrosF600PorTipoRetencao = ObterRegistrosF600PeloTipoRetencao(contribStore, naturezaReceita);
            var valorRetencaoF600 = registrosF600PorTipoRetencao.Sum(c => c.ValorPisRetido);
            
            // No records are built when the contribution is larger than the total F600
            // withholding. For example, with a contribution of 100 and F600 of 80 it returns at
            // once.
            if(valorContribuicaoPIS > valorRetencaoF600) return;

            // One 1300 record per pair of retention nature and revenue nature, ordered by
            // retention nature.
            var registroF600AgrupadoPorNatureza = registrosF600PorTipoRetencao
                .GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId }).OrderBy(c => c.Key.NaturezaRetencaoId).ToList();
           
            foreach(var grupo in registroF600AgrupadoPorNatureza)
            {
                var pisCofins1300 = DBTaxOne.CreateObject<PisCofins1300>();
                pisCofins1300.EntidadeId = contribStore.PisCofinsSetting.EntidadeId;
                pisCofins1300.PisCofinsSettingId = contribStore.PisCofinsSetting.Id;
                pisCofins1300.Periodo = contribStore.PisCofinsSetting.DataInicial;
                pisCofins1300.IndicadorRetencaoFonte = grupo.Key.NaturezaRetencaoId;
                var valorTotalRetencao = grupo.Sum(c => c.ValorPisRetido);
                pisCofins1300.ValorTotalRetencao = valorTotalRetencao;
                // Spreads the amount used this period across groups in order, each capped at its
                // own total.
                pisCofins1300.ValorRetencaoDeduzida = valorRetencaoUsadoPeriodo >= valorTotalRetencao ? valorTotalRetencao : valorRetencaoUsadoPeriodo;
                pisCofins1300.ValorRetencaoUtilizadaRestituicao = decimal.Zero;
                pisCofins1300.ValorRetencaoDeclaracaoCompensacao = decimal.Zero;
                pisCofins1300.SaldoRetencao = pisCofins1300.ValorTotalRetencao - pisCofins1300.ValorRetencaoDeduzida - pisCofins1300.ValorRetencaoUtilizadaRestituicao - pisCofins1300.ValorRetencaoDeclaracaoCompensacao;
                pisCofins1300.GeradoAutomatico = true;
                pisCofins1300.RetencaoPeriodoAnterior = false;
                pisCofins1300.NaturezaReceitaId = grupo.Key.NaturezaReceitaId;
                pisCofins1300.UtilizarRetencaoApuracao = true;
                DBTaxOne.Save(pisCofins1300);
                // Added to the in-memory list as well, so later steps in the same run, such as
                // Existe1300NoPeriodo, can see it.
                contribStore.PisCofins1300Records.Add(pisCofins1300);
                
                // Logs the deduction as this period's use of the new record; a deduction of zero
                // still writes a row.
                SalvarRetencaoUsada(pisCofins1300, contribStore.PisCofinsSetting, pisCofins1300.ValorRetencaoDeduzida);
                // Carries the rest to the next group, never below zero. With 70 used and groups of
                // 50 and 40, the first deducts 50 with balance 0, the second deducts 20 with
                // balance 20.
                valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida > decimal.Zero ? valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida : decimal.Zero;
            }
        }

        /// <summary>
        /// Unlike GerarRegistro1300NoPeriodo, there is no check against the F600 total. Callers
        /// pass zero, so every group is saved with its full total as balance.
        /// </summary>
        private void GerarRegistro1300ComValorZeroDeRetencaoUsadoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoPIS, NaturezaReceitaEnum naturezaReceita)
        {
            var registroF600AgrupadoPorNatureza = ObterRegistrosF600PeloTipoRetencao(contribStore, naturezaReceita)
                .GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId }).OrderBy(c => c.Key.NaturezaRetencaoId).ToList();

            foreach(var grupo in registroF600AgrupadoPorNatureza)
            {
                var pisCofins1300 = DBTaxOne.CreateObject<PisCofins1300>();
                pisCofins1300.EntidadeId = contribStore.PisCofinsSetting.EntidadeId;
                pisCofins1300.PisCofinsSettingId = contribStore.PisCofinsSetting.Id;
                pisCofins1300.Periodo = contribStore.PisCofinsSetting.DataInicial;
                pisCofins1300.IndicadorRetencaoFonte = grupo.Key.NaturezaRetencaoId;
                var valorTotalRetencao = grupo.Sum(c => c.ValorPisRetido);
                pisCofins1300.ValorTotalRetencao = valorTotalRetencao;
                pisCofins1300.ValorRetencaoDeduzida = valorRetencaoUsadoPeriodo >= valorTotalRetencao ? valorTotalRetencao : valorRetencaoUsadoPeriodo;
                pisCofins1300.ValorRetencaoUtilizadaRestituicao = decimal.Zero;
                pisCofins1300.ValorRetencaoDeclaracaoCompensacao = decimal.Zero;
                pisCofins1300.SaldoRetencao = pisCofins1300.ValorTotalRetencao - pisCofins1300.ValorRetencaoDeduzida - pisCofins1300.ValorRetencaoUtilizadaRestituicao - pisCofins1300.ValorRetencaoDeclaracaoCompensacao;
                pisCofins1300.GeradoAutomatico = true;
                pisCofins1300.RetencaoPeriodoAnterior = false;
                pisCofins1300.NaturezaReceitaId = grupo.Key.NaturezaReceitaId;
                pisCofins1300.UtilizarRetencaoApuracao = true;
                DBTaxOne.Save(pisCofins1300);
                contribStore.PisCofins1300Records.Add(pisCofins1300);

                SalvarRetencaoUsada(pisCofins1300, contribStore.PisCofinsSetting, pisCofins1300.ValorRetencaoDeduzida);
                valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida > decimal.Zero ? valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida : decimal.Zero;
            }
        }

        /// <summary>
        /// Registros gerados automaticamente pelo programa.
        /// </summary>
        /// <param name="pisCofinsSetting"></param>
        public List<PisCofins1300> ObterRegistros1300GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            // Returns only records this class created for the period: generated, but not carried
            // over from an earlier period.
            PisCofins1300 registroGetType = DBTaxOne.CreateObject<PisCofins1300>();
            TableQuery tableQuery = new TableQuery(registroGetType);
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.GeradoAutomatico], eCondition.Equal, true));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.RetencaoPeriodoAnterior], eCondition.Equal, false));

            return registroGetType.FillCollection<PisCofins1300>(tableQuery).ToList();
        }

        public List<PisCofins1300> ObterRetencoesAnterioresDisponiveisNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1300Registro = DBTaxOne.CreateObject<PisCofins1300>();
            var tableQuery = new TableQuery(pisCofins1300Registro);
            tableQuery.Where.Add(new QueryParam(pisCofins1300Registro.Collumns[PisCofins1300.Name.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(pisCofins1300Registro.Collumns[PisCofins1300.Name.SaldoRetencao], eCondition.GreaterThan, decimal.Zero));
            tableQuery.Where.Add(new QueryParam(pisCofins1300Registro.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            // Oldest period first, unlike the other balance queries in this class.
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(pisCofins1300Registro.Collumns[PisCofins1300.Name.Periodo]), eOrder.Crescente));

            return pisCofins1300Registro.FillCollection<PisCofins1300>(tableQuery);
        }

        private void RemoverRegistro1300(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            // Loaded from the database by setting Id, then narrowed to the nature being worked
            // out.
            var registros1300GeradosAutomaticamente = ObterRegistros1300GeradosAutomaticamente(contribStore.PisCofinsSetting);
            
            // The cumulative nature keeps cumulative records; every other value keeps the
            // non-cumulative ones.
            if(tipoRetencao == NaturezaReceitaEnum.ReceitaNaturezaCumulativa)
                registros1300GeradosAutomaticamente = registros1300GeradosAutomaticamente.Registros1300Cumulativos().ToList();
            else
                registros1300GeradosAutomaticamente = registros1300GeradosAutomaticamente.Registros1300NaoCumulativos();

            // Deletes in the database. The ids are still read from these objects below, to clear
            // their usage rows.
            registros1300GeradosAutomaticamente.ForEach(c => c.Remove());
            if(!registros1300GeradosAutomaticamente.Any()) return;

            var idsRegistros1300ParaRemover = registros1300GeradosAutomaticamente.Select(c => c.Id).ToArray();

            // Deletes the usage rows of the removed records that match contribStore.DataInicio.
            ObterRetencaoUsadaPIS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.DataInicio && idsRegistros1300ParaRemover.Contains(c.PisCofins1300Id)).ToList().ForEach(c => c.Remove());

            // Drops every current-period record from the in-memory list, whatever its nature, so
            // it matches the database before new records are added.
            foreach(var registroMesAtual in contribStore.PisCofins1300Records.Where(c => c.Periodo == contribStore.PisCofinsSetting.DataInicial).ToList())
            {
                contribStore.PisCofins1300Records.Remove(registroMesAtual);
            }
        }

        public void RestaurarRetencoes(IContribStore contribStore)
        {
            // Same restoring as RestaurarRetencoesUsadas, but without a nature filter, and the
            // records come from the database instead of the store.
            var retencoesUsadasNoPeriodo = ObterRetencaoUsadaPIS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();
            var idsRetencoesUsadas = retencoesUsadasNoPeriodo.Select(c => c.PisCofins1300Id).ToArray();

            // Only carried-over records whose balance this setting consumed
            // (PisCofinsSettingIdUsouRetencao) and that have a usage row this period.
            foreach(var registro1300 in ObterRegistros1300ParaRestaurarRetencao(contribStore.PisCofinsSetting).Where(c => idsRetencoesUsadas.Contains(c.Id)).ToList())
            {
                var retencoesUsadasNoRegistro1300NestePeriodo = retencoesUsadasNoPeriodo.Where(c => c.PisCofins1300Id == registro1300.Id).ToList();
                RestaurarRetencoesUsada(registro1300, retencoesUsadasNoRegistro1300NestePeriodo.Sum(c => c.RetencaoUtilizada));
                retencoesUsadasNoRegistro1300NestePeriodo.ForEach(c => RemoverRetencaoUsada(c));
            }
        }

        /// <summary>
        /// Matches records whose PisCofinsSettingIdUsouRetencao was stamped by
        /// AtualizarValoresRetencaoPIS for this setting.
        /// </summary>
        public List<PisCofins1300> ObterRegistros1300ParaRestaurarRetencao(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1300 registroGetType = DBTaxOne.CreateObject<PisCofins1300>();
            TableQuery tableQuery = new TableQuery(registroGetType);
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.PisCofinsSettingIdUsouRetencao], eCondition.Equal, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registroGetType.Collumns[PisCofins1300.Name.RetencaoPeriodoAnterior], eCondition.Equal, true));

            return registroGetType.FillCollection<PisCofins1300>(tableQuery);
        }

        /// <summary>
        /// Método para caso ocorra situação de não poder gerar registro 1300, mas tenha geração no 1500.
        /// Ex: Geração de 1300 nas receitas Cumulativa e Não Cumulativa; 1500 nas receitas 'Não Cumulativa e Cumulativa'
        /// </summary>
        /// <param name="contribStore"></param>
        /// <param name="tipoRetencao"></param>
        /// <param name="valorContribuicaoPIS"></param>
        private void GerarRetencaoPISNaoUtilizada(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao, decimal valorContribuicaoPIS)
        {
            // Every in-memory record of this nature gets a zero-usage row for the period, even if
            // it was not used.
            contribStore.PisCofins1300Records.Where(c => c.NaturezaReceitaId == (int)tipoRetencao).ToList()
                .ForEach(c =>
                {
                    SalvarRetencaoUsada(c, contribStore.PisCofinsSetting, decimal.Zero);
                });

            // With both amounts zero the F600 check passes whenever the F600 total is not
            // negative, so current-period records are built with nothing deducted.
            GerarRegistro1300NoPeriodo(contribStore, decimal.Zero, valorContribuicaoPIS, tipoRetencao);
        }


        #region Dupla Incidencia Tributaria
        /// <summary>
        /// Called once per revenue nature, but both natures share one pool of 1300 records and F600
        /// withholdings.
        /// </summary>
        private decimal ObterValorRetencaoDuplaIncidenciaTributaria(IContribStore contribStore, decimal valorContribuicaoPIS, NaturezaReceitaEnum naturezaReceita)
        {
            // Only the non-cumulative call restores and removes. A call for another nature keeps
            // the records and usage rows already in the store and database.
            if(naturezaReceita == NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa)
            {
                RestaurarRetencoesUsadasDuplaIncidencia(contribStore);
                RemoverRegistro1300DuplaIncidencia(contribStore);
            }
            

            // Zero-contribution case: no balance is spent, and GerarRetencaoPISNaoUtilizada is
            // called with the nature as passed.
            if(valorContribuicaoPIS == decimal.Zero)
            {
                GerarRetencaoPISNaoUtilizada(contribStore, naturezaReceita, valorContribuicaoPIS);
                return decimal.Zero;
            }

            // Spends older balances of both natures together, newest period first.
            var valorRetencaoUsadaAnterior = UtilizarRetencaoPISAnterioresDuplaIncidencia(contribStore, valorContribuicaoPIS);
            if(valorRetencaoUsadaAnterior >= valorContribuicaoPIS)
            {
                // Covered case: only retention natures with no current-period record yet get one,
                // and nothing is deducted from it.
                GerarRegistro1300DuplaIncidenciaComValorZeroDeRetencaoUsadoPeriodo(contribStore, decimal.Zero, valorContribuicaoPIS);
                return valorRetencaoUsadaAnterior;
            }

            // Groups that already have a current-period record, for example from the other
            // nature's call, are skipped when spending.
            var valorRetencaoUsadaPeriodo = UtilizarRetencaoPeriodoAtualDuplaIncidencia(contribStore, valorContribuicaoPIS, valorRetencaoUsadaAnterior);
            GerarRegistro1300DuplaIncidenciaNoPeriodo(contribStore, valorRetencaoUsadaPeriodo, valorContribuicaoPIS);

            return valorRetencaoUsadaAnterior + valorRetencaoUsadaPeriodo;
        }

        public void RestaurarRetencoesUsadasDuplaIncidencia(IContribStore contribStore)
        {
            var retencoesUsadasNoPeriodo = ObterRetencaoUsadaPIS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();
            var idsRetencoesUsadas = retencoesUsadasNoPeriodo.Select(c => c.PisCofins1300Id).ToArray();

            // Unlike RestaurarRetencoesUsadas, there is no nature filter, so uses of both natures
            // in this period are given back.
            foreach(var registro1300 in contribStore.PisCofins1300Records.Where(c => idsRetencoesUsadas.Contains(c.Id)).ToList())
            {
                var retencoesUsadasNoRegistro1300NestePeriodo = retencoesUsadasNoPeriodo.Where(c => c.PisCofins1300Id == registro1300.Id && c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();
                RestaurarRetencoesUsada(registro1300, retencoesUsadasNoRegistro1300NestePeriodo.Sum(c => c.RetencaoUtilizada));
                retencoesUsadasNoRegistro1300NestePeriodo.ForEach(c => RemoverRetencaoUsada(c));
            }
        }

        private void RemoverRegistro1300DuplaIncidencia(IContribStore contribStore)
        {
            var registros1300GeradosAutomaticamente = ObterRegistros1300GeradosAutomaticamente(contribStore.PisCofinsSetting);
            // Removes every generated record of the setting, with no nature filter, because the
            // dual path rebuilds both natures together.
            registros1300GeradosAutomaticamente.ForEach(c => c.Remove());
            if(!registros1300GeradosAutomaticamente.Any()) return;

            var idsRegistros1300ParaRemover = registros1300GeradosAutomaticamente.Select(c => c.Id).ToArray();
            ObterRetencaoUsadaPIS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.DataInicio && idsRegistros1300ParaRemover.Contains(c.PisCofins1300Id)).ToList().ForEach(c => c.Remove());

            foreach(var registroMesAtual in contribStore.PisCofins1300Records.Where(c => c.Periodo == contribStore.PisCofinsSetting.DataInicial).ToList())
            {
                contribStore.PisCofins1300Records.Remove(registroMesAtual);
            }
        }

        private decimal UtilizarRetencaoPISAnterioresDuplaIncidencia(IContribStore contribStore, decimal valorContribuicaoPIS)
        {
            decimal valorRetencaoUsada = decimal.Zero;

            // The combined nature selects every record with a positive balance that is allowed in
            // the offset.
            var registros1300Anteriores = ObterRegistros1300PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa);
            foreach(var registro1300Anterior in registros1300Anteriores)
            {
                if(valorRetencaoUsada >= valorContribuicaoPIS) break;

                var saldoRetencao = registro1300Anterior.SaldoRetencao;
                var valorUtilizado = saldoRetencao <= valorContribuicaoPIS - valorRetencaoUsada ? saldoRetencao : valorContribuicaoPIS - valorRetencaoUsada;

                AtualizarValoresRetencaoPIS(registro1300Anterior, valorUtilizado, contribStore.PisCofinsSetting);
                valorRetencaoUsada += valorUtilizado;
            }

            // Logs zero-usage rows for every excluded record, whatever its nature.
            GerarHistoricoRetencaoNaoUsadaDuplaIncidencia(contribStore);
            return valorRetencaoUsada;
        }

        private void GerarHistoricoRetencaoNaoUsadaDuplaIncidencia(IContribStore contribStore)
        {
            // Each record with UtilizarRetencaoApuracao false gets a row with zero used for the
            // period.
            contribStore.PisCofins1300Records.Where(c => !c.UtilizarRetencaoApuracao).ToList()
                .ForEach(c =>
                {
                    SalvarRetencaoUsada(c, contribStore.PisCofinsSetting, decimal.Zero);
                });
        }

        private void GerarRegistro1300DuplaIncidenciaComValorZeroDeRetencaoUsadoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoPIS)
        {
            var registroF600AgrupadoPorNatureza = ObterRegistrosF600PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa)
                .GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId }).OrderBy(c => c.Key.NaturezaRetencaoId).ToList();

            foreach(var grupo in registroF600AgrupadoPorNatureza)
            {
                // Skips retention natures that already have a record for this period, so the
                // second nature's call does not make duplicates.
                if(!Existe1300NoPeriodo(contribStore, grupo.Key.NaturezaRetencaoId))
                {
                    var pisCofins1300 = DBTaxOne.CreateObject<PisCofins1300>();
                    pisCofins1300.EntidadeId = contribStore.PisCofinsSetting.EntidadeId;
                    pisCofins1300.PisCofinsSettingId = contribStore.PisCofinsSetting.Id;
                    pisCofins1300.Periodo = contribStore.PisCofinsSetting.DataInicial;
                    pisCofins1300.IndicadorRetencaoFonte = grupo.Key.NaturezaRetencaoId;
                    var valorTotalRetencao = grupo.Sum(c => c.ValorPisRetido);
                    pisCofins1300.ValorTotalRetencao = valorTotalRetencao;
                    pisCofins1300.ValorRetencaoDeduzida = valorRetencaoUsadoPeriodo >= valorTotalRetencao ? valorTotalRetencao : valorRetencaoUsadoPeriodo;
                    pisCofins1300.ValorRetencaoUtilizadaRestituicao = decimal.Zero;
                    pisCofins1300.ValorRetencaoDeclaracaoCompensacao = decimal.Zero;
                    pisCofins1300.SaldoRetencao = pisCofins1300.ValorTotalRetencao - pisCofins1300.ValorRetencaoDeduzida - pisCofins1300.ValorRetencaoUtilizadaRestituicao - pisCofins1300.ValorRetencaoDeclaracaoCompensacao;
                    pisCofins1300.GeradoAutomatico = true;
                    pisCofins1300.RetencaoPeriodoAnterior = false;
                    pisCofins1300.NaturezaReceitaId = grupo.Key.NaturezaReceitaId;
                    pisCofins1300.UtilizarRetencaoApuracao = true;
                    DBTaxOne.Save(pisCofins1300);
                    contribStore.PisCofins1300Records.Add(pisCofins1300);

                    SalvarRetencaoUsada(pisCofins1300, contribStore.PisCofinsSetting, pisCofins1300.ValorRetencaoDeduzida);
                    valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida > decimal.Zero ? valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida : decimal.Zero;
                }
            }
        }

        private void GerarRegistro1300DuplaIncidenciaNoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoPIS)
        {
            var registrosF600PorTipoRetencao = ObterRegistrosF600PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa);
            var valorRetencaoF600 = registrosF600PorTipoRetencao.Sum(c => c.ValorPisRetido);

            if(valorContribuicaoPIS > valorRetencaoF600) return;

            var registroF600AgrupadoPorNatureza = registrosF600PorTipoRetencao.GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId }).OrderBy(c => c.Key.NaturezaRetencaoId).ToList();

            foreach(var grupo in registroF600AgrupadoPorNatureza)
            {
                // Same duplicate guard as in the covered case; groups already built in this period
                // are not built again.
                if(!Existe1300NoPeriodo(contribStore, grupo.Key.NaturezaRetencaoId))
                {
                    var pisCofins1300 = DBTaxOne.CreateObject<PisCofins1300>();
                    pisCofins1300.EntidadeId = contribStore.PisCofinsSetting.EntidadeId;
                    pisCofins1300.PisCofinsSettingId = contribStore.PisCofinsSetting.Id;
                    pisCofins1300.Periodo = contribStore.PisCofinsSetting.DataInicial;
                    pisCofins1300.IndicadorRetencaoFonte = grupo.Key.NaturezaRetencaoId;
                    var valorTotalRetencao = grupo.Sum(c => c.ValorPisRetido);
                    pisCofins1300.ValorTotalRetencao = valorTotalRetencao;
                    pisCofins1300.ValorRetencaoDeduzida = valorRetencaoUsadoPeriodo >= valorTotalRetencao ? valorTotalRetencao : valorRetencaoUsadoPeriodo;
                    pisCofins1300.ValorRetencaoUtilizadaRestituicao = decimal.Zero;
                    pisCofins1300.ValorRetencaoDeclaracaoCompensacao = decimal.Zero;
                    pisCofins1300.SaldoRetencao = pisCofins1300.ValorTotalRetencao - pisCofins1300.ValorRetencaoDeduzida - pisCofins1300.ValorRetencaoUtilizadaRestituicao - pisCofins1300.ValorRetencaoDeclaracaoCompensacao;
                    pisCofins1300.GeradoAutomatico = true;
                    pisCofins1300.RetencaoPeriodoAnterior = false;
                    pisCofins1300.NaturezaReceitaId = grupo.Key.NaturezaReceitaId;
                    pisCofins1300.UtilizarRetencaoApuracao = true;
                    DBTaxOne.Save(pisCofins1300);
                    contribStore.PisCofins1300Records.Add(pisCofins1300);

                    SalvarRetencaoUsada(pisCofins1300, contribStore.PisCofinsSetting, pisCofins1300.ValorRetencaoDeduzida);
                    valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida > decimal.Zero ? valorRetencaoUsadoPeriodo - pisCofins1300.ValorRetencaoDeduzida : decimal.Zero;
                }
            }
        }

        private decimal UtilizarRetencaoPeriodoAtualDuplaIncidencia(IContribStore contribStore, decimal valorContribuicaoPIS, decimal valorUsado)
        {
            decimal valorRetencaoUsada = decimal.Zero;
            decimal saldoRetencao = valorUsado > valorContribuicaoPIS ? decimal.Zero : valorContribuicaoPIS - valorUsado;
            foreach(var registroF600AgrupadoPorNatureza in ObterRegistrosF600PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa)
                .GroupBy(c => c.NaturezaRetencaoId).ToList())
            {
                // A group that already has a current-period record is skipped and adds nothing to
                // the amount used.
                if(!Existe1300NoPeriodo(contribStore, registroF600AgrupadoPorNatureza.Key))
                {
                    if(saldoRetencao == decimal.Zero) return valorRetencaoUsada;
                    var valorUtilizado = registroF600AgrupadoPorNatureza.Sum(c => c.ValorPisRetido) <= saldoRetencao
                        ? registroF600AgrupadoPorNatureza.Sum(c => c.ValorPisRetido) : saldoRetencao;

                    valorRetencaoUsada += valorUtilizado;
                    saldoRetencao -= valorUtilizado;
                }
            }

            return valorRetencaoUsada;
        }

        /// <summary>
        /// True when the in-memory list holds a record for the current period start whose
        /// IndicadorRetencaoFonte equals the given id.
        /// </summary>
        private bool Existe1300NoPeriodo(IContribStore contribStore, int naturezaReceitaId)
        {
            return contribStore.PisCofins1300Records.Where(c => c.Periodo == contribStore.PisCofinsSetting.DataInicial && c.IndicadorRetencaoFonte == naturezaReceitaId).Any();
        }
        #endregion
    }
}
