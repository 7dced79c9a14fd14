/*
 * Maps rows of the ApuracaoPeriodo table, each one a date range for one Entidade and Imposto pair
 * with an open or closed Status, and builds consecutive ranges of them. CreatePeriodo first checks
 * that a new span continues where the last saved range ends, using GetNextPeriodicDate and
 * GetLastPeriodo. It then splits the span by the tax's periodicity into daily, ten-day, monthly or
 * yearly rows and saves them together. Hooks set in the constructor strip the time from both dates
 * before an insert. Before a delete they refuse closed periods and any period that has a later
 * one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Utils;
using GaldeZa.DI.Entidades;
using GaldeZa.Dominio;
using TaxOne.Infra;
using TaxOne.Tipos;
using GaldeZa.Comum;

namespace GaldeZa.DI.Apuracao
{
    public class ApuracaoPeriodo : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string Imposto = "Imposto";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string Status = "Status";
            public static readonly string StatusContabilizacao = "StatusContabilizacao";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string Entidade = "Nº Entidade";
            public static readonly string Imposto = "Imposto";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Status = "Status";
            public static readonly string StatusContabilizacao = "Status Contabilização";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private readonly TableAdapterField m_Imposto = new TableAdapterField(FieldsName.Imposto, FieldsDescription.Imposto, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_Status = new TableAdapterField(FieldsName.Status, FieldsDescription.Status, DbType.Int32);
        private readonly TableAdapterField m_StatusContabilizacao = new TableAdapterField(FieldsName.StatusContabilizacao, FieldsDescription.StatusContabilizacao, DbType.Int32);
        /// <summary>
        /// Binds the adapter to the ApuracaoPeriodo table and wires the add and remove guards. The
        /// copy constructor chains here, so copies get the guards too.
        /// </summary>
        public ApuracaoPeriodo()
            : base("ApuracaoPeriodo")
        {
            OnBeforeAdd += new TableAdapterEventHandler(ApuracaoPeriodo_OnBeforeAdd);
            OnBeforeRemove += new TableAdapterEventHandler(ApuracaoPeriodo_OnBeforeRemove);
        }

        private void ApuracaoPeriodo_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
           // Inserts store both dates at midnight, so the equality test in CreatePeriodo and the
           // day-after value from GetNextPeriodicDate compare whole days.
           DataInicial=DataInicial.Date;
           DataFinal=DataFinal.Date;
        }
        

        private void ApuracaoPeriodo_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            // Closed periods cannot be deleted. An open one is still checked for successors below.
            if (StatusEnum == StatusPeriodoEnum.Fechado)
            {
                throw new Exception("Somente períodos abertos podem ser removidos.");
            }
            CheckIfExistPeriodicAfterThis();
        }

        private void CheckIfExistPeriodicAfterThis()
        {
            // Runs the lookup on a fresh instance. This record's Entidade, Imposto and DataFinal
            // only supply the filter values.
            var periodo = DBTaxOne.CreateObject<ApuracaoPeriodo>();
            var tQuery = new TableQuery(periodo);

            tQuery.Top = 1;
            tQuery.Where.Add(new QueryParam(periodo.Collumns[FieldsName.Entidade], Entidade));
            tQuery.Where.Add(new QueryParam(periodo.Collumns[FieldsName.Imposto], Imposto));
            // Any period of the same entity and tax that starts after this one ends blocks the
            // removal. Top is 1 because a single match is enough to throw.
            tQuery.Where.Add(new QueryParam(periodo.Collumns[FieldsName.DataInicial], eCondition.MoreThan, DataFinal));

            var dt = periodo.GetData(tQuery);

            if (dt.Rows.Count > 0)
            {
                throw new Exception("Existe ao menos um periodo após esse, remova-o antes.");
            }
        }

        public ApuracaoPeriodo(ApuracaoPeriodo pApuracaoPeriodo)
            : this()
        {
            CopyBy(pApuracaoPeriodo);
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public int Imposto
        {
            get { return m_Imposto.GetInt32(); }
            set { m_Imposto.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public int Status
        {
            get { return m_Status.GetInt32(); }
            set { m_Status.Value = value; }
        }

        public int StatusContabilizacao
        {
            get { return m_StatusContabilizacao.GetInt32(); }
            set { m_StatusContabilizacao.Value = value; }
        }

        public StatusPeriodoContabilizacaoEnum StatusPeriodoContabilizacaoEnum
        {
            get { return (StatusPeriodoContabilizacaoEnum)m_StatusContabilizacao.GetInt32(); }
            set { m_StatusContabilizacao.Value = (int)value; }
        }

        public StatusPeriodoEnum StatusEnum
        {
            get { return (StatusPeriodoEnum)m_Status.GetInt32(); }
            set { m_Status.Value = (int)value; }
        }

        /// <summary>
        /// The entity filter always applies. Tax is filtered only when pTax &gt; 0, and status only
        /// when it is given and is not the enum's default value. Each date bound applies only when
        /// given: the start is cut to midnight and compared &gt;= against DataInicial, and the end
        /// is compared &lt;= against DataFinal as passed.
        /// </summary>
        public List<ApuracaoPeriodo> GetByEntity(int pEntity, int pTax, StatusPeriodoEnum? pStatus, DateTime? pDateStart, DateTime? pDateEnd)
        {
            var periodo = new TableQuery(this);

            periodo.Where.Add(new QueryParam(m_Entidade, pEntity));
            if (pTax > 0) periodo.Where.Add(new QueryParam(m_Imposto, pTax));
            if (pStatus.HasValue && pStatus.Value != default(StatusPeriodoEnum)) periodo.Where.Add(new QueryParam(m_Status, pStatus.To<int>()));
            if (pDateStart.HasValue) periodo.Where.Add(new QueryParam(m_DataInicial, eCondition.MoreThanOrEqual, pDateStart.Value.Date));
            if (pDateEnd.HasValue) periodo.Where.Add(new QueryParam(m_DataFinal, eCondition.LessThanOrEqual, pDateEnd));
            return FillCollection<ApuracaoPeriodo>(GetData(periodo).Rows);
        }

        /// <summary>
        /// Returns every period of the entity, for any tax and status.
        /// </summary>
        public List<ApuracaoPeriodo> GetByEntity(int pEntity)
        {
            var periodo = new TableQuery(this);
            periodo.Where.Add(new QueryParam(m_Entidade, pEntity));
            return FillCollection<ApuracaoPeriodo>(GetData(periodo).Rows);
        }

        /// <summary>
        /// Creates the same span for every entity × tax pair, each as a new open record with
        /// StatusContabilizacao 1. An exception for one pair, such as a start-date mismatch or no
        /// period generated, stops the loop, so the remaining pairs are not attempted.
        /// </summary>
        public void CreatePeriodo(List<Entidade> entidades, List<Imposto> impostos, DateTime datatInicio, DateTime datatFinal)
        {
            foreach (var entidade in entidades)
            {
                foreach (var imposto in impostos)
                {
                    ApuracaoPeriodo apuracaoperiodo = DBTaxOne.CreateObject<ApuracaoPeriodo>();
                    apuracaoperiodo.Entidade = entidade.ID;
                    apuracaoperiodo.Imposto = imposto.ID;
                    apuracaoperiodo.StatusEnum=StatusPeriodoEnum.Aberto;
                    apuracaoperiodo.StatusContabilizacao = 1;
                    apuracaoperiodo.CreatePeriodo(datatInicio, datatFinal);
                }
            }
        }

        /// <summary>
        /// Entidade and Imposto must be set beforehand. Every generated row is a copy of this
        /// instance with only its two dates changed.
        /// </summary>
        public void CreatePeriodo(DateTime pDatatInicio, DateTime pDatatFinal)
        {
            // The start must equal the day after the last saved DataFinal, or the tax's
            // DataVigencia when there is none. A mismatch throws only when a previous period
            // exists, so the first span of a pair may start on any date. The check uses a copy
            // because GetLastPeriodo loads the found row into the instance it is called on.
            if (pDatatInicio != GetNextPeriodicDate(Entidade, Imposto).Date)
            {
                var apuracaoPeriodoAtual = new ApuracaoPeriodo(this);
                if (apuracaoPeriodoAtual.GetLastPeriodo(apuracaoPeriodoAtual.Entidade, apuracaoPeriodoAtual.Imposto))
                {
                    throw new Exception("Data Inicial difere da data de vigência do imposto ou do último periodo criado.");
                }
            }
            
            List<ApuracaoPeriodo> collection = new List<ApuracaoPeriodo>();
            Imposto imposto = DBTaxOne.GetByKey<Imposto>(Imposto, "Imposto");
            DateTime dataInicio = pDatatInicio.Date;
            
            switch (imposto.PeriodicidadeEnum)
            {
                case PeriodicidadeEnum.Daily:
                    // Daily spans must lie within one month. The loop runs the day difference + 1
                    // times, so days 1 to 3 of a month give three one-day periods.
                    CheckIfMonthAndYerIsSame(pDatatInicio, pDatatFinal);
                    var diffThirdMonth = DateTimeUtil.DateDiff(DateInterval.Day, pDatatInicio, pDatatFinal);
                    for (int i = 0; i <= diffThirdMonth; i++)
                    {
                        collection.Add(new ApuracaoPeriodo(this) { DataInicial = dataInicio.Date, DataFinal = dataInicio.Date });
                        dataInicio = dataInicio.AddDays(1);
                    }
                    break;
                case PeriodicidadeEnum.ThirdMonth:
                    // Ten-day split within one month. Each pass takes start to start+9 days and
                    // moves the cursor 10 days on. If that end falls in the next month or the
                    // start is after day 20, the end becomes start + 1 month − start day, and the
                    // cursor moves to the day after it. For days 1 to 31 of March this gives 1–10,
                    // 11–20 and 21–31. A period starts only while the cursor is before
                    // pDatatFinal.
                    CheckIfMonthAndYerIsSame(pDatatInicio, pDatatFinal);
                    var jTeceira = pDatatInicio.ToBinary();
                    var dataTeceira = pDatatFinal.ToBinary();
                    for (; jTeceira < dataTeceira; jTeceira++)
                    {
                        var periodo = new ApuracaoPeriodo(this);
                        periodo.DataInicial = new DateTime(jTeceira).Date;
                        periodo.DataFinal = new DateTime(jTeceira).AddDays(9).Date;
                        jTeceira = new DateTime(jTeceira).AddDays(10).ToBinary();
                        if (periodo.DataFinal.Month > periodo.DataInicial.Month || periodo.DataInicial.Day > 20)
                        {
                            periodo.DataFinal = periodo.DataInicial.AddMonths(1);
                            periodo.DataFinal = periodo.DataFinal.AddDays(-periodo.DataInicial.Day).Date;
                            jTeceira = periodo.DataFinal.AddDays(1).ToBinary();
                        }
                        collection.Add(periodo);
                    }
                    break;
                case PeriodicidadeEnum.Monthly:
                    // Monthly split: each period ends at start + 1 month − start day, and the next
                    // one begins the day after. A start on 15 January gives 15–31 January, then
                    // 1–28/29 February, and so on while the cursor is before pDatatFinal. There is
                    // no same-month check here.
                    var j = pDatatInicio.ToBinary();
                    var dataMensal = pDatatFinal.ToBinary();
                    for (; j < dataMensal; j++)
                    {
                        var periodo = new ApuracaoPeriodo(this);
                        periodo.DataInicial = new DateTime(j).Date;
                        periodo.DataFinal = periodo.DataInicial.AddMonths(1).AddDays(-periodo.DataInicial.Day).Date;
                        j = periodo.DataFinal.AddDays(1).ToBinary();
                        collection.Add(periodo);
                    }
                    break;
                case PeriodicidadeEnum.Annual:
                    // Creates one full calendar year for each year from the start year to the end
                    // year inclusive. The day and month of the inputs are ignored.
                    for (int i = pDatatInicio.Year; i <= pDatatFinal.Year; i++)
                    {
                        ApuracaoPeriodo periodo = new ApuracaoPeriodo(this);

                        periodo.DataInicial = new DateTime(i, 1, 1).Date;
                        periodo.DataFinal = new DateTime(i, 12, 31).Date;

                        collection.Add(periodo);
                    }
                    break;
            }

            // Reached when the tax's periodicity matches no case or the dates produce no pass. For
            // example, a monthly start that is not before the end gives no periods.
            if (collection.Count == 0)
            {
                throw new Exception("Não foi gerado periodo contábil.");
            }

            // Rows are saved only after the whole span is built, so a check that throws above
            // saves nothing for this pair.
            SaveLines(collection);
        }

        /// <summary>
        /// Throws unless both dates fall in the same month of the same year. The daily and ten-day
        /// splits depend on this.
        /// </summary>
        private void CheckIfMonthAndYerIsSame(DateTime pDatatInicio, DateTime pDatatFinal)
        {
            if (pDatatInicio.Month != pDatatFinal.Month || pDatatInicio.Year != pDatatFinal.Year)
            {
                throw new Exception("Periodo de datas devem estar dentro do mês");
            }
        }
        /// <summary>
        /// Loads the entity/tax period that comes last in DataFinal order into this instance and
        /// returns true. When none exists it returns false and leaves the instance as it was.
        /// Callers that need their own values kept call it on another instance.
        /// </summary>
        public bool GetLastPeriodo(int pEntity, int pTax)
        {
            TableQuery query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_Entidade, pEntity));
            query.Where.Add(new QueryParam(m_Imposto, pTax));
            query.OrderBy.Add(new OrderBy(new QueryParam(m_DataFinal)));

            DataTable dt = GetData(query);

            bool success = dt.Rows.Count > 0;

            if (success)
                LoadFrom(dt.Rows[dt.Rows.Count - 1]);

            return success;
        }
        /// <summary>
        /// Returns the day after the last period's DataFinal. With no period yet, it returns the
        /// tax's DataVigencia, looked up by this instance's Imposto rather than by pTax.
        /// </summary>
        public DateTime GetNextPeriodicDate(int pEntity, int pTax)
        {
            ApuracaoPeriodo periodo = DBTaxOne.CreateObject<ApuracaoPeriodo>();

            if (periodo.GetLastPeriodo(pEntity, pTax))
                return periodo.DataFinal.AddDays(1);

            return DBTaxOne.GetByKey<Imposto>(Imposto, "Imposto").DataVigencia;
        }

        /// <summary>
        /// Fills this instance with the next range without saving it. Daily, ten-day and monthly
        /// taxes all get start + 1 month − start day, so a start on day 1 ends on that month's last
        /// day. Annual taxes get start + 1 year − start day, so 1 January ends on 31 December of
        /// the same year.
        /// </summary>
        public void SetNextPeriod()
        {
            DataInicial = GetNextPeriodicDate(Entidade, Imposto);

            Imposto imposto = DBTaxOne.GetByKey<Imposto>(Imposto, "Imposto");

            switch (imposto.PeriodicidadeEnum)
            {
                case PeriodicidadeEnum.Daily:
                case PeriodicidadeEnum.ThirdMonth:
                case PeriodicidadeEnum.Monthly:
                    DataFinal = DataInicial.AddMonths(1);
                    DataFinal = DataFinal.AddDays(-DataInicial.Day);
                    break;
                case PeriodicidadeEnum.Annual:
                    DataFinal = DataInicial.AddYears(1);
                    DataFinal = DataFinal.AddDays(-DataInicial.Day);
                    break;
            }
        }

        /// <summary>
        /// Returns true only when exactly one open period of the entity and tax has an ID at or
        /// below pPreviousPeriodic. This comes from switching the last filter to &lt; against
        /// pPreviousPeriodic + 1. Zero or several matches return false.
        /// </summary>
        public bool IsLastPeriodOpen(int pEntity, int pTax, int pPreviousPeriodic)
        {
            TableQuery query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_Entidade, pEntity));
            query.Where.Add(new QueryParam(m_Imposto, pTax));
            query.Where.Add(new QueryParam(m_Status, StatusPeriodoEnum.Aberto.To<int>()));
            query.Where.Add(new QueryParam(m_ID, pPreviousPeriodic + 1));
            query.Where[query.Where.Count - 1].Condition = eCondition.LessThan;
            query.OrderBy.Add(new OrderBy(new QueryParam(m_ID)));
            query.OrderBy.Add(new OrderBy(new QueryParam(m_DataFinal)));
            return GetData(query).Rows.Count == 1;
        }

        /// <summary>
        /// Mirror check: returns true only when exactly one closed period of the entity and tax has
        /// an ID at or above pPreviousPeriodic, through &gt; against pPreviousPeriodic − 1.
        /// </summary>
        public bool IsLastPeriodClosed(int pEntity, int pTax, int pPreviousPeriodic)
        {
            TableQuery query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_Entidade, pEntity));
            query.Where.Add(new QueryParam(m_Imposto, pTax));
            query.Where.Add(new QueryParam(m_Status, StatusPeriodoEnum.Fechado));
            query.Where.Add(new QueryParam(m_ID, pPreviousPeriodic - 1));
            query.Where[query.Where.Count - 1].Condition = eCondition.MoreThan;
            query.OrderBy.Add(new OrderBy(new QueryParam(m_ID)));
            query.OrderBy.Add(new OrderBy(new QueryParam(m_DataFinal)));
            return GetData(query).Rows.Count == 1;
        }
    }
}
