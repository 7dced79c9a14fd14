/*
 * Tracks COFINS withheld at source as PisCofins1700 balance rows, with one
 * PisCofins1700RetencaoUsada row for each use, and deducts those balances from a period's
 * contribution. ObterValorRetencaoCOFINS is the main entry point. It first undoes the usage dated
 * at the setting's DataInicial and deletes this period's generated rows. It then takes balances
 * from earlier 1700 records, newest period first. If the contribution is still not covered, it
 * takes current F600 withholdings and writes a new 1700 row for each withholding group, with a
 * usage row for each. Every step writes through DBGaldeZa and also keeps
 * contribStore.PisCofins1700Records in step, so both must be passed consistently. Other public
 * helpers copy open balances from a credit setting into a new setting, and remove those copies
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// No fields are declared, so an instance holds no state. Every method works only through
    /// DBGaldeZa, the entity methods (FillCollection, Save, Update, Add, Remove) and the
    /// IContribStore it is given.
    /// </summary>
    public class ControleRetencaoCOFINSServico
    {
        /// <summary>
        /// Loads open balances to carry into a new setting. Rows are matched by entity, by
        /// SaldoRetencao greater than zero, and by the id held in PisCofinsSettingIdCredito rather
        /// than the setting's own Id. The oldest Periodo comes first.
        /// </summary>
        public List<PisCofins1700> ObterRetencoesAnterioresCOFINS(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1700 pisCofins1700 = DBGaldeZa.CreateObject<PisCofins1700>();
            TableQuery tableQuery       = new TableQuery(pisCofins1700, false);
            
            tableQuery.Where.Add(new QueryParam(pisCofins1700.Collumns[PisCofins1700.Name.EntidadeId], eCondition.Equals, pisCofinsSetting.EntidadeId));
            // The decimal literal 0m matches the balance column type, and the strict Greater
            // leaves out rows whose balance is zero or negative.
            tableQuery.Where.Add(new QueryParam(pisCofins1700.Collumns[PisCofins1700.Name.SaldoRetencao], eCondition.Greater, 0m));
            tableQuery.Where.Add(new QueryParam(pisCofins1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.PisCofinsSettingIdCredito));
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(pisCofins1700.Collumns[PisCofins1700.Name.Periodo]), eOrder.Ascending));
                        
            return pisCofins1700.FillCollection<PisCofins1700>(tableQuery);
        }

        /// <summary>
        /// Creates one new row in this setting for each open balance found, then copies that source
        /// row's usage history onto the new row. Nothing here checks for copies made earlier, so
        /// calling it twice for one setting writes a second set.
        /// RemoverRetencoesPeriodoAnteriorCOFINS deletes the setting's generated rows, copies
        /// included.
        /// </summary>
        public void CarregarRetencaoCOFINS(PisCofinsSetting pisCofinsSetting)
        {
            List<PisCofins1700> registros1700Anteriores = ObterRetencoesAnterioresCOFINS(pisCofinsSetting);

            foreach (PisCofins1700 registro1700 in registros1700Anteriores)
            {
                PisCofins1700 pisCofins1700 = DBGaldeZa.CreateObject<PisCofins1700>();
                // The copy is saved before its usage rows are built, because those rows take their
                // PisCofins1700Id from the copy.
                Adicionar1700Anterior(pisCofinsSetting, registro1700, pisCofins1700);

                // The lookup filters only by the source row's Id, not by setting, so usage rows
                // from every period and setting that refer to the source are copied.
                var retencoesUsadas         = ObterRetencaoUsadaCOFINS(null, registro1700.Id);
                AdicionarRetencaoUsadaAnteriormente(retencoesUsadas, pisCofinsSetting, pisCofins1700);
            }
        }

        /// <summary>
        /// Copies the amounts unchanged. PisCofinsSettingId now points at the current setting,
        /// while Periodo keeps the period the withholding came from, which the Periodo orderings
        /// later rely on.
        /// </summary>
        private void Adicionar1700Anterior(PisCofinsSetting pisCofinsSetting, PisCofins1700 registro1700, PisCofins1700 registro1700ApuracaoAtual)
        {
            registro1700ApuracaoAtual.EntidadeId                        = pisCofinsSetting.EntidadeId;
            registro1700ApuracaoAtual.PisCofinsSettingId                = pisCofinsSetting.Id;
            registro1700ApuracaoAtual.IndicadorRetencaoFonte            = registro1700.IndicadorRetencaoFonte;
            registro1700ApuracaoAtual.Periodo                           = registro1700.Periodo;
            registro1700ApuracaoAtual.ValorTotalRetencao                = registro1700.ValorTotalRetencao;
            registro1700ApuracaoAtual.ValorRetencaoDeduzida             = registro1700.ValorRetencaoDeduzida;
            registro1700ApuracaoAtual.ValorRetencaoUtilizadaRestituicao = registro1700.ValorRetencaoUtilizadaRestituicao;
            registro1700ApuracaoAtual.ValorRetencaoDeclaracaoCompensacao= registro1700.ValorRetencaoDeclaracaoCompensacao;
            registro1700ApuracaoAtual.SaldoRetencao                     = registro1700.SaldoRetencao;
            registro1700ApuracaoAtual.GeradoAutomatico                  = true;
            // Carried copies have RetencaoPeriodoAnterior true.
            // ObterRegistros1700GeradosAutomaticamente asks for false, so resetting the current
            // period's calculation never deletes these copies.
            registro1700ApuracaoAtual.RetencaoPeriodoAnterior           = true;
            registro1700ApuracaoAtual.NaturezaReceitaId                 = registro1700.NaturezaReceitaId;

            DBGaldeZa.Save(registro1700ApuracaoAtual);
        }

        /// <summary>
        /// Both filters are optional. With no setting and an Id of 0 the query has no conditions
        /// and returns every usage row, so an Id of 0 cannot be used as a real filter. For example,
        /// (null, 42) returns the usage rows of record 42 from all settings and periods.
        /// </summary>
        public List<PisCofins1700RetencaoUsada> ObterRetencaoUsadaCOFINS(PisCofinsSetting pisCofinsSetting = null, int pisCofins1700Id = 0)
        {
            PisCofins1700RetencaoUsada retencaoUsada = DBGaldeZa.CreateObject<PisCofins1700RetencaoUsada>();

            TableQuery tableQuery = new TableQuery(retencaoUsada, false);

            if (pisCofinsSetting != null)
            {
                tableQuery.Where.Add(new QueryParam(retencaoUsada.Collumns[PisCofins1700RetencaoUsada.FieldsName.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.Id));
            }

            if (pisCofins1700Id != 0)
            {
                tableQuery.Where.Add(new QueryParam(retencaoUsada.Collumns[PisCofins1700RetencaoUsada.FieldsName.PisCofins1700Id], eCondition.Equals, pisCofins1700Id));
            }

            return retencaoUsada.FillCollection<PisCofins1700RetencaoUsada>(tableQuery).ToList();
        }

        /// <summary>
        /// Rewrites each old usage row so it belongs to the current setting and the new copy,
        /// keeping its period and amounts. It persists through the entity's Add rather than
        /// DBGaldeZa.Save.
        /// </summary>
        private void AdicionarRetencaoUsadaAnteriormente(List<PisCofins1700RetencaoUsada> pisCofins1700Retencoes, PisCofinsSetting pisCofinsSetting, PisCofins1700 pisCofins1700)
        {
            foreach (PisCofins1700RetencaoUsada retencaoUsada in pisCofins1700Retencoes)
            {
                PisCofins1700RetencaoUsada pisCofins1700RetencaoUsada = DBGaldeZa.CreateObject<PisCofins1700RetencaoUsada>();
                pisCofins1700RetencaoUsada.EntidadeId                 = pisCofinsSetting.EntidadeId;
                pisCofins1700RetencaoUsada.PisCofinsSettingId         = pisCofinsSetting.Id;
                pisCofins1700RetencaoUsada.PisCofins1700Id            = pisCofins1700.Id;
                pisCofins1700RetencaoUsada.PeriodoUsoRetencao         = retencaoUsada.PeriodoUsoRetencao;
                pisCofins1700RetencaoUsada.RetencaoUtilizada          = retencaoUsada.RetencaoUtilizada;
                pisCofins1700RetencaoUsada.RetencaoPeriodoSeguinte    = retencaoUsada.RetencaoPeriodoSeguinte;
                pisCofins1700RetencaoUsada.RetencaoAnterior           = retencaoUsada.RetencaoAnterior;

                pisCofins1700RetencaoUsada.Add();
            }
        }

        /// <summary>
        /// Deletes the usage rows of one 1700 record across all settings and periods, because no
        /// setting is passed to the lookup.
        /// </summary>
        public void RemoverRetencoesUsadas(int pisCofins1700Id)
        {
            ObterRetencaoUsadaCOFINS(null, pisCofins1700Id).ForEach(c => c.Remove());
        }

        /// <summary>
        /// Loads every generated row of the setting. RetencaoPeriodoAnterior is not filtered, so
        /// both carried copies and current-period rows generated by the calculation are matched.
        /// </summary>
        public void RemoverRetencoesPeriodoAnteriorCOFINS(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1700 pisCofins1700     = DBGaldeZa.CreateObject<PisCofins1700>();
            TableQuery tableQuery           = new TableQuery(pisCofins1700, false);

            tableQuery.Where.Add(new QueryParam(pisCofins1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(pisCofins1700.Collumns[PisCofins1700.Name.GeradoAutomatico], eCondition.Equals, true));

            var registros1700           = pisCofins1700.FillCollection<PisCofins1700>(tableQuery).ToList();

            foreach (var pisCofins1700Remover in registros1700)
            {
                // Each record's usage rows are deleted before the record itself, so no remaining
                // usage row refers to a removed 1700 Id.
                RemoverRetencoesUsadas(pisCofins1700Remover.Id);
                pisCofins1700Remover.Remove();
            }
        }

        /// <summary>
        /// Reverses the usage dated at the setting's DataInicial for in-memory records of one
        /// revenue nature. For each record it sums RetencaoUtilizada, moves that amount back into
        /// the balance, and deletes the usage rows. Example: Deduzida 300 and Saldo 200, with usage
        /// of 100 and 50 in this period, becomes Deduzida 150 and Saldo 350. A recalculation then
        /// starts from the balances as they stood before this period.
        /// </summary>
        public void RestaurarRetencoesUsadas(IContribStore contribStore, NaturezaReceitaEnum naturezaReceita)
        {
            var retencoesUsadas = ObterRetencaoUsadaCOFINS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();

            // An id appears several times when one record has several usage rows; Contains needs
            // only membership, so repeats do no harm.
            int[] idsRetencoesUsadas = retencoesUsadas.Select(c => c.PisCofins1700Id).ToArray();

            // Only records present in contribStore and whose NaturezaReceitaId equals the enum's
            // int value are restored. Usage rows of any other record stay in place.
            foreach (PisCofins1700 registro1300 in contribStore.PisCofins1700Records.Where(c => idsRetencoesUsadas.Contains(c.Id) && c.NaturezaReceitaId == (int)naturezaReceita).ToList())
            {
                // retencoesUsadas is already limited to DataInicial; matching on the Id splits it
                // into each record's own rows.
                var retencoesUsadasNoPeriodo = retencoesUsadas.Where(c => c.PisCofins1700Id == registro1300.Id && c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();

                RestaurarRetencoesUsada(registro1300, retencoesUsadasNoPeriodo.Sum(c => c.RetencaoUtilizada));
                retencoesUsadasNoPeriodo.ForEach(c => RemoverRetencaoUsada(c));
            }
        }

        /// <summary>
        /// Mirrors AtualizarValoresRetencaoCOFINS in the opposite direction. Saldo is raised by the
        /// amount instead of being recomputed from the totals, and StateRecord is set to modified
        /// before Update.
        /// </summary>
        private void RestaurarRetencoesUsada(PisCofins1700 registro1700, decimal valorRetencaoUsada)
        {
            registro1700.StateRecord = eState.ModifiedState;
            registro1700.ValorRetencaoDeduzida -= valorRetencaoUsada;
            registro1700.SaldoRetencao += valorRetencaoUsada;
            registro1700.Update();
        }

        /// <summary>
        /// The row is flagged as removed before Remove is called on it.
        /// </summary>
        private void RemoverRetencaoUsada(PisCofins1700RetencaoUsada retencaoUsadaNestePeriodo)
        {
            retencaoUsadaNestePeriodo.StateRecord = eState.RemovedState;
            retencaoUsadaNestePeriodo.Remove();
        }

        /// <summary>
        /// Returns this setting's carried copies (RetencaoPeriodoAnterior true), oldest Periodo
        /// first. There is no balance filter, so copies that are fully used are included.
        /// </summary>
        public List<PisCofins1700> ObterRetencoesUsadasNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1700 registro1700  = DBGaldeZa.CreateObject<PisCofins1700>();
            TableQuery tableQuery       = new TableQuery(registro1700, false);

            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.EntidadeId], eCondition.Equals, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.RetencaoPeriodoAnterior], eCondition.Equals, true));
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(registro1700.Collumns[PisCofins1700.Name.Periodo]), eOrder.Ascending));

            return registro1700.FillCollection<PisCofins1700>(tableQuery);
        }

        /// <summary>
        /// Returns the amount of withheld COFINS deducted from valorContribuicaoCOFINS. Any
        /// incidence indicator other than NaoCumulativoECumulativo takes the single-incidence path.
        /// For a positive contribution, both paths cap prior use at the contribution and current
        /// use at what is left, so the result never exceeds it. A negative contribution stops prior
        /// use at once and returns 0.
        /// </summary>
        public decimal ObterValorRetencaoCOFINS(IContribStore contribStore, decimal valorContribuicaoCOFINS, NaturezaReceitaEnum naturezaReceita)
        {
            if (contribStore.IndicadorIncidenciaTributaria != IncidenciaTributariaEnum.NaoCumulativoECumulativo)
            {
                return ObterValorRetencaoUnicaIncidenciaTributaria(contribStore, valorContribuicaoCOFINS, naturezaReceita);
            }
            return ObterValorRetencaoDuplaIncidenciaTributaria(contribStore, valorContribuicaoCOFINS, naturezaReceita);
        }

        #region Unica Incidencia tributaria

        /// <summary>
        /// Order matters here. Restoring usage and deleting generated rows first makes a rerun of
        /// the same period start from the balances it had before. Example: contribution 1000 with a
        /// prior balance of 600 uses 600. Current F600 groups of 300 and 800 then give 300 + 100 =
        /// 400. The method returns 1000 and writes rows deducting 300 and 100, leaving 0 and 700.
        /// </summary>
        private decimal ObterValorRetencaoUnicaIncidenciaTributaria(IContribStore contribStore, decimal valorContribuicaoCOFINS, NaturezaReceitaEnum naturezaReceita)
        {
            RestaurarRetencoesUsadas(contribStore, naturezaReceita);
            RemoverRegistro1700     (contribStore, naturezaReceita);

            // With nothing to pay, zero-usage rows are recorded for every record of the nature,
            // and current withholdings are written as rows with nothing deducted.
            if (valorContribuicaoCOFINS == 0)
            {
                GerarRetencaoCOFINSNaoUtilizada(contribStore, naturezaReceita, valorContribuicaoCOFINS);
                return 0;
            }

            decimal retencaoCOFINSAnteriores = UtilizarRetencaoCOINSAnteriores(contribStore, valorContribuicaoCOFINS, naturezaReceita);

            // Prior balances cover everything, so current withholdings are written with 0 deducted
            // and their full amount stays as balance.
            if (retencaoCOFINSAnteriores >= valorContribuicaoCOFINS)
            {
                GerarRegistro1700ComValorZeroDeRetencaoUsadoPeriodo(contribStore, 0, valorContribuicaoCOFINS, naturezaReceita);
                return retencaoCOFINSAnteriores;
            }

            // Only the shortfall left after prior balances is taken from current withholdings,
            // then rows are written for those withholdings.
            decimal retencaoCOFINSPeriodoAtual = UtilizarRetencaoPeriodoAtual(contribStore, valorContribuicaoCOFINS, retencaoCOFINSAnteriores, naturezaReceita);
            GerarRegistro1700NoPeriodo(contribStore, retencaoCOFINSPeriodoAtual, valorContribuicaoCOFINS, naturezaReceita);

            return retencaoCOFINSAnteriores + retencaoCOFINSPeriodoAtual;
        }        

        /// <summary>
        /// Picks the setting's generated current-period rows with the cumulative extension filter
        /// for the cumulative nature, and with the non-cumulative filter for every other value, the
        /// combined one included.
        /// </summary>
        private void RemoverRegistro1700(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            int[] idsRegistros1700ParaRemover = null;

            List<PisCofins1700> registros1700Automaticos = ObterRegistros1700GeradosAutomaticamente(contribStore.PisCofinsSetting);

            if (tipoRetencao == NaturezaReceitaEnum.ReceitaNaturezaCumulativa)
            {
                registros1700Automaticos = registros1700Automaticos.Registros1700Cumulativos().ToList();
            }
            else
            {
                registros1700Automaticos = registros1700Automaticos.Registros1700NaoCumulativos();
            }

            // The matched rows are removed before the emptiness check, and the method stops early
            // only when there were none.
            registros1700Automaticos.ForEach(c => c.Remove());

            if (!registros1700Automaticos.Any())
            {
                return;
            }

            idsRegistros1700ParaRemover = registros1700Automaticos.Select(c => c.Id).ToArray();

            // The usage filter uses contribStore.DataInicio, while other methods compare against
            // PisCofinsSetting.DataInicial. These are two separate properties, and only rows
            // matching the first are deleted here.
            ObterRetencaoUsadaCOFINS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.DataInicio && idsRegistros1700ParaRemover.Contains(c.PisCofins1700Id)).ToList()
                .ForEach(c => c.Remove());

            // Every in-memory record whose Periodo equals the setting's DataInicial is dropped,
            // whatever its nature, so a call for one nature also clears current rows of the other
            // from the list.
            foreach (PisCofins1700 registro1300 in contribStore.PisCofins1700Records.Where(c => c.Periodo == contribStore.PisCofinsSetting.DataInicial).ToList())
            {
                contribStore.PisCofins1700Records.Remove(registro1300);
            }
        }

        /// <summary>
        /// Returns the setting's rows that were written by the Gerar methods: generated, but not
        /// carried over from an earlier setting.
        /// </summary>
        public List<PisCofins1700> ObterRegistros1700GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1700 registro1700  = DBGaldeZa.CreateObject<PisCofins1700>();
            TableQuery tableQuery       = new TableQuery(registro1700, false);

            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.GeradoAutomatico], eCondition.Equals, true));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.RetencaoPeriodoAnterior], eCondition.Equals, false));

            return registro1700.FillCollection<PisCofins1700>(tableQuery).ToList();
        }

        /// <summary>
        /// Uses prior balances greedily, taking the smaller of a record's balance and what is still
        /// owed. Example: owed 500, with balances 300 (newer) and 400 (older), takes 300 and then
        /// 200. The older record keeps 200, and 500 is returned.
        /// </summary>
        private decimal UtilizarRetencaoCOINSAnteriores(IContribStore contribStore, decimal valorContribuicaoCOFINS, NaturezaReceitaEnum tipoRetencao)
        {
            decimal valorUsado = default(decimal);

            List<PisCofins1700> registros1700 = ObterRegistros1700PeloTipoRetencao(contribStore, tipoRetencao);

            foreach (PisCofins1700 registro1700 in registros1700)
            {
                // Once the contribution is covered, the remaining records are left unchanged and
                // get no usage row from this loop.
                if (valorUsado >= valorContribuicaoCOFINS)
                    break;

                decimal saldoRetencao = registro1700.SaldoRetencao;
                decimal valorUtilizado = saldoRetencao <= valorContribuicaoCOFINS - valorUsado ? saldoRetencao : valorContribuicaoCOFINS - valorUsado;

                AtualizarValoresRetencaoCOFINS(registro1700, valorUtilizado, contribStore.PisCofinsSetting);
                valorUsado += valorUtilizado;
            }

            // After the loop, records flagged not to be used in the calculation still receive a
            // usage row for this period, with an amount of zero.
            GerarHistoricoRetencaoNaoUsada(contribStore, tipoRetencao);

            return valorUsado;
        }

        /// <summary>
        /// Selects in-memory records with a positive balance that are flagged for use, ordered by
        /// Periodo descending so the newest balance is spent first. The combined nature takes
        /// records of both natures, and an unmatched enum value yields an empty list.
        /// </summary>
        private List<PisCofins1700> ObterRegistros1700PeloTipoRetencao(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            switch (tipoRetencao)
            {
                case NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa:
                    return contribStore.PisCofins1700Records.Registros1700NaoCumulativos().Where(c => c.SaldoRetencao > 0 && c.UtilizarRetencaoApuracao).OrderByDescending(c => c.Periodo).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativa:
                    return contribStore.PisCofins1700Records.Registros1700Cumulativos().Where   (c => c.SaldoRetencao > 0 && c.UtilizarRetencaoApuracao).OrderByDescending(c => c.Periodo).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa:
                    return contribStore.PisCofins1700Records.Where                              (c => c.SaldoRetencao > 0 && c.UtilizarRetencaoApuracao).OrderByDescending(c => c.Periodo).ToList();
            }

            return new List<PisCofins1700>();
        }

        /// <summary>
        /// NaturezaReceitaId is compared with the enum cast to int, so the stored ids must share
        /// the enum's numeric values.
        /// </summary>
        private void GerarHistoricoRetencaoNaoUsada(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            var registros1700SemRetencaoUsada = contribStore.PisCofins1700Records.Where(c => c.NaturezaReceitaId == (int)tipoRetencao && c.UtilizarRetencaoApuracao == false).ToList();

            registros1700SemRetencaoUsada.ForEach(c => SalvarRetencaoUsada(c, contribStore.PisCofinsSetting, 0));
        }

        /// <summary>
        /// Saldo is recomputed from the totals rather than by subtraction. Example: total 1000,
        /// deduzida 200, restitution 100, compensation 0, with 300 used, gives deduzida 500 and
        /// saldo 400. PisCofinsSettingIdUsouRetencao records which setting used the record and is
        /// queried by ObterRegistros1700ParaRestaurarRetencao.
        /// </summary>
        public void AtualizarValoresRetencaoCOFINS(PisCofins1700 pisCofins1700, decimal valorUtilizado, PisCofinsSetting pisCofinsSetting)
        {
            pisCofins1700.StateRecord                    = eState.ModifiedState;
            pisCofins1700.ValorRetencaoDeduzida         += valorUtilizado;
            pisCofins1700.SaldoRetencao                  = (pisCofins1700.ValorTotalRetencao - pisCofins1700.ValorRetencaoDeduzida - pisCofins1700.ValorRetencaoUtilizadaRestituicao - pisCofins1700.ValorRetencaoDeclaracaoCompensacao);
            pisCofins1700.PisCofinsSettingIdUsouRetencao = pisCofinsSetting.Id;
            pisCofins1700.Update();

            SalvarRetencaoUsada(pisCofins1700, pisCofinsSetting, valorUtilizado);

            // Runs after the usage row is saved and deletes this period's zero-amount usage rows
            // for the record, such as those from GerarHistoricoRetencaoNaoUsada, so a record that
            // was used keeps only rows with an amount.
            RemoverRetencaoUsadaComValorZerado(pisCofins1700, pisCofinsSetting);
        }

        /// <summary>
        /// PisCofinsSettingId is copied from the record while PeriodoUsoRetencao comes from the
        /// passed setting. RetencaoAnterior adds the used amount back onto the balance. Example:
        /// total 1000, deduzida 500, saldo 400, used 300 gives RetencaoAnterior 700 and
        /// RetencaoPeriodoSeguinte 1000 − 500 = 500.
        /// </summary>
        public void SalvarRetencaoUsada(PisCofins1700 pisCofins1700, PisCofinsSetting pisCofinsSetting, decimal valorUtilizado)
        {
            PisCofins1700RetencaoUsada retencaoUsada = DBGaldeZa.CreateObject<PisCofins1700RetencaoUsada>();
            retencaoUsada.EntidadeId                 = pisCofins1700.EntidadeId;
            retencaoUsada.PisCofins1700Id            = pisCofins1700.Id;
            retencaoUsada.PisCofinsSettingId         = pisCofins1700.PisCofinsSettingId;
            retencaoUsada.PeriodoUsoRetencao         = pisCofinsSetting.DataInicial;
            retencaoUsada.RetencaoUtilizada          = valorUtilizado;
            retencaoUsada.RetencaoAnterior           = pisCofins1700.SaldoRetencao + valorUtilizado;

            // When nothing has been deducted yet, the balance itself is stored as the amount for
            // the next period.
            if (pisCofins1700.ValorRetencaoDeduzida == 0)
            {
                retencaoUsada.RetencaoPeriodoSeguinte = pisCofins1700.SaldoRetencao;
            }
            else
            {
                retencaoUsada.RetencaoPeriodoSeguinte = pisCofins1700.ValorTotalRetencao - pisCofins1700.ValorRetencaoDeduzida;
            }

            DBGaldeZa.Save(retencaoUsada);
        }

        /// <summary>
        /// Finds the record's usage rows from any setting that are dated at this setting's
        /// DataInicial and have a zero amount, and deletes them.
        /// </summary>
        private void RemoverRetencaoUsadaComValorZerado(PisCofins1700 pisCofins1700, PisCofinsSetting pisCofinsSetting)
        {
            var retencoesUsadasZeradas = ObterRetencaoUsadaCOFINS(null, pisCofins1700.Id).Where(c => c.PeriodoUsoRetencao == pisCofinsSetting.DataInicial && c.RetencaoUtilizada == 0).ToList();

            retencoesUsadasZeradas.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Writes one new row for each (NaturezaRetencaoId, NaturezaReceitaId) pair of current F600
        /// rows, with ValorTotalRetencao set to the group's summed ValorCofinsRetido. Each row is
        /// saved, added to the in-memory list and given a usage row. Callers pass 0, so every row
        /// gets deduzida 0 and its full total as balance.
        /// </summary>
        private void GerarRegistro1700ComValorZeroDeRetencaoUsadoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoCOFINS, NaturezaReceitaEnum tipoRetencao)
        {
            var registro1700F600PorTipoRetencao = ObterRegistrosF600PeloTipoRetencao(contribStore, tipoRetencao);

            // Ordena registros F600 por NaturezaRetencaoId 
            var registroF600Ordenado = registro1700F600PorTipoRetencao.GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId })
                                                                      .OrderBy(c    => c.Key.NaturezaRetencaoId).ToList();

            foreach (var registrosF600 in registroF600Ordenado)
            {
                PisCofins1700 regisro1700           = DBGaldeZa.CreateObject<PisCofins1700> ();
                regisro1700.EntidadeId              = contribStore.PisCofinsSetting.EntidadeId;
                regisro1700.PisCofinsSettingId      = contribStore.PisCofinsSetting.Id;
                regisro1700.Periodo                 = contribStore.PisCofinsSetting.DataInicial;
                regisro1700.IndicadorRetencaoFonte  = registrosF600.Key.NaturezaRetencaoId;

                decimal valorRetido                 = registrosF600.Sum(c => c.ValorCofinsRetido);
                regisro1700.ValorTotalRetencao      = valorRetido;
                // The deduction is the smaller of what is still to be spread and this group's
                // total.
                regisro1700.ValorRetencaoDeduzida   = valorRetencaoUsadoPeriodo >= valorRetido ? valorRetido : valorRetencaoUsadoPeriodo;

                regisro1700.ValorRetencaoUtilizadaRestituicao = 0;
                regisro1700.ValorRetencaoDeclaracaoCompensacao = 0;
                regisro1700.SaldoRetencao = regisro1700.ValorTotalRetencao - regisro1700.ValorRetencaoDeduzida - regisro1700.ValorRetencaoUtilizadaRestituicao - regisro1700.ValorRetencaoDeclaracaoCompensacao;
                regisro1700.GeradoAutomatico        = true;
                regisro1700.RetencaoPeriodoAnterior = false;
                regisro1700.NaturezaReceitaId       = registrosF600.Key.NaturezaReceitaId;
                regisro1700.UtilizarRetencaoApuracao = true;

                DBGaldeZa.Save(regisro1700);
                contribStore.PisCofins1700Records.Add(regisro1700);
                SalvarRetencaoUsada(regisro1700, contribStore.PisCofinsSetting, regisro1700.ValorRetencaoDeduzida);
                // Lowers the remainder and floors it at zero. Example: 400 to spread over groups
                // of 300 and 800 deducts 300 and then 100, leaving 0 and balances of 0 and 700.
                valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida > 0 ? valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida : 0;
            }
        }

        /// <summary>
        /// Works like the zero-deduction version but spreads valorRetencaoUsadoPeriodo across the
        /// groups. When the contribution exceeds the total withheld in F600, it returns before
        /// writing any row. Example: contribution 1000 with F600 total 800 writes nothing.
        /// </summary>
        private void GerarRegistro1700NoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoCOFINS, NaturezaReceitaEnum tipoRetencao)
        {
            var registro1700F600PorTipoRetencao = ObterRegistrosF600PeloTipoRetencao(contribStore, tipoRetencao);

            decimal valorRetido = registro1700F600PorTipoRetencao.Sum(c => c.ValorCofinsRetido);

            // A call with a contribution of 0 passes this check whenever the F600 total is zero or
            // more.
            if (valorContribuicaoCOFINS > valorRetido)
            {
                return;
            }

            // Ordena registros F600 por NaturezaRetencaoId 
            var registroF600Ordenado = registro1700F600PorTipoRetencao.GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId })
                                                                      .OrderBy(c    => c.Key.NaturezaRetencaoId).ToList();

            foreach (var registrosF600 in registroF600Ordenado)
            {
                PisCofins1700 regisro1700           = DBGaldeZa.CreateObject<PisCofins1700>();
                regisro1700.EntidadeId              = contribStore.PisCofinsSetting.EntidadeId;
                regisro1700.PisCofinsSettingId      = contribStore.PisCofinsSetting.Id;
                regisro1700.Periodo                 = contribStore.PisCofinsSetting.DataInicial;
                regisro1700.IndicadorRetencaoFonte  = registrosF600.Key.NaturezaRetencaoId;

                decimal valorRetidoF600             = registrosF600.Sum(c => c.ValorCofinsRetido);
                regisro1700.ValorTotalRetencao      = valorRetidoF600;
                regisro1700.ValorRetencaoDeduzida   = valorRetencaoUsadoPeriodo >= valorRetidoF600 ? valorRetidoF600 : valorRetencaoUsadoPeriodo;

                regisro1700.ValorRetencaoUtilizadaRestituicao   = 0;
                regisro1700.ValorRetencaoDeclaracaoCompensacao  = 0;
                regisro1700.SaldoRetencao           = regisro1700.ValorTotalRetencao - regisro1700.ValorRetencaoDeduzida - regisro1700.ValorRetencaoUtilizadaRestituicao - regisro1700.ValorRetencaoDeclaracaoCompensacao;
                regisro1700.GeradoAutomatico        = true;
                regisro1700.RetencaoPeriodoAnterior = false;
                regisro1700.NaturezaReceitaId       = registrosF600.Key.NaturezaReceitaId;
                regisro1700.UtilizarRetencaoApuracao = true;

                DBGaldeZa.Save(regisro1700);
                contribStore.PisCofins1700Records.Add(regisro1700);
                SalvarRetencaoUsada(regisro1700, contribStore.PisCofinsSetting, regisro1700.ValorRetencaoDeduzida);
                valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida > 0 ? valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida : 0;
            }
        }

        /// <summary>
        /// The remainder is the contribution minus prior use, or 0 if prior use is larger. Each
        /// NaturezaRetencaoId group then gives the smaller of its total and the remainder. Grouping
        /// here is by NaturezaRetencaoId alone, while the rows are later written per
        /// (NaturezaRetencaoId, NaturezaReceitaId) pair in the same ascending order.
        /// </summary>
        private decimal UtilizarRetencaoPeriodoAtual(IContribStore contribStore, decimal valorContribuicaoPIS, decimal valorUsado, NaturezaReceitaEnum tipoRetencao)
        {
            decimal valorUsadoPeriodo = default(decimal);

            decimal diferencia = valorUsado > valorContribuicaoPIS ? 0 : valorContribuicaoPIS - valorUsado;

            var registros                       = ObterRegistrosF600PeloTipoRetencao(contribStore, tipoRetencao);
            var registrosF600PorNaturezaRetencao= registros.GroupBy(c => c.NaturezaRetencaoId);

            foreach(var naturezaRetencao in registrosF600PorNaturezaRetencao)
            {
                // The check sits at the start of each pass, so the loop ends as soon as the
                // remainder reaches zero.
                if (diferencia == 0)
                    return valorUsadoPeriodo;

                decimal valorDisponivel         = naturezaRetencao.Sum(c => c.ValorCofinsRetido) <= diferencia ? naturezaRetencao.Sum(c => c.ValorCofinsRetido) : diferencia;
                valorUsadoPeriodo              += valorDisponivel;
                diferencia                     -= valorDisponivel;
            }

            return valorUsadoPeriodo;
        }

        /// <summary>
        /// Filters F600 rows by their NaturezaReceitaEnum, or takes all of them for the combined
        /// nature, and sorts them by NaturezaRetencaoId. LINQ GroupBy keeps the order in which keys
        /// first appear, so later groups come out in ascending NaturezaRetencaoId.
        /// </summary>
        private List<PisCofinsF600> ObterRegistrosF600PeloTipoRetencao(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao)
        {
            switch (tipoRetencao)
            {
                case NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa:
                    return contribStore.F600Records.Where(c => c.NaturezaReceitaEnum == NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa).OrderBy(c => c.NaturezaRetencaoId).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativa:
                    return contribStore.F600Records.Where   (c => c.NaturezaReceitaEnum == NaturezaReceitaEnum.ReceitaNaturezaCumulativa).OrderBy(c => c.NaturezaRetencaoId).ToList();
                case NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa:
                    return contribStore.F600Records.OrderBy(c => c.NaturezaRetencaoId).ToList();
            }

            return new List<PisCofinsF600>();
        }
        #endregion

        #region Dupla Incidencia tributaria

        /// <summary>
        /// The reset runs only for the non-cumulative nature. Calls for any other nature in the
        /// same period work on the rows and balances an earlier call left behind. Past the zero
        /// check, both prior use and current use cover both natures whatever nature is passed. The
        /// zero-contribution branch still filters by the nature given.
        /// </summary>
        private decimal ObterValorRetencaoDuplaIncidenciaTributaria(IContribStore contribStore, decimal valorContribuicaoCOFINS, NaturezaReceitaEnum naturezaReceita)
        {
            if (naturezaReceita == NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa)
            {
                RestaurarRetencoesUsadasDuplaIncidencia(contribStore);
                RemoverRegistro1700DuplaIncidencia(contribStore);
            }

            if (valorContribuicaoCOFINS == 0)
            {
                // This shares the single-incidence writer, which does not check
                // Existe1700NoPeriodo, so rows already written this period for the same
                // withholding nature are written again.
                GerarRetencaoCOFINSNaoUtilizada(contribStore, naturezaReceita, valorContribuicaoCOFINS);
                return 0;
            }

            decimal retencaoCOFINSAnteriores = UtilizarRetencaoCOFINSAnterioresDuplaIncidencia(contribStore, valorContribuicaoCOFINS);

            if (retencaoCOFINSAnteriores >= valorContribuicaoCOFINS)
            {
                GerarRegistro1700DuplaIncidenciaComValorZeroDeRetencaoUsadoPeriodo(contribStore, 0, valorContribuicaoCOFINS);
                return retencaoCOFINSAnteriores;
            }

            decimal retencaoCOFINSPeriodoAtual = UtilizarRetencaoPeriodoAtualDuplaIncidencia(contribStore, valorContribuicaoCOFINS, retencaoCOFINSAnteriores);
            GerarRegistro1700NoPeriodoDuplaIncidencia(contribStore, retencaoCOFINSPeriodoAtual, valorContribuicaoCOFINS);

            return retencaoCOFINSAnteriores + retencaoCOFINSPeriodoAtual;
        }

        /// <summary>
        /// Same restore as RestaurarRetencoesUsadas but with no nature filter, so every in-memory
        /// record with usage dated at DataInicial gets its amounts back.
        /// </summary>
        public void RestaurarRetencoesUsadasDuplaIncidencia(IContribStore contribStore)
        {
            var retencoesUsadasNoPeriodo = ObterRetencaoUsadaCOFINS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();

            int[] idsRetencoesUsadas = retencoesUsadasNoPeriodo.Select(c => c.PisCofins1700Id).ToArray();

            foreach (PisCofins1700 registro1700 in contribStore.PisCofins1700Records.Where(c => idsRetencoesUsadas.Contains(c.Id)).ToList())
            {
                var retencoesComValorDiferenteDeZeroUtilizadas = retencoesUsadasNoPeriodo.Where(c => c.PisCofins1700Id == registro1700.Id && c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();

                RestaurarRetencoesUsada(registro1700, retencoesComValorDiferenteDeZeroUtilizadas.Sum(c => c.RetencaoUtilizada));
                retencoesComValorDiferenteDeZeroUtilizadas.ForEach(c => RemoverRetencaoUsada(c));
            }
        }

        /// <summary>
        /// Deletes all of the setting's generated current-period rows whatever their nature,
        /// together with their usage rows dated at DataInicio, and clears the current-period
        /// records from the in-memory list.
        /// </summary>
        private void RemoverRegistro1700DuplaIncidencia(IContribStore contribStore)
        {
            int[] idsRegistros1700ParaRemover                  = null;
            List<PisCofins1700> registros1700GeradosAutomativamente    = ObterRegistros1700GeradosAutomaticamente(contribStore.PisCofinsSetting);

            registros1700GeradosAutomativamente.ForEach(c => c.Remove());

            if (!registros1700GeradosAutomativamente.Any())
            {
                return;
            }

            idsRegistros1700ParaRemover = registros1700GeradosAutomativamente.Select(c => c.Id).ToArray();

            ObterRetencaoUsadaCOFINS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.DataInicio && idsRegistros1700ParaRemover.Contains(c.PisCofins1700Id)).ToList()
                .ForEach(c => c.Remove());

            foreach (PisCofins1700 registro1300 in contribStore.PisCofins1700Records.Where(c => c.Periodo == contribStore.PisCofinsSetting.DataInicial).ToList())
            {
                contribStore.PisCofins1700Records.Remove(registro1300);
            }
        }

        /// <summary>
        /// Uses the same greedy loop as the single-incidence version, over records of both natures,
        /// newest Periodo first.
        /// </summary>
        private decimal UtilizarRetencaoCOFINSAnterioresDuplaIncidencia(IContribStore contribStore, decimal valorContribuicaoCOFINS)
        {
            decimal valorUsado = default(decimal);

            List<PisCofins1700> registros1700 = ObterRegistros1700PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa);

            foreach (PisCofins1700 registro1700 in registros1700)
            {
                if (valorUsado >= valorContribuicaoCOFINS)
                    break;

                decimal saldoRetencao = registro1700.SaldoRetencao;
                decimal valorUtilizado = saldoRetencao <= valorContribuicaoCOFINS - valorUsado ? saldoRetencao : valorContribuicaoCOFINS - valorUsado;

                AtualizarValoresRetencaoCOFINS(registro1700, valorUtilizado, contribStore.PisCofinsSetting);
                valorUsado += valorUtilizado;
            }

            GerarHistoricoRetencaoNaoUsadaDuplaIncidencia(contribStore);

            return valorUsado;
        }

        /// <summary>
        /// Writes a zero usage row for every in-memory record flagged not to be used, of any
        /// nature.
        /// </summary>
        private void GerarHistoricoRetencaoNaoUsadaDuplaIncidencia(IContribStore contribStore)
        {
            var registros1700SemRetencaoUsada = contribStore.PisCofins1700Records.Where(c => c.UtilizarRetencaoApuracao == false).ToList();

            registros1700SemRetencaoUsada.ForEach(c => SalvarRetencaoUsada(c, contribStore.PisCofinsSetting, 0));
        }

        /// <summary>
        /// Skips any group whose NaturezaRetencaoId already has a row for this period in memory, so
        /// a later call in the same period does not duplicate withholding rows. Because the check
        /// ignores NaturezaReceitaId, a second pair with the same NaturezaRetencaoId is skipped
        /// once the first pair's row has been added.
        /// </summary>
        private void GerarRegistro1700DuplaIncidenciaComValorZeroDeRetencaoUsadoPeriodo(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoCOFINS)
        {
            var registro1700F600PorTipoRetencao = ObterRegistrosF600PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa);

            // Ordena registros F600 por NaturezaRetencaoId 
            var registroF600Ordenado = registro1700F600PorTipoRetencao.GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId })
                                                                      .OrderBy(c    => c.Key.NaturezaRetencaoId).ToList();

            foreach (var registrosF600 in registroF600Ordenado)
            {
                if (!Existe1700NoPeriodo(contribStore, registrosF600.Key.NaturezaRetencaoId))
                {
                    PisCofins1700 regisro1700           = DBGaldeZa.CreateObject<PisCofins1700>();
                    regisro1700.EntidadeId              = contribStore.PisCofinsSetting.EntidadeId;
                    regisro1700.PisCofinsSettingId      = contribStore.PisCofinsSetting.Id;
                    regisro1700.Periodo                 = contribStore.PisCofinsSetting.DataInicial;
                    regisro1700.IndicadorRetencaoFonte  = registrosF600.Key.NaturezaRetencaoId;

                    decimal valorRetido = registrosF600.Sum(c => c.ValorCofinsRetido);
                    regisro1700.ValorTotalRetencao      = valorRetido;
                    regisro1700.ValorRetencaoDeduzida   = valorRetencaoUsadoPeriodo >= valorRetido ? valorRetido : valorRetencaoUsadoPeriodo;

                    regisro1700.ValorRetencaoUtilizadaRestituicao = 0;
                    regisro1700.ValorRetencaoDeclaracaoCompensacao = 0;
                    regisro1700.SaldoRetencao           = regisro1700.ValorTotalRetencao - regisro1700.ValorRetencaoDeduzida - regisro1700.ValorRetencaoUtilizadaRestituicao - regisro1700.ValorRetencaoDeclaracaoCompensacao;
                    regisro1700.GeradoAutomatico        = true;
                    regisro1700.RetencaoPeriodoAnterior = false;
                    regisro1700.NaturezaReceitaId       = registrosF600.Key.NaturezaReceitaId;
                    regisro1700.UtilizarRetencaoApuracao= true;

                    DBGaldeZa.Save(regisro1700);
                    contribStore.PisCofins1700Records.Add(regisro1700);
                    SalvarRetencaoUsada(regisro1700, contribStore.PisCofinsSetting, regisro1700.ValorRetencaoDeduzida);
                    valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida > 0 ? valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida : 0;
                }
            }
        }

        /// <summary>
        /// Same as the zero-deduction writer but spreads the deducted amount across groups. Like
        /// the single version, it returns without writing when the contribution exceeds the total
        /// withheld in F600.
        /// </summary>
        private void GerarRegistro1700NoPeriodoDuplaIncidencia(IContribStore contribStore, decimal valorRetencaoUsadoPeriodo, decimal valorContribuicaoCOFINS)
        {
            var registroF600PorTipoRetencao     = ObterRegistrosF600PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa);
            decimal valorRetidoF600             = registroF600PorTipoRetencao.Sum(c => c.ValorCofinsRetido);

            if (valorContribuicaoCOFINS > valorRetidoF600)
            {
                return;
            }

            // Ordena registros F600 por NaturezaRetencaoId 
            var registroF600Ordenado = registroF600PorTipoRetencao.GroupBy(c => new { c.NaturezaRetencaoId, c.NaturezaReceitaId })
                                                                  .OrderBy(c    => c.Key.NaturezaRetencaoId).ToList();

            foreach (var registrosF600 in registroF600Ordenado)
            {
                if (!Existe1700NoPeriodo(contribStore, registrosF600.Key.NaturezaRetencaoId))
                {
                    PisCofins1700 regisro1700           = DBGaldeZa.CreateObject<PisCofins1700>();
                    regisro1700.EntidadeId              = contribStore.PisCofinsSetting.EntidadeId;
                    regisro1700.PisCofinsSettingId      = contribStore.PisCofinsSetting.Id;
                    regisro1700.Periodo                 = contribStore.PisCofinsSetting.DataInicial;
                    regisro1700.IndicadorRetencaoFonte  = registrosF600.Key.NaturezaRetencaoId;

                    decimal valorRetido = registrosF600.Sum(c => c.ValorCofinsRetido);
                    regisro1700.ValorTotalRetencao      = valorRetido;
                    regisro1700.ValorRetencaoDeduzida   = valorRetencaoUsadoPeriodo >= valorRetido ? valorRetido : valorRetencaoUsadoPeriodo;

                    regisro1700.ValorRetencaoUtilizadaRestituicao = 0;
                    regisro1700.ValorRetencaoDeclaracaoCompensacao = 0;
                    regisro1700.SaldoRetencao           = regisro1700.ValorTotalRetencao - regisro1700.ValorRetencaoDeduzida - regisro1700.ValorRetencaoUtilizadaRestituicao - regisro1700.ValorRetencaoDeclaracaoCompensacao;
                    regisro1700.GeradoAutomatico        = true;
                    regisro1700.RetencaoPeriodoAnterior = false;
                    regisro1700.NaturezaReceitaId       = registrosF600.Key.NaturezaReceitaId;
                    regisro1700.UtilizarRetencaoApuracao= true;

                    DBGaldeZa.Save(regisro1700);
                    contribStore.PisCofins1700Records.Add(regisro1700);
                    SalvarRetencaoUsada(regisro1700, contribStore.PisCofinsSetting, regisro1700.ValorRetencaoDeduzida);
                    valorRetencaoUsadoPeriodo = valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida > 0 ? valorRetencaoUsadoPeriodo - regisro1700.ValorRetencaoDeduzida : 0;
                }
            }
        }

        /// <summary>
        /// Compares IndicadorRetencaoFonte with the argument. Callers pass NaturezaRetencaoId,
        /// which is the value the writers store in IndicadorRetencaoFonte.
        /// </summary>
        private bool Existe1700NoPeriodo(IContribStore contribStore, int naturezaReceitaId)
        {
            return contribStore.PisCofins1700Records.Where(c => c.Periodo == contribStore.PisCofinsSetting.DataInicial && c.IndicadorRetencaoFonte == naturezaReceitaId).Any();
        }

        /// <summary>
        /// Skips groups that already have a row in this period, so withholdings booked by an
        /// earlier call are not counted again. Example: remainder 400 with group 300 already booked
        /// and group 800 new gives 400.
        /// </summary>
        private decimal UtilizarRetencaoPeriodoAtualDuplaIncidencia(IContribStore contribStore, decimal valorContribuicaoPIS, decimal valorUsado)
        {
            decimal valorUsadoPeriodo = default(decimal);

            decimal diferencia = valorUsado > valorContribuicaoPIS ? 0 : valorContribuicaoPIS - valorUsado;

            var registros = ObterRegistrosF600PeloTipoRetencao(contribStore, NaturezaReceitaEnum.ReceitaNaturezaCumulativaNaoCumulativa);
            var registrosF600PorNaturezaRetencao = registros.GroupBy(c => c.NaturezaRetencaoId);

            foreach (var naturezaRetencao in registrosF600PorNaturezaRetencao)
            {
                if (!Existe1700NoPeriodo(contribStore, naturezaRetencao.Key))
                {
                    if (diferencia == 0)
                        return valorUsadoPeriodo;

                    decimal valorDisponivel = naturezaRetencao.Sum(c => c.ValorCofinsRetido) <= diferencia ? naturezaRetencao.Sum(c => c.ValorCofinsRetido) : diferencia;
                    valorUsadoPeriodo += valorDisponivel;
                    diferencia -= valorDisponivel;
                }
            }

            return valorUsadoPeriodo;
        }
        #endregion

        /// <summary>
        /// Restores usage dated at DataInicial, but picks the records from the database instead of
        /// contribStore. It takes this setting's carried copies that this setting itself used, with
        /// no nature filter.
        /// </summary>
        public void RestaurarRetencoes(IContribStore contribStore)
        {
            var retencoesUsadasNoPeriodo = ObterRetencaoUsadaCOFINS(contribStore.PisCofinsSetting).Where(c => c.PeriodoUsoRetencao == contribStore.PisCofinsSetting.DataInicial).ToList();

            int[] idsRetencoesUsadas = retencoesUsadasNoPeriodo.Select(c => c.PisCofins1700Id).ToArray();

            foreach (PisCofins1700 registro1300 in ObterRegistros1700ParaRestaurarRetencao(contribStore.PisCofinsSetting).Where(c => idsRetencoesUsadas.Contains(c.Id)).ToList())
            {
                var retencoesUsadasRegistro = retencoesUsadasNoPeriodo.Where(c => c.PisCofins1700Id == registro1300.Id).ToList();

                RestaurarRetencoesUsada(registro1300, retencoesUsadasRegistro.Sum(c => c.RetencaoUtilizada));
                retencoesUsadasRegistro.ForEach(c => RemoverRetencaoUsada(c));
            }
        }

        /// <summary>
        /// Returns the setting's carried copies whose PisCofinsSettingIdUsouRetencao is this same
        /// setting, the stamp written by AtualizarValoresRetencaoCOFINS.
        /// </summary>
        public List<PisCofins1700> ObterRegistros1700ParaRestaurarRetencao(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1700 registro1700  = DBGaldeZa.CreateObject<PisCofins1700>();
            TableQuery tableQuery       = new TableQuery(registro1700, false);

            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.EntidadeId], eCondition.Equals, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.PisCofinsSettingIdUsouRetencao], eCondition.Equals, pisCofinsSetting.Id));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.RetencaoPeriodoAnterior], eCondition.Equals, true));

            return registro1700.FillCollection<PisCofins1700>(tableQuery);
        }

        /// <summary>
        /// Returns any row of this setting with a positive balance, carried or generated, newest
        /// Periodo first. ObterRetencoesAnterioresCOFINS differs in matching
        /// PisCofinsSettingIdCredito and in sorting oldest first.
        /// </summary>
        public List<PisCofins1700> ObterRetencoesAnterioresDisponiveisNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1700 registro1700 = DBGaldeZa.CreateObject<PisCofins1700>();
            TableQuery tableQuery = new TableQuery(registro1700, false);

            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.EntidadeId], eCondition.Equals, pisCofinsSetting.EntidadeId));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.SaldoRetencao], eCondition.Greater, 0m));
            tableQuery.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.Equals, pisCofinsSetting.Id));
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(registro1700.Collumns[PisCofins1700.Name.Periodo]), eOrder.Descending));

            return registro1700.FillCollection<PisCofins1700>(tableQuery);
        }

        /// <summary>
        /// Writes a zero usage row for every in-memory record of the nature, whether or not it is
        /// flagged for use. It then writes current F600 rows with nothing deducted, so the whole
        /// withholding carries forward as balance.
        /// </summary>
        private void GerarRetencaoCOFINSNaoUtilizada(IContribStore contribStore, NaturezaReceitaEnum tipoRetencao, decimal valorContribuicaoCOFINS)
        {
            var registros                   = contribStore.PisCofins1700Records.Where(c => c.NaturezaReceitaId == (int)tipoRetencao).ToList();

            registros.ForEach(c => SalvarRetencaoUsada(c, contribStore.PisCofinsSetting, 0));

            GerarRegistro1700NoPeriodo(contribStore, 0, valorContribuicaoCOFINS, tipoRetencao);
        }
    }
}
