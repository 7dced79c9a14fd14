/*
 * Maps one row of the PisCofinsM600 table and keeps its child lines, M605List and M610List, in
 * step with it through events that the parameterless constructor attaches. Before a save in the
 * Add state, it refuses a second record for the same entity, month and PisCofinsSettingId. After
 * an add or update, it stamps its Id on every child and saves both lists. After a select it
 * reloads them, and after a remove it reloads and deletes them. LoadListM610 goes one level
 * deeper, asking each M610 line to load four lists of its own.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM600 : TableAdapter
    {
        #region [ Campos ]

        /// <summary>
        /// The only primary-key, auto-increment field. Its value is what children receive as
        /// PisCofinsM600Id, and the duplicate check compares it so that a record does not clash
        /// with itself.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);

        /// <summary>
        /// Twelve decimal amount columns start here, and DefinirValoresZerados sets all of them to
        /// 0 when a record is built with the parameterless constructor.
        /// </summary>
        private TableAdapterField m_ValorContribNaoCumulativa = new TableAdapterField(FieldsName.ValorContribNaoCumulativa, FieldsDescription.ValorContribNaoCumulativa, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorCreditoDescontadoPeriodoProprio = new TableAdapterField(FieldsName.ValorCreditoDescontadoPeriodoProprio, FieldsDescription.ValorCreditoDescontadoPeriodoProprio, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorCreditoDescontadoPeriodoAnterior = new TableAdapterField(FieldsName.ValorCreditoDescontadoPeriodoAnterior, FieldsDescription.ValorCreditoDescontadoPeriodoAnterior, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribNaoCumulativaDevida = new TableAdapterField(FieldsName.ValorContribNaoCumulativaDevida, FieldsDescription.ValorContribNaoCumulativaDevida, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorRetidoFontePeriodoNaoCumulativo = new TableAdapterField(FieldsName.ValorRetidoFontePeriodoNaoCumulativo, FieldsDescription.ValorRetidoFontePeriodoNaoCumulativo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorOutrasDeducoesNaoCumulativo = new TableAdapterField(FieldsName.ValorOutrasDeducoesNaoCumulativo, FieldsDescription.ValorOutrasDeducoesNaoCumulativo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribNaoCumulativaRecolherPagar = new TableAdapterField(FieldsName.ValorContribNaoCumulativaRecolherPagar, FieldsDescription.ValorContribNaoCumulativaRecolherPagar, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorTotalContribCumulativaPeriodo = new TableAdapterField(FieldsName.ValorTotalContribCumulativaPeriodo, FieldsDescription.ValorTotalContribCumulativaPeriodo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorRetidoFontePeriodoCumulativo = new TableAdapterField(FieldsName.ValorRetidoFontePeriodoCumulativo, FieldsDescription.ValorRetidoFontePeriodoCumulativo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorOutrasDeducoesCumulativo = new TableAdapterField(FieldsName.ValorOutrasDeducoesCumulativo, FieldsDescription.ValorOutrasDeducoesCumulativo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribCumulativaRecolherPagar = new TableAdapterField(FieldsName.ValorContribCumulativaRecolherPagar, FieldsDescription.ValorContribCumulativaRecolherPagar, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorTotalContribRecolherPagar = new TableAdapterField(FieldsName.ValorTotalContribRecolherPagar, FieldsDescription.ValorTotalContribRecolherPagar, System.Data.DbType.Decimal);
        /// <summary>
        /// Part of the uniqueness rule in PisCofinsM600_OnBeforeSave: two records for one entity
        /// and month can coexist only if this value differs.
        /// </summary>
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);

        #endregion [ Campos ]

        #region [ Struct - Definition ]

        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM600";
        }

        #endregion [ Struct - Definition ]

        #region [ Struct - FieldsName ]

        /// <summary>
        /// Column keys matching the property names. EntidadeId is also the filter key for the
        /// duplicate check, and child classes use their own PisCofinsM600Id key to find this
        /// record's lines.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";

            public static readonly string ValorContribNaoCumulativa = "ValorContribNaoCumulativa";
            public static readonly string ValorCreditoDescontadoPeriodoProprio = "ValorCreditoDescontadoPeriodoProprio";
            public static readonly string ValorCreditoDescontadoPeriodoAnterior = "ValorCreditoDescontadoPeriodoAnterior";
            public static readonly string ValorContribNaoCumulativaDevida = "ValorContribNaoCumulativaDevida";
            public static readonly string ValorRetidoFontePeriodoNaoCumulativo = "ValorRetidoFontePeriodoNaoCumulativo";
            public static readonly string ValorOutrasDeducoesNaoCumulativo = "ValorOutrasDeducoesNaoCumulativo";
            public static readonly string ValorContribNaoCumulativaRecolherPagar = "ValorContribNaoCumulativaRecolherPagar";
            public static readonly string ValorTotalContribCumulativaPeriodo = "ValorTotalContribCumulativaPeriodo";
            public static readonly string ValorRetidoFontePeriodoCumulativo = "ValorRetidoFontePeriodoCumulativo";
            public static readonly string ValorOutrasDeducoesCumulativo = "ValorOutrasDeducoesCumulativo";
            public static readonly string ValorContribCumulativaRecolherPagar = "ValorContribCumulativaRecolherPagar";
            public static readonly string ValorTotalContribRecolherPagar = "ValorTotalContribRecolherPagar";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
        }

        #endregion [ Struct - FieldsName ]

        #region [ Struct - FieldsDescription ]

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DocDate = "Data de Operação";

            public static readonly string ValorContribNaoCumulativa = "Valor Total da Contribuição Não Cumulativa do Período";
            public static readonly string ValorCreditoDescontadoPeriodoProprio = "Valor do Crédito Descontado, Apurado no Próprio Período da Escrituração";
            public static readonly string ValorCreditoDescontadoPeriodoAnterior = "Valor do Crédito Descontado, Apurado em Período de Apuração Anterior";
            public static readonly string ValorContribNaoCumulativaDevida = "Valor Total da Contribuição Não Cumulativa Devida";
            public static readonly string ValorRetidoFontePeriodoNaoCumulativo = "Valor Retido na Fonte Deduzido no Período (Não Cumulativo)";
            public static readonly string ValorOutrasDeducoesNaoCumulativo = "Outras Deduções no Período (Não Cumulativo)";
            public static readonly string ValorContribNaoCumulativaRecolherPagar = "Valor da Contribuição Não Cumulativa a Recolher/Pagar";
            public static readonly string ValorTotalContribCumulativaPeriodo = "Valor Total da Contribuição Cumulativa do Período";
            public static readonly string ValorRetidoFontePeriodoCumulativo = "Valor Retido na Fonte Deduzido no Período (Cumulativo)";
            public static readonly string ValorOutrasDeducoesCumulativo = "Outras Deduções no Período (Cumulativo)";
            public static readonly string ValorContribCumulativaRecolherPagar = "Valor da Contribuição Cumulativa a Recolher/Pagar";
            public static readonly string ValorTotalContribRecolherPagar = "Valor Total da Contribuição a Recolher/Pagar no Período";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
        }

        #endregion [ Struct - FieldsDescription ]

        /// <summary>
        /// Child lines held in memory. The parameterless constructor creates them empty, and
        /// LoadListM605 and LoadListM610 replace them wholesale. The save and remove handlers call
        /// methods on them directly, so a null list would throw NullReferenceException there.
        /// </summary>
        public List<PisCofinsM605> M605List { get; set; }
        public List<PisCofinsM610> M610List { get; set; }
        
        /// <summary>
        /// Sets each of the twelve amounts to 0 through its property setter, so a new record starts
        /// from explicit zeros. ValorContribNaoCumulativaDevida goes through its clamping setter,
        /// which passes 0 unchanged.
        /// </summary>
        private void DefinirValoresZerados()
        {
            ValorContribNaoCumulativa = 0;
            ValorCreditoDescontadoPeriodoProprio = 0;
            ValorCreditoDescontadoPeriodoAnterior = 0;
            ValorContribNaoCumulativaDevida = 0;
            ValorRetidoFontePeriodoNaoCumulativo = 0;
            ValorOutrasDeducoesNaoCumulativo = 0;
            ValorContribNaoCumulativaRecolherPagar = 0;
            ValorTotalContribCumulativaPeriodo = 0;
            ValorRetidoFontePeriodoCumulativo = 0;
            ValorOutrasDeducoesCumulativo = 0;
            ValorContribCumulativaRecolherPagar = 0;
            ValorTotalContribRecolherPagar = 0;
        }

        /// <summary>
        /// Runs after both add and update. The Id is copied onto each child before SaveLines so
        /// that every saved line points at this record; after an add, that is the Id as it stands
        /// once the add has finished. M605 lines are saved before M610 lines.
        /// </summary>
        private void PisCofinsM600_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            M605List.ForEach(m => m.PisCofinsM600Id = Id);
            this.SaveLines(M605List);
            M610List.ForEach(m => m.PisCofinsM600Id = Id);
            this.SaveLines(M610List);
        }

        /// <summary>
        /// Reloads both child lists each time this record is selected, so they reflect what is
        /// stored under this Id rather than lines left over from earlier in-memory edits.
        /// </summary>
        private void PisCofinsM600_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadListM605();
            LoadListM610();
        }

        /// <summary>
        /// Reloads each list before marking it, so the lines deleted are the ones stored under this
        /// Id, not whatever the in-memory list held. Each list is then set to eState.Removed and
        /// handed to SaveLines, using the Id still held after the parent's removal.
        /// </summary>
        private void PisCofinsM600_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            LoadListM605();
            M605List.SetState(eState.Removed); this.SaveLines(M605List);
            LoadListM610();
            M610List.SetState(eState.Removed);this.SaveLines(M610List);
        }

        /// <summary>
        /// Fetches every PisCofinsM610 whose PisCofinsM600Id equals this Id. It then makes four
        /// separate passes over the result, one each for M611, M615, M620 and M630, so every line
        /// ends with its own lists filled.
        /// </summary>
        public void LoadListM610()
        {
            M610List = DBTaxOne.GetAll<PisCofinsM610>(new KeyValuePair<string, object>(PisCofinsM610.FieldsName.PisCofinsM600Id, Id));

            M610List.ForEach(c => c.LoadListM611());
            M610List.ForEach(c => c.LoadListM615());
            M610List.ForEach(c => c.LoadListM620());
            M610List.ForEach(c => c.LoadListM630());
        }

        /// <summary>
        /// Replaces M605List with every PisCofinsM605 whose PisCofinsM600Id equals this Id; unlike
        /// LoadListM610, it loads no deeper level.
        /// </summary>
        public void LoadListM605()
        {
            M605List = DBTaxOne.GetAll<PisCofinsM605>(new KeyValuePair<string, object>(PisCofinsM605.FieldsName.PisCofinsM600Id, Id));
        }

        /// <summary>
        /// Attached to both OnBeforeAdd and OnBeforeUpdate, but the early return lets only records
        /// in the Add state through, so updates are not checked. It loads every PisCofinsM600 with
        /// the same EntidadeId and throws if one shares year, month and PisCofinsSettingId but has
        /// a different Id; the day is ignored. Example: entity 5 already has Id 7 dated the 2nd of
        /// a March with setting 3. A new record for entity 5 dated the 28th of that March with
        /// setting 3 throws, while setting 4, or the following April, passes.
        /// </summary>
        private void PisCofinsM600_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (StateRecord != eState.Add) return;

            if (DBTaxOne.GetAll<PisCofinsM600>(new KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId)).Any(m =>
                {
                    // Year is compared first and month inside it, which together form a same-month
                    // test; the same month in another year returns false.
                    if (m.DocDate.Year == DocDate.Year)
                    {
                        return m.DocDate.Month == DocDate.Month && m.PisCofinsSettingId == PisCofinsSettingId && m.Id != Id;
                    }
                    return false;
                }))
            {
                throw new Exception("Já existe um registro salvo para esta entidade neste período. Verifique.");
            }
        }

        /// <summary>
        /// The lists are created before any handler is attached, so the handlers always find them.
        /// One handler serves both OnBeforeAdd and OnBeforeUpdate, and another serves both
        /// OnAfterAdd and OnAfterUpdate. Zeroing runs last, on the fully set-up record.
        /// </summary>
        public PisCofinsM600() : base(Definition.TableName)
        {
            M605List = new List<PisCofinsM605>();
            M610List = new List<PisCofinsM610>();
            this.OnBeforeAdd += PisCofinsM600_OnBeforeSave;
            this.OnBeforeUpdate += PisCofinsM600_OnBeforeSave;
            this.OnAfterRemove += PisCofinsM600_OnAfterRemove;
            this.OnAfterSelect += PisCofinsM600_OnAfterSelect;
            this.OnAfterAdd += PisCofinsM600_OnAfterSave;
            this.OnAfterUpdate += PisCofinsM600_OnAfterSave;

            DefinirValoresZerados();
        }

        /// <summary>
        /// Has no this() initializer, so the lists, the event handlers and the zeroing from the
        /// parameterless constructor are not set up here. The base constructor that runs is the
        /// parameterless one, not the one taking the table name; CopyBy then copies from the given
        /// record.
        /// </summary>
        public PisCofinsM600(PisCofinsM600 pisCofinsM600)
        {
            this.CopyBy(pisCofinsM600);
        }

        #region [ Properties ]

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { this.m_DocDate.Value = value; }
        }

        public decimal ValorContribNaoCumulativa
        {
            get { return m_ValorContribNaoCumulativa.GetDecimal(); }
            set { this.m_ValorContribNaoCumulativa.Value = value; }
        }

        public decimal ValorCreditoDescontadoPeriodoProprio
        {
            get { return m_ValorCreditoDescontadoPeriodoProprio.GetDecimal(); }
            set { this.m_ValorCreditoDescontadoPeriodoProprio.Value = value; }
        }

        public decimal ValorCreditoDescontadoPeriodoAnterior
        {
            get { return m_ValorCreditoDescontadoPeriodoAnterior.GetDecimal(); }
            set { this.m_ValorCreditoDescontadoPeriodoAnterior.Value = value; }
        }

        /// <summary>
        /// The one setter that alters its input: a negative value is stored as 0m, and any other
        /// value is stored as given. Example: -120.50 is stored as 0, while 120.50 stays 120.50.
        /// </summary>
        public decimal ValorContribNaoCumulativaDevida
        {
            get { return m_ValorContribNaoCumulativaDevida.GetDecimal(); }
            set
            {
                if (value < 0)
                {
                    m_ValorContribNaoCumulativaDevida.Value = 0m; return;
                }
                this.m_ValorContribNaoCumulativaDevida.Value = value;
            }
        }

        public decimal ValorRetidoFontePeriodoNaoCumulativo
        {
            get { return m_ValorRetidoFontePeriodoNaoCumulativo.GetDecimal(); }
            set { this.m_ValorRetidoFontePeriodoNaoCumulativo.Value = value; }
        }

        public decimal ValorOutrasDeducoesNaoCumulativo
        {
            get { return m_ValorOutrasDeducoesNaoCumulativo.GetDecimal(); }
            set { this.m_ValorOutrasDeducoesNaoCumulativo.Value = value; }
        }

        public decimal ValorContribNaoCumulativaRecolherPagar
        {
            get { return m_ValorContribNaoCumulativaRecolherPagar.GetDecimal(); }
            set { this.m_ValorContribNaoCumulativaRecolherPagar.Value = value; }
        }

        public decimal ValorTotalContribCumulativaPeriodo
        {
            get { return m_ValorTotalContribCumulativaPeriodo.GetDecimal(); }
            set { this.m_ValorTotalContribCumulativaPeriodo.Value = value; }
        }

        public decimal ValorRetidoFontePeriodoCumulativo
        {
            get { return m_ValorRetidoFontePeriodoCumulativo.GetDecimal(); }
            set { this.m_ValorRetidoFontePeriodoCumulativo.Value = value; }
        }

        public decimal ValorOutrasDeducoesCumulativo
        {
            get { return m_ValorOutrasDeducoesCumulativo.GetDecimal(); }
            set { this.m_ValorOutrasDeducoesCumulativo.Value = value; }
        }

        public decimal ValorContribCumulativaRecolherPagar
        {
            get { return m_ValorContribCumulativaRecolherPagar.GetDecimal(); }
            set { this.m_ValorContribCumulativaRecolherPagar.Value = value; }
        }

        public decimal ValorTotalContribRecolherPagar
        {
            get { return m_ValorTotalContribRecolherPagar.GetDecimal(); }
            set { this.m_ValorTotalContribRecolherPagar.Value = value; }
        }

        /// <summary>
        /// Read by the duplicate check together with EntidadeId and the year and month of DocDate.
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { this.m_PisCofinsSettingId.Value = value; }
        }
        #endregion [ Properties ]
    }
}
