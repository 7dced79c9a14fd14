/*
 * Keeps a table of credit balance records (PisCofins1500) and a child table of usage rows
 * (PisCofins1500CreditoUsado), reading and writing both through DBGaldeZa table queries; the class
 * holds no fields, so all shared state is in the database. CarregarCreditoCOFINS copies records
 * that still have a positive balance under the setting's PisCofinsSettingIdCredito into the
 * current setting, recomputing the carried-forward totals and copying their usage history.
 * AtualizarValoresCreditoCOFINS consumes part of a balance and logs a usage row dated with the
 * setting's DataInicial, and RestaurarCreditosUsados reverses that consumption for the same
 * period. SalvarRegistro1500NaoUsadosNoPeriodo turns unused M500 credits into new records, and
 * RemoverCreditosPeriodoAnterior deletes the automatically generated records together with their
 * usage rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;


namespace GaldeZa.DI.Sped.Repositories
{
    public class ControleCreditosCofinsServico  : IControleCreditosCofinsServico
    {
        /// <summary>
        /// Returns every record whose EntidadeId is in the given array, using a single IN
        /// condition; the list is not filtered by setting or by balance.
        /// </summary>
        public List<PisCofins1500> GetAll(int[] estabelecimento)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.EntidadeId], eCondition.In, estabelecimento));
            return pisCofins1500.FillCollection<PisCofins1500>(query);
        }

        /// <summary>
        /// Grouping also uses Id, so rows are merged only when all five key values match; each
        /// group that passes becomes one new record, which is both persisted with Add and appended
        /// to contribStore.ControleCreditosCofins1500.
        /// </summary>
        public void SalvarRegistro1500NaoUsadosNoPeriodo(List<PisCofinsM500> registrosM500, IContribStore contribStore)
        {
            foreach (var grupo in registrosM500.GroupBy(c => new { c.Id, c.EntidadeId, c.DocDate, c.TipoCredito, c.PisCofinsSettingId}))
            {
                // Only a group whose available credits sum to exactly zero is skipped; a negative
                // sum still produces a record.
                if (grupo.Sum(c => c.ValorCreditoDisponivel) != 0)
                {
                    var novoRegistro = DBGaldeZa.CreateObject<PisCofins1500>();

                    novoRegistro.EntidadeId = grupo.Key.EntidadeId;
                    novoRegistro.DocDate = grupo.Key.DocDate;
                    // The period is the first day of DocDate's month and year, so a DocDate in the
                    // middle of a month maps to day 1 of that same month.
                    novoRegistro.PeriodoApuracaoCredito = new DateTime(grupo.Key.DocDate.Year, grupo.Key.DocDate.Month, 1);
                    novoRegistro.IndicadorOrigemCredito = 1;
                    novoRegistro.CnpjCedenteCredito = string.Empty;
                    novoRegistro.TipoCredito = grupo.Key.TipoCredito.To<int>();
                    // The same available sum fills the apurado, total and available fields,
                    // because a new record starts with no extemporaneous or prior-period amounts.
                    novoRegistro.ValorCreditoApurado = grupo.Sum(c => c.ValorCreditoDisponivel);
                    novoRegistro.ValorCreditoExtemporaneoApurado = 0;
                    novoRegistro.ValorTotalCreditoApurado = grupo.Sum(c => c.ValorCreditoDisponivel);
                    novoRegistro.ValorCreditoDescontoAnterior = 0;
                    novoRegistro.ValorCreditoRessarcimentoAnterior = 0;
                    novoRegistro.ValorCreditoCompensacaoIntermediariaAnterior = 0;
                    novoRegistro.SaldoCreditoDisponivelEscrituracao = grupo.Sum(c => c.ValorCreditoDisponivel);
                    novoRegistro.ValorCreditoDescontoEscrituracao = grupo.Sum(c => c.ValorCreditoDescontado);
                    novoRegistro.ValorCreditoRessarcimentoEscrituracao = 0;
                    novoRegistro.ValorCreditoCompensacaoIntermediariaEscrituracao = 0;
                    novoRegistro.ValorCreditoTransferido = 0;
                    novoRegistro.ValorCreditoOutras = 0;
                    // The final balance is taken from the M500 SaldoCreditos sum, not computed as
                    // available minus discounted.
                    novoRegistro.SaldoCreditoFim = grupo.Sum(c => c.SaldoCreditos);
                    novoRegistro.PisCofinsSettingId = grupo.Key.PisCofinsSettingId;
                    novoRegistro.UtilizarCreditoApuracao = true;
                    novoRegistro.GeradoAutomatico = true;
                    // CreditoPeriodoAnterior false is what
                    // ObterRegistros1500GeradosAutomaticamente later filters on to find these
                    // records.
                    novoRegistro.CreditoPeriodoAnterior = false;

                    novoRegistro.Add();

                    contribStore.ControleCreditosCofins1500.Add(novoRegistro);
                }
            }
        }

        /// <summary>
        /// Records the amount used, for example 1000 available with valorUtilizado 300 gives
        /// SaldoCreditoFim and SaldoCreditoUtilizar of 700, then writes a usage row and drops a
        /// zero-valued usage row for the same period. RestaurarCreditoUsado undoes these field
        /// changes.
        /// </summary>
        public void AtualizarValoresCreditoCOFINS(PisCofins1500 pisCofins1500, decimal valorUtilizado, PisCofinsSetting pisCofinsSetting)
        {
            // The record is put into the edit state before Update is called.
            pisCofins1500.StateRecord = eState.InEdition;
            pisCofins1500.ValorCreditoDescontoEscrituracao = valorUtilizado;
            pisCofins1500.SaldoCreditoFim = pisCofins1500.SaldoCreditoDisponivelEscrituracao - pisCofins1500.ValorCreditoDescontoEscrituracao;
            pisCofins1500.SaldoCreditoUtilizar = pisCofins1500.SaldoCreditoFim;
            pisCofins1500.PisCofinsSettingIdUsouCredito = pisCofinsSetting.Id;
            pisCofins1500.Update();

            // The usage row snapshot is taken after the new balance is set, so it holds the
            // post-use balance in CreditoDisponivel.
            SalvarCreditoCOFINSUsado(pisCofins1500, pisCofinsSetting);

            // This runs after the save, so when valorUtilizado is zero the row just written is
            // among those that can be removed.
            RemoverCreditoUsadoComValorZerado(pisCofins1500, pisCofinsSetting);                        
        }

        /// <summary>
        /// Each carried-over record is processed oldest period first, following the ordering of the
        /// query below.
        /// </summary>
        public void CarregarCreditoCOFINS(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = ObterCreditosAnterioresCOFINS(pisCofinsSetting);

            foreach (var registro in pisCofins1500)
            {
                var pisCofins1500Apuracao = DBGaldeZa.CreateObject<PisCofins1500>();

                // This runs first, and the next two steps read pisCofins1500Apuracao.Id only after
                // Add has been called on it, so the copied usage rows are linked to the new
                // record.
                Adicionar1500Anterior(pisCofinsSetting, registro, pisCofins1500Apuracao);

                // Passing null for the setting means the usage rows are looked up only by the old
                // record's Id, whatever setting they were logged under.
                var creditosUsados = ObterCreditosUsadosCOFINS(null, registro.Id);

                AdicionarCreditoUsadoAnteriormente(creditosUsados, pisCofinsSetting, pisCofins1500Apuracao);
            }
        }

        /// <summary>
        /// Selects records of the entity with a final balance above zero that belong to the setting
        /// named in PisCofinsSettingIdCredito rather than the current setting's Id, ordered by
        /// credit period ascending.
        /// </summary>
        private List<PisCofins1500> ObterCreditosAnterioresCOFINS(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.EntidadeId], pisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.SaldoCreditoFim], eCondition.Greater, 0m));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], pisCofinsSetting.PisCofinsSettingIdCredito));
            query.OrderBy.Add(new OrderBy(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PeriodoApuracaoCredito]), eOrder.Ascending));
            return pisCofins1500.FillCollection<PisCofins1500>(query);
        }

        /// <summary>
        /// Builds the current-period copy of a previous record: amounts used before are accumulated
        /// into the Anterior fields, and the period's own usage fields start at zero.
        /// </summary>
        private void Adicionar1500Anterior(PisCofinsSetting pisCofinsSetting, PisCofins1500 registro1500, PisCofins1500 registro1500ApuracaoAtual)
        {
            registro1500ApuracaoAtual.EntidadeId = pisCofinsSetting.EntidadeId;
            registro1500ApuracaoAtual.DocDate = registro1500.DocDate;
            registro1500ApuracaoAtual.PeriodoApuracaoCredito = registro1500.PeriodoApuracaoCredito;
            registro1500ApuracaoAtual.IndicadorOrigemCredito = registro1500.IndicadorOrigemCredito;
            registro1500ApuracaoAtual.CnpjCedenteCredito = registro1500.CnpjCedenteCredito;
            registro1500ApuracaoAtual.TipoCredito = registro1500.TipoCredito;
            registro1500ApuracaoAtual.ValorCreditoApurado = registro1500.ValorCreditoApurado;
            registro1500ApuracaoAtual.ValorCreditoExtemporaneoApurado = registro1500.ValorCreditoExtemporaneoApurado;
            registro1500ApuracaoAtual.ValorTotalCreditoApurado = registro1500.ValorCreditoApurado + registro1500.ValorCreditoExtemporaneoApurado;
            // The prior accumulated discount plus the prior period's own discount, for example 200
            // plus 300, gives 500 already discounted.
            registro1500ApuracaoAtual.ValorCreditoDescontoAnterior = registro1500.ValorCreditoDescontoAnterior + registro1500.ValorCreditoDescontoEscrituracao;
            registro1500ApuracaoAtual.ValorCreditoRessarcimentoAnterior = registro1500.ValorCreditoRessarcimentoAnterior + registro1500.ValorCreditoRessarcimentoEscrituracao;
            registro1500ApuracaoAtual.ValorCreditoCompensacaoIntermediariaAnterior = registro1500.ValorCreditoCompensacaoIntermediariaAnterior + registro1500.ValorCreditoCompensacaoIntermediariaEscrituracao;
            // Available balance equals the stored total minus everything already used, so a total
            // of 1000 with 500 discounted and nothing refunded or compensated leaves 500; the
            // stored ValorTotalCreditoApurado of the old record is used here, not the sum computed
            // above.
            registro1500ApuracaoAtual.SaldoCreditoDisponivelEscrituracao =
                registro1500.ValorTotalCreditoApurado - registro1500ApuracaoAtual.ValorCreditoDescontoAnterior - registro1500ApuracaoAtual.ValorCreditoRessarcimentoAnterior - registro1500ApuracaoAtual.ValorCreditoCompensacaoIntermediariaAnterior;
            registro1500ApuracaoAtual.SaldoCreditoUtilizar = registro1500ApuracaoAtual.SaldoCreditoDisponivelEscrituracao;
            registro1500ApuracaoAtual.ValorCreditoDescontoEscrituracao = 0;
            registro1500ApuracaoAtual.ValorCreditoRessarcimentoEscrituracao = 0;
            registro1500ApuracaoAtual.ValorCreditoCompensacaoIntermediariaEscrituracao = 0;
            // Transferred and other amounts are copied from the old record and are still
            // subtracted from the final balance below.
            registro1500ApuracaoAtual.ValorCreditoTransferido = registro1500.ValorCreditoTransferido;
            registro1500ApuracaoAtual.ValorCreditoOutras = registro1500.ValorCreditoOutras;
            // Because the Escrituracao fields were just zeroed, the final balance is the available
            // balance minus only the transferred and other amounts.
            registro1500ApuracaoAtual.SaldoCreditoFim =
                registro1500ApuracaoAtual.SaldoCreditoDisponivelEscrituracao - registro1500ApuracaoAtual.ValorCreditoDescontoEscrituracao - registro1500ApuracaoAtual.ValorCreditoRessarcimentoEscrituracao - registro1500ApuracaoAtual.ValorCreditoCompensacaoIntermediariaEscrituracao - registro1500ApuracaoAtual.ValorCreditoTransferido - registro1500ApuracaoAtual.ValorCreditoOutras;
            registro1500ApuracaoAtual.PisCofinsSettingId = pisCofinsSetting.Id;
            registro1500ApuracaoAtual.UtilizarCreditoApuracao = registro1500.UtilizarCreditoApuracao;
            registro1500ApuracaoAtual.GeradoAutomatico = true;
            // CreditoPeriodoAnterior true marks the record as carried over, and the zero usage
            // setting shows it has not yet been consumed in this period.
            registro1500ApuracaoAtual.PisCofinsSettingIdUsouCredito = 0;
            registro1500ApuracaoAtual.CreditoPeriodoAnterior = true;
            registro1500ApuracaoAtual.Add();
        }

        /// <summary>
        /// Copies each old usage row unchanged in period and values, re-pointing it to the new
        /// record and the current setting's entity and Id.
        /// </summary>
        private void AdicionarCreditoUsadoAnteriormente(List<PisCofins1500CreditoUsado> pisCofins1500CreditoUsados, PisCofinsSetting pisCofinsSetting, PisCofins1500 pisCofins1500)
        {
            foreach (var credito in pisCofins1500CreditoUsados)
            {
                var pisCofins1500CreditosUsado = DBGaldeZa.CreateObject<PisCofins1500CreditoUsado>();
                pisCofins1500CreditosUsado.EntidadeId = pisCofinsSetting.EntidadeId;
                pisCofins1500CreditosUsado.PisCofinsSettingId = pisCofinsSetting.Id;
                pisCofins1500CreditosUsado.PisCofins1500Id = pisCofins1500.Id;
                pisCofins1500CreditosUsado.PeriodoUsoCredito = credito.PeriodoUsoCredito;
                pisCofins1500CreditosUsado.ValorCreditoUsado = credito.ValorCreditoUsado;
                pisCofins1500CreditosUsado.CreditoDisponivel = credito.CreditoDisponivel;
                pisCofins1500CreditosUsado.TotalCreditoDisponivel = credito.TotalCreditoDisponivel;
                pisCofins1500CreditosUsado.Add();
            }
        }

        /// <summary>
        /// Both filters are optional: a null setting skips the setting condition and an Id of zero
        /// skips the record condition, so with neither the query has no conditions.
        /// </summary>
        public List<PisCofins1500CreditoUsado> ObterCreditosUsadosCOFINS(PisCofinsSetting pisCofinsSetting, int pisCofins1500Id = 0)
        {
            var pisCofins1500CreditosUsado = DBGaldeZa.CreateObject<PisCofins1500CreditoUsado>();
            var query = new TableQuery(pisCofins1500CreditosUsado);
            if (pisCofinsSetting != null)
                query.Where.Add(new QueryParam(pisCofins1500CreditosUsado.Collumns[PisCofins1500CreditoUsado.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            if (pisCofins1500Id != 0)
                query.Where.Add(new QueryParam(pisCofins1500CreditosUsado.Collumns[PisCofins1500CreditoUsado.FieldsName.PisCofins1500Id], pisCofins1500Id));
            return pisCofins1500CreditosUsado.FillCollection<PisCofins1500CreditoUsado>(query).ToList();
        }

        /// <summary>
        /// The usage row takes its setting Id from the credit record, not from pisCofinsSetting,
        /// whose DataInicial only supplies the usage period.
        /// </summary>
        public void SalvarCreditoCOFINSUsado(PisCofins1500 pisCofins1500, PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500CreditosUsado = DBGaldeZa.CreateObject<PisCofins1500CreditoUsado>();
            pisCofins1500CreditosUsado.EntidadeId = pisCofins1500.EntidadeId;
            pisCofins1500CreditosUsado.PisCofins1500Id = pisCofins1500.Id;
            pisCofins1500CreditosUsado.PisCofinsSettingId = pisCofins1500.PisCofinsSettingId;
            pisCofins1500CreditosUsado.PeriodoUsoCredito = pisCofinsSetting.DataInicial;
            pisCofins1500CreditosUsado.ValorCreditoUsado = pisCofins1500.ValorCreditoDescontoEscrituracao;
            pisCofins1500CreditosUsado.CreditoDisponivel = pisCofins1500.SaldoCreditoFim;
            pisCofins1500CreditosUsado.TotalCreditoDisponivel = pisCofins1500.SaldoCreditoDisponivelEscrituracao;
            DBGaldeZa.Save(pisCofins1500CreditosUsado);
        }

        /// <summary>
        /// Only the first matching row is removed, even if several zero-valued rows exist for this
        /// period.
        /// </summary>
        private void RemoverCreditoUsadoComValorZerado(PisCofins1500 pisCofins1500, PisCofinsSetting pisCofinsSetting)
        {
            var creditoUsado = ObterCreditosUsadosCOFINS(null, pisCofins1500.Id).Where(c => c.PeriodoUsoCredito == pisCofinsSetting.DataInicial && c.ValorCreditoUsado == 0).FirstOrDefault();
            if (creditoUsado != null)
                creditoUsado.Remove();
        }

        /// <summary>
        /// Selects this setting's records for the entity whose final balance is exactly zero and
        /// whose refund amount is above zero, newest period first.
        /// </summary>
        public List<PisCofins1500> ObterCreditosAnterioresDisponiveisNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.EntidadeId], pisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.SaldoCreditoFim], eCondition.Equal, 0m));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.ValorCreditoRessarcimentoEscrituracao], eCondition.Greater, 0m));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            query.OrderBy.Add(new OrderBy(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PeriodoApuracaoCredito]), eOrder.Descending));
            return pisCofins1500.FillCollection<PisCofins1500>(query);
        }

        /// <summary>
        /// Unlike the private loader above, this matches the current setting's Id rather than
        /// PisCofinsSettingIdCredito, and orders newest period first.
        /// </summary>
        public List<PisCofins1500> ObterCreditosAnterioresDoPerdComp(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.EntidadeId], pisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.SaldoCreditoFim], eCondition.Greater, 0m));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            query.OrderBy.Add(new OrderBy(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PeriodoApuracaoCredito]), eOrder.Descending));
            return pisCofins1500.FillCollection<PisCofins1500>(query);
        }

        /// <summary>
        /// Matches only records created by SalvarRegistro1500NaoUsadosNoPeriodo, which sets
        /// GeradoAutomatico true and CreditoPeriodoAnterior false, and excludes the carried-over
        /// copies.
        /// </summary>
        public List<PisCofins1500> ObterRegistros1500GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.GeradoAutomatico], true));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1100.FieldsName.CreditoPeriodoAnterior], false));
            return pisCofins1500.FillCollection<PisCofins1500>(query).ToList();
        }

        /// <summary>
        /// Deletes every usage row of the record regardless of period or setting.
        /// </summary>
        public void RemoverCreditosUsados(int pisCofins1500Id)
        {
            var pisCofins1500CreditosUsados = ObterCreditosUsadosCOFINS(null, pisCofins1500Id);
            pisCofins1500CreditosUsados.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Has no CreditoPeriodoAnterior condition, so both carried-over copies and records built
        /// from M500 data are deleted for this setting.
        /// </summary>
        public void RemoverCreditosPeriodoAnterior(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.GeradoAutomatico], true));
            var registros1500 = pisCofins1500.FillCollection<PisCofins1500>(query).ToList();
            foreach (var registro in registros1500)
            {
                // Usage rows are removed before their parent record so that no row is left
                // pointing at a deleted record.
                RemoverCreditosUsados(registro.Id);
                registro.Remove();
            }
        }

        /// <summary>
        /// For each record with a discount recorded under this setting, the balance is restored
        /// first and then this period's usage rows are deleted.
        /// </summary>
        public void RestaurarCreditosUsados(PisCofinsSetting pisCofinsSetting)
        {
            var creditosUsadosApuracao = ObterCreditosUsadosNoPeriodo(pisCofinsSetting);
            foreach (var creditoUsadoNestaApuracao in creditosUsadosApuracao)
            {
                // Keeps only usage rows dated at this setting's DataInicial, so usage logged in
                // other periods stays in place.
                var creditosUsadosNestaApuracao = ObterCreditosUsadosCOFINS(null, creditoUsadoNestaApuracao.Id).Where(c => c.PeriodoUsoCredito == pisCofinsSetting.DataInicial).Where(c => c.PeriodoUsoCredito == pisCofinsSetting.DataInicial).ToList();
                if (creditosUsadosNestaApuracao != null)
                {
                    // ToList returns a list even when empty, so the balance is restored for every
                    // record returned by the query.
                    RestaurarCreditoUsado(creditoUsadoNestaApuracao);
                    creditosUsadosNestaApuracao.ForEach(c => RemoverCreditoUsado(c));
                }
            }
        }

        /// <summary>
        /// Records count as used in this period when their discount in this escrituração is above
        /// zero; they are returned newest period first.
        /// </summary>
        public List<PisCofins1500> ObterCreditosUsadosNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1500 = DBGaldeZa.CreateObject<PisCofins1500>();
            var query = new TableQuery(pisCofins1500);
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.EntidadeId], pisCofinsSetting.EntidadeId));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.ValorCreditoDescontoEscrituracao], eCondition.Greater, 0m));
            query.Where.Add(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));
            query.OrderBy.Add(new OrderBy(new QueryParam(pisCofins1500.Collumns[PisCofins1500.FieldsName.PeriodoApuracaoCredito]), eOrder.Descending));
            return pisCofins1500.FillCollection<PisCofins1500>(query);
        }

        /// <summary>
        /// Adds the discount back onto the final balance, for example 700 plus 300 returns to 1000,
        /// before zeroing the discount; reversing these two steps would lose the amount.
        /// </summary>
        private void RestaurarCreditoUsado(PisCofins1500 registro1500)
        {
            registro1500.StateRecord = eState.InEdition;
            registro1500.SaldoCreditoFim = registro1500.SaldoCreditoFim + registro1500.ValorCreditoDescontoEscrituracao;
            registro1500.SaldoCreditoUtilizar = registro1500.SaldoCreditoFim;
            registro1500.ValorCreditoDescontoEscrituracao = 0;
            registro1500.PisCofinsSettingIdUsouCredito = 0;
            registro1500.Update();
        }

        /// <summary>
        /// The state is set to Deleted before Remove is called.
        /// </summary>
        private void RemoverCreditoUsado(PisCofins1500CreditoUsado creditoUsadoNestePeriodo)
        {
            creditoUsadoNestePeriodo.StateRecord = eState.Deleted;
            creditoUsadoNestePeriodo.Remove();
        }


    }
}
