namespace GaldeZa.DI.Sped.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using Obberel.DI;
    using GaldeZa.DI.PisCofins.Settings;
    using GaldeZa.DI.EFDContribuicoes;
    using TaxOne.Tipos;
    public class ControleCreditosPisServico : IControleCreditosPisServico
    {
        /// <summary>
        /// Filters only by EntidadeId IN the given ids, with no setting or balance filter, so
        /// records from every setting of those entities are returned.
        /// </summary>
        public List<PisCofins1100> ObterTodos(int[] estabelecimento)
        {
            PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbq = new TableQuery(pis1100);
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.In, estabelecimento));
            return pis1100.FillCollection<PisCofins1100>(tbq);
        }
        /// <summary>
        /// Returns the entity's records that still have a positive SaldoCreditoFim and belong to
        /// the setting referenced by PisCofinsSettingIdCredito, not by the setting's own Id. They
        /// are ordered oldest period first; CarregarCreditoPis copies them in this order.
        /// </summary>
        public List<PisCofins1100> ObterCreditosAnterioresPis(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbq = new TableQuery(pis1100);

            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.Equal,
                pisCofinsSetting.EntidadeId));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[GaldeZa.DI.PisCofins.Settings.PisCofins1100.FieldsName.SaldoCreditoFim]
                , eCondition.GreaterThan, 0));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal,
                pisCofinsSetting.PisCofinsSettingIdCredito));
            tbq.OrderBy.Add(new OrderBy(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PeriodoApuracaoCredito]), eOrder.ASC));
            return pis1100.FillCollection<PisCofins1100>(tbq);
        }
        /// <summary>
        /// Writes a snapshot of the record's current figures: the amount used is
        /// ValorCreditoDescontoEscrituracao, the balance left is SaldoCreditoFim and the total is
        /// SaldoCreditoDisponivelEscrituracao. The row is dated at the setting's DataInicial. The
        /// setting id comes from the record, not from pisCofinsSetting. Callers run this after
        /// Update or Add, so the row holds the final values and the record's Id.
        /// </summary>
        public void SalvarCreditoPISUsado(PisCofins1100 pisCofins1100, PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100CreditoUsado creditoUsado = DBTaxOne.CreateObject<PisCofins1100CreditoUsado>();

            creditoUsado.EntidadeId = pisCofins1100.EntidadeId;
            creditoUsado.PisCofins1100Id = pisCofins1100.Id;
            creditoUsado.PisCofinsSettingId = pisCofins1100.PisCofinsSettingId;
            creditoUsado.PeriodoUsoCredito = pisCofinsSetting.DataInicial;
            creditoUsado.ValorCreditoUsado = pisCofins1100.ValorCreditoDescontoEscrituracao;
            creditoUsado.CreditoDisponivel = pisCofins1100.SaldoCreditoFim;
            creditoUsado.TotalCreditoDisponivel = pisCofins1100.SaldoCreditoDisponivelEscrituracao;
            DBTaxOne.Save(creditoUsado);
        }
        /// <summary>
        /// Removes at most one row: the first usage row of this record dated at DataInicial whose
        /// amount used is zero. Other zero rows for that date stay.
        /// </summary>
        private void RemoverCreditoUsadoComValorZerado(PisCofins1100 pisCofins1100, PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100CreditoUsado registroZerado = ObterCreditosUsadosPIS(null, pisCofins1100.Id).Where(c => c.PeriodoUsoCredito == pisCofinsSetting.DataInicial && c.ValorCreditoUsado == 0).FirstOrDefault();
            if (registroZerado != null) registroZerado.Remove();
        }
        /// <summary>
        /// Replaces, rather than adds to, the amount used. For example, an available 1000 with
        /// valorUtilizado 300 gives SaldoCreditoFim and SaldoCreditoUtilizar of 700. After saving,
        /// the usage row is logged. A valorUtilizado of 0 produces a zero usage row, which the
        /// final step then deletes again.
        /// </summary>
        public void AtualizarValoresCreditoPis(PisCofins1100 pisCofins1100, decimal valorUtilizado, PisCofinsSetting pisCofinsSetting)
        {
            // The record is marked as modified before Update is called.
            pisCofins1100.StateRecord = eState.Modified;
            pisCofins1100.ValorCreditoDescontoEscrituracao = valorUtilizado;
            pisCofins1100.SaldoCreditoFim = pisCofins1100.SaldoCreditoDisponivelEscrituracao - pisCofins1100.ValorCreditoDescontoEscrituracao;
            pisCofins1100.SaldoCreditoUtilizar = pisCofins1100.SaldoCreditoFim;
            pisCofins1100.PisCofinsSettingIdUsouCredito = pisCofinsSetting.Id;
            pisCofins1100.Update();

            SalvarCreditoPISUsado(pisCofins1100, pisCofinsSetting);

            RemoverCreditoUsadoComValorZerado(pisCofins1100,pisCofinsSetting);
        }
        public void SalvarRegistro1100APartirM100(List<PisCofinsM100> registrosM100, IContribStore contribStore)
        {
            var registrosAgrupados = registrosM100.GroupBy(c => new { c.Id ,c.EntidadeId, c.DocDate, c.TipoCredito, c.PisCofinsSettingId });

            foreach (var registro in registrosAgrupados)
            {
                // A group whose positive and negative amounts cancel to zero is also skipped.
                if (registro.Sum(c => c.ValorCreditoDisponivel) == 0) continue;

                PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();

                pis1100.EntidadeId = registro.Key.EntidadeId;
                pis1100.DocDate = registro.Key.DocDate;
                // Keeps only year and month. A DocDate on the 17th of a month becomes day 1 of
                // that month.
                pis1100.PeriodoApuracaoCredito = new System.DateTime(registro.Key.DocDate.Year, registro.Key.DocDate.Month, 1);
                pis1100.IndicadorOrigemCredito = 1;
                pis1100.CnpjCedenteCredito = string.Empty;
                pis1100.TipoCredito = registro.Key.TipoCredito.To<int>();
                pis1100.ValorCreditoApurado = registro.Sum(c => c.ValorCreditoDisponivel);
                pis1100.ValorCreditoExtemporaneoApurado = 0;
                pis1100.ValorTotalCreditoApurado = registro.Sum(c => c.ValorCreditoDisponivel);
                pis1100.ValorCreditoDescontoAnterior = 0;
                pis1100.ValorCreditoRessarcimentoAnterior = 0;
                pis1100.ValorCreditoCompensacaoIntermediariaAnterior = 0;
                pis1100.SaldoCreditoDisponivelEscrituracao = registro.Sum(c => c.ValorCreditoDisponivel);
                pis1100.ValorCreditoDescontoEscrituracao = registro.Sum(c => c.ValorCreditoDescontado);
                pis1100.ValorCreditoRessarcimentoEscrituracao = 0;
                pis1100.ValorCreditoCompensacaoIntermediariaEscrituracao = 0;
                pis1100.ValorCreditoTransferido = 0;
                pis1100.ValorCreditoOutras = 0;
                pis1100.SaldoCreditoFim = registro.Sum(c => c.SaldoCreditos);
                pis1100.PisCofinsSettingId = registro.Key.PisCofinsSettingId;
                // GeradoAutomatico true together with CreditoPeriodoAnterior false is the
                // combination ObterRegistros1100GeradosAutomaticamente selects.
                pis1100.UtilizarCreditoApuracao = true;
                pis1100.GeradoAutomatico = true;
                pis1100.CreditoPeriodoAnterior = false;
                pis1100.Add();

                // The usage row is dated at contribStore's setting's DataInicial. The new record
                // is also appended to the store's list, so later steps of the same run see it
                // without querying.
                SalvarCreditoPISUsado(pis1100, contribStore.PisCofinsSetting);

                contribStore.ControleCreditosPis1100.Add(pis1100);
            }
        }

        /// <summary>
        /// Each argument adds a filter only when set. null and 0 skip their filter, so a call with
        /// both defaults returns every usage row in the table. Every caller in this class passes
        /// null and a record Id.
        /// </summary>
        public List<PisCofins1100CreditoUsado> ObterCreditosUsadosPIS(PisCofinsSetting pisCofinsSetting = null, int pisCofins1100Id = 0)
        {
            PisCofins1100CreditoUsado pisCofins1100CreditoUsado = DBTaxOne.CreateObject<PisCofins1100CreditoUsado>();
            TableQuery tbQ = new TableQuery(pisCofins1100CreditoUsado);

            if(pisCofinsSetting != null)
                tbQ.Where.Add(new QueryParam(pisCofins1100CreditoUsado.Collumns[PisCofins1100CreditoUsado.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));

            if (pisCofins1100Id != 0)
                tbQ.Where.Add(new QueryParam(pisCofins1100CreditoUsado.Collumns[PisCofins1100CreditoUsado.FieldsName.PisCofins1100Id], eCondition.Equal, pisCofins1100Id));

            return pisCofins1100CreditoUsado.FillCollection<PisCofins1100CreditoUsado>(tbQ).ToList();
        }

        /// <summary>
        /// Selects the setting's records produced from M100 rows. Carried-over copies are excluded
        /// because Adicionar1100Anterior sets CreditoPeriodoAnterior to true.
        /// </summary>
        public List<PisCofins1100> ObterRegistros1100GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100 pisCofins1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbQ = new TableQuery(pisCofins1100);

            tbQ.Where.Add(new QueryParam(pisCofins1100.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            tbQ.Where.Add(new QueryParam(pisCofins1100.Collumns[PisCofins1100.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            tbQ.Where.Add(new QueryParam(pisCofins1100.Collumns[PisCofins1100.FieldsName.CreditoPeriodoAnterior], eCondition.Equal, false));


            return pisCofins1100.FillCollection<PisCofins1100>(tbQ).ToList();
        }
        /// <summary>
        /// Each qualifying record is first copied into a new record under this setting, and then
        /// its usage history is copied. The history copies read pis1100ApuracaoAtual.Id, so they
        /// must run after Adicionar1100Anterior has called Add on it.
        /// </summary>
        public void CarregarCreditoPis(PisCofinsSetting pisCofinsSetting)
        {
            List<PisCofins1100> Registro1100PeriodoAnterior = ObterCreditosAnterioresPis(pisCofinsSetting);

            foreach (PisCofins1100 registro1100 in Registro1100PeriodoAnterior)
            {
                PisCofins1100 pis1100ApuracaoAtual = DBTaxOne.CreateObject<PisCofins1100>();
                Adicionar1100Anterior(pisCofinsSetting, registro1100, pis1100ApuracaoAtual);

                List<PisCofins1100CreditoUsado> pisCofins1100CreditoUsados = ObterCreditosUsadosPIS(null, registro1100.Id);
                AdicionarCreditoUsadoAnteriormente(pisCofins1100CreditoUsados, pisCofinsSetting, pis1100ApuracaoAtual);
            }
        }

        /// <summary>
        /// Moves the source's current-period amounts into the "Anterior" columns, zeroes the
        /// current-period columns and derives the balances. For example, a total of 1000, a prior
        /// desconto of 200 and a current desconto of 300 give a new ValorCreditoDescontoAnterior of
        /// 500. The available balance is then 1000 − 500 = 500, and SaldoCreditoFim is 500 less the
        /// copied Transferido and Outras.
        /// </summary>
        private void Adicionar1100Anterior(PisCofinsSetting pisCofinsSetting, PisCofins1100 registro1100, PisCofins1100 registro1100ApuracaoAtual)
        {
            registro1100ApuracaoAtual.EntidadeId = pisCofinsSetting.EntidadeId;
            registro1100ApuracaoAtual.DocDate = registro1100.DocDate;
            registro1100ApuracaoAtual.PeriodoApuracaoCredito = registro1100.PeriodoApuracaoCredito;
            registro1100ApuracaoAtual.IndicadorOrigemCredito = registro1100.IndicadorOrigemCredito;
            registro1100ApuracaoAtual.CnpjCedenteCredito = registro1100.CnpjCedenteCredito;
            registro1100ApuracaoAtual.TipoCredito = registro1100.TipoCredito;
            registro1100ApuracaoAtual.ValorCreditoApurado = registro1100.ValorCreditoApurado;
            registro1100ApuracaoAtual.ValorCreditoExtemporaneoApurado = registro1100.ValorCreditoExtemporaneoApurado;
            registro1100ApuracaoAtual.ValorTotalCreditoApurado = registro1100.ValorCreditoApurado + registro1100.ValorCreditoExtemporaneoApurado;
            registro1100ApuracaoAtual.ValorCreditoDescontoAnterior = registro1100.ValorCreditoDescontoAnterior + registro1100.ValorCreditoDescontoEscrituracao;
            registro1100ApuracaoAtual.ValorCreditoRessarcimentoAnterior = registro1100.ValorCreditoRessarcimentoAnterior + registro1100.ValorCreditoRessarcimentoEscrituracao;
            registro1100ApuracaoAtual.ValorCreditoCompensacaoIntermediariaAnterior = registro1100.ValorCreditoCompensacaoIntermediariaAnterior + registro1100.ValorCreditoCompensacaoIntermediariaEscrituracao;
            // Starts from the source's stored ValorTotalCreditoApurado, not from the value
            // recomputed two lines above.
            registro1100ApuracaoAtual.SaldoCreditoDisponivelEscrituracao = registro1100.ValorTotalCreditoApurado - registro1100ApuracaoAtual.ValorCreditoDescontoAnterior - registro1100ApuracaoAtual.ValorCreditoRessarcimentoAnterior - registro1100ApuracaoAtual.ValorCreditoCompensacaoIntermediariaAnterior;
            registro1100ApuracaoAtual.SaldoCreditoUtilizar = registro1100ApuracaoAtual.SaldoCreditoDisponivelEscrituracao;
            registro1100ApuracaoAtual.ValorCreditoDescontoEscrituracao = 0;
            registro1100ApuracaoAtual.ValorCreditoRessarcimentoEscrituracao = 0;
            registro1100ApuracaoAtual.ValorCreditoCompensacaoIntermediariaEscrituracao = 0;
            registro1100ApuracaoAtual.ValorCreditoTransferido = registro1100.ValorCreditoTransferido;
            registro1100ApuracaoAtual.ValorCreditoOutras = registro1100.ValorCreditoOutras;
            registro1100ApuracaoAtual.SaldoCreditoFim = registro1100ApuracaoAtual.SaldoCreditoDisponivelEscrituracao - registro1100ApuracaoAtual.ValorCreditoDescontoEscrituracao - registro1100ApuracaoAtual.ValorCreditoRessarcimentoEscrituracao -
                registro1100ApuracaoAtual.ValorCreditoCompensacaoIntermediariaEscrituracao - registro1100ApuracaoAtual.ValorCreditoTransferido - registro1100ApuracaoAtual.ValorCreditoOutras;
            registro1100ApuracaoAtual.PisCofinsSettingId = pisCofinsSetting.Id;
            registro1100ApuracaoAtual.UtilizarCreditoApuracao = registro1100.UtilizarCreditoApuracao;
            // GeradoAutomatico true makes RemoverCreditosPeriodoAnterior delete these copies.
            // CreditoPeriodoAnterior true keeps them out of
            // ObterRegistros1100GeradosAutomaticamente, and a PisCofinsSettingIdUsouCredito of 0
            // marks the copy as not yet used.
            registro1100ApuracaoAtual.GeradoAutomatico = true;
            registro1100ApuracaoAtual.PisCofinsSettingIdUsouCredito = 0;
            registro1100ApuracaoAtual.CreditoPeriodoAnterior = true;
            registro1100ApuracaoAtual.Add();
        }
        /// <summary>
        /// Copies each usage row with its period and amounts unchanged, re-pointed to the current
        /// setting and the new record. An empty list adds nothing.
        /// </summary>
        private void AdicionarCreditoUsadoAnteriormente(List<PisCofins1100CreditoUsado> pisCofins1100CreditoUsados, PisCofinsSetting pisCofinsSetting, PisCofins1100 pisCofins1100)
        {
            foreach (PisCofins1100CreditoUsado registro in pisCofins1100CreditoUsados)
            {
                PisCofins1100CreditoUsado pisCofins1100CreditoUsado = DBTaxOne.CreateObject<PisCofins1100CreditoUsado>();

                pisCofins1100CreditoUsado.EntidadeId = pisCofinsSetting.EntidadeId;
                pisCofins1100CreditoUsado.PisCofinsSettingId = pisCofinsSetting.Id;
                pisCofins1100CreditoUsado.PisCofins1100Id = pisCofins1100.Id;
                pisCofins1100CreditoUsado.PeriodoUsoCredito = registro.PeriodoUsoCredito;
                pisCofins1100CreditoUsado.ValorCreditoUsado = registro.ValorCreditoUsado;
                pisCofins1100CreditoUsado.CreditoDisponivel = registro.CreditoDisponivel;
                pisCofins1100CreditoUsado.TotalCreditoDisponivel = registro.TotalCreditoDisponivel;

                pisCofins1100CreditoUsado.Add();
            }
        }
        /// <summary>
        /// Uses the same filters as ObterCreditosAnterioresPis, but matches the setting's own Id
        /// and orders the newest period first.
        /// </summary>
        public List<PisCofins1100> ObterCreditosAnterioresDisponiveisNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbq = new TableQuery(pis1100);

            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.Equal,
                pisCofinsSetting.EntidadeId));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[GaldeZa.DI.PisCofins.Settings.PisCofins1100.FieldsName.SaldoCreditoFim]
                , eCondition.GreaterThan, 0));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal,
                pisCofinsSetting.Id));
            tbq.OrderBy.Add(new OrderBy(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PeriodoApuracaoCredito]), eOrder.DESC));
            return pis1100.FillCollection<PisCofins1100>(tbq);
        }

        /// <summary>
        /// Selects the setting's records whose balance is fully consumed (SaldoCreditoFim = 0) and
        /// that carry a positive ressarcimento amount, newest period first.
        /// </summary>
        public List<PisCofins1100> ObterCreditosAnterioresDoPerdComp(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbq = new TableQuery(pis1100);

            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.Equal,
                pisCofinsSetting.EntidadeId));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.SaldoCreditoFim]
                , eCondition.Equal, 0));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.ValorCreditoRessarcimentoEscrituracao]
                , eCondition.GreaterThan, 0));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal,
                pisCofinsSetting.Id));
            tbq.OrderBy.Add(new OrderBy(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PeriodoApuracaoCredito]), eOrder.DESC));
            return pis1100.FillCollection<PisCofins1100>(tbq);
        }

        /// <summary>
        /// With an id of 0, ObterCreditosUsadosPIS applies no filter, so every usage row in the
        /// table is removed.
        /// </summary>
        public void RemoverCreditosUsados(int pisCofins1100Id) => ObterCreditosUsadosPIS(null, pisCofins1100Id).ForEach(c => c.Remove());

        /// <summary>
        /// Deletes every GeradoAutomatico record of the setting, both M100-generated ones and
        /// carried-over copies. Each record's usage rows are removed before the record itself.
        /// ToList takes a snapshot so that removal does not disturb the loop.
        /// </summary>
        public void RemoverCreditosPeriodoAnterior(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbq = new TableQuery(pis1100);

            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal,
                pisCofinsSetting.Id));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.GeradoAutomatico], eCondition.Equal, true));

            var paraRemover = pis1100.FillCollection<PisCofins1100>(tbq);
            foreach(PisCofins1100 registroRemover in paraRemover.ToList())
            {
                RemoverCreditosUsados(registroRemover.Id);
                registroRemover.Remove();
            }
        }

        /// <summary>
        /// Only records with a usage row dated at DataInicial are restored. A record used only on
        /// other dates keeps its desconto and balance.
        /// </summary>
        public void RestaurarCreditosUsados(PisCofinsSetting pisCofinsSetting)
        {
            foreach (PisCofins1100 credito1100 in ObterCreditosUsadosNoPeriodo(pisCofinsSetting))
            {
                List<PisCofins1100CreditoUsado> creditosUsagosNestePeriodo = ObterCreditosUsadosPIS(null, credito1100.Id).Where(c => c.PeriodoUsoCredito == pisCofinsSetting.DataInicial).ToList();

                if (creditosUsagosNestePeriodo.Any())
                {
                    RestaurarCreditoUsado(credito1100);
                    // Restoration happens once per record, however many matching rows are then
                    // deleted.
                    creditosUsagosNestePeriodo.ForEach(c => RemoverCreditoUsado(c));
                }
            }
        }
        /// <summary>
        /// Selects the setting's records that currently show a positive amount used, oldest period
        /// first.
        /// </summary>
        public List<PisCofins1100> ObterCreditosUsadosNoPeriodo(PisCofinsSetting pisCofinsSetting)
        {
            PisCofins1100 pis1100 = DBTaxOne.CreateObject<PisCofins1100>();
            TableQuery tbq = new TableQuery(pis1100);

            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.Equal,
                pisCofinsSetting.EntidadeId));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[GaldeZa.DI.PisCofins.Settings.PisCofins1100.FieldsName.ValorCreditoDescontoEscrituracao]
                , eCondition.GreaterThan, 0));
            tbq.Where.Add(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal,
                pisCofinsSetting.Id));
            tbq.OrderBy.Add(new OrderBy(new QueryParam(pis1100.Collumns[PisCofins1100.FieldsName.PeriodoApuracaoCredito]), eOrder.ASC));
            return pis1100.FillCollection<PisCofins1100>(tbq);
        }

        /// <summary>
        /// Undoes AtualizarValoresCreditoPis by adding the record's whole current desconto back.
        /// For example, a SaldoCreditoFim of 700 with a desconto of 300 becomes 1000, with the
        /// desconto set to 0 and the user setting cleared to 0.
        /// </summary>
        private void RestaurarCreditoUsado(PisCofins1100 registro1100)
        {
            registro1100.StateRecord = eState.Modified;
            registro1100.SaldoCreditoFim += registro1100.ValorCreditoDescontoEscrituracao;
            registro1100.SaldoCreditoUtilizar = registro1100.SaldoCreditoFim;
            registro1100.ValorCreditoDescontoEscrituracao = 0;
            registro1100.PisCofinsSettingIdUsouCredito = 0;
            registro1100.Update();
        }
        /// <summary>
        /// The row's state is set to Removed before Remove is called.
        /// </summary>
        private void RemoverCreditoUsado(PisCofins1100CreditoUsado creditoUsadoNestePeriodo)
        {
            creditoUsadoNestePeriodo.StateRecord = eState.Removed;
            creditoUsadoNestePeriodo.Remove();
        }
    }
}
