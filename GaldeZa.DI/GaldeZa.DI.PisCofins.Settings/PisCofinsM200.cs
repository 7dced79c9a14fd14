/*
 * Maps one row of the PisCofinsM200 table: a period total with twelve decimal amounts, tied to an
 * entity, a document date and a PisCofinsSettingId, and owning two child lists, PisCofinsM205 and
 * PisCofinsM210. The constructor zeroes all twelve amounts and hooks the base events. Before an
 * add, it rejects a second record for the same entity, month and setting. After a select, it loads
 * both child lists, and each M210 loads its own four sublists. After an add or update, it stamps
 * the children with this Id and saves them, M205 first. After a remove, it reloads both lists from
 * storage, flags them Removed and saves them in the same order.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM200 : TableAdapter
    {
        #region DEFINIÇÃO CONSTANTES E FIELDS

        /// <summary>
        /// Holds the table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM200";
        }

        /// <summary>
        /// Column names used to build the fields below. EntidadeId is also the filter key for the
        /// duplicate check, and the children declare their own PisCofinsM200Id name for the child
        /// queries.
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

        /// <summary>
        /// Display labels paired one to one with FieldsName and passed to each field as its
        /// description.
        /// </summary>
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

        /// <summary>
        /// The key field is the only one built with the extra numeric and flag arguments; every
        /// other field here passes only a DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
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
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);

        #endregion

        #region CONSTRUTOR

        /// <summary>
        /// Both child lists start empty, so the after-save handler can run ForEach on a brand-new
        /// record.
        /// </summary>
        public PisCofinsM200() : base(Definition.TableName, false)
        {
            M205List = new List<PisCofinsM205>();
            M210List = new List<PisCofinsM210>();

            // The same handler is attached to before-add and before-update, but it returns early
            // unless the record is in the Added state, so the period check runs only on inserts.
            OnBeforeAdd += PisCofinsM200_OnBeforeSave;
            OnBeforeUpdate += PisCofinsM200_OnBeforeSave;

            // Each after-event has its own handler, except add and update, which share the save
            // handler that stamps and saves the children.
            OnAfterRemove += PisCofinsM200_OnAfterRemove;
            OnAfterSelect += PisCofinsM200_OnAfterSelect;
            OnAfterAdd += PisCofinsM200_OnAfterSave;
            OnAfterUpdate += PisCofinsM200_OnAfterSave;

            // Runs after the hooks are attached and before any copy. In the copy constructor,
            // CopyBy runs later and can overwrite these zeros.
            DefinirValoresZerados();
        }

        /// <summary>
        /// Sets the twelve amounts to zero through their property setters so a new record starts
        /// with defined values rather than empty fields. EntidadeId, DocDate and PisCofinsSettingId
        /// are not touched. Zero passes the Devida setter's negative check unchanged.
        /// </summary>
        private void DefinirValoresZerados()
        {
            ValorContribNaoCumulativa = decimal.Zero;
            ValorCreditoDescontadoPeriodoProprio = decimal.Zero;
            ValorCreditoDescontadoPeriodoAnterior = decimal.Zero;
            ValorContribNaoCumulativaDevida = decimal.Zero;
            ValorRetidoFontePeriodoNaoCumulativo = decimal.Zero;
            ValorOutrasDeducoesNaoCumulativo = decimal.Zero;
            ValorContribNaoCumulativaRecolherPagar = decimal.Zero;
            ValorTotalContribCumulativaPeriodo = decimal.Zero;
            ValorRetidoFontePeriodoCumulativo = decimal.Zero;
            ValorOutrasDeducoesCumulativo = decimal.Zero;
            ValorContribCumulativaRecolherPagar = decimal.Zero;
            ValorTotalContribRecolherPagar = decimal.Zero;
        }

        /// <summary>
        /// Enforces one record per entity, calendar month and setting. It fetches every M200 of
        /// this EntidadeId and throws if any has the same DocDate year and month, the same
        /// PisCofinsSettingId and a different Id. The day is ignored. For example, with a saved
        /// record of Id 7, setting 2, dated on the 3rd of some month, adding a record for the same
        /// entity on the 28th of that month with setting 2 throws, while setting 5 passes. The Id
        /// comparison keeps the record from matching itself.
        /// </summary>
        private void PisCofinsM200_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (StateRecord != eState.Added)
                return;

            var list = DBGaldeZa.GetAll<PisCofinsM200>(
                new KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId));

            // The message says a record is already saved for this entity in this period. Because
            // it is thrown from the before-add hook, the base add does not complete normally.
            if (list.Any(m => m.DocDate.Year == DocDate.Year && m.DocDate.Month == DocDate.Month && 
                m.PisCofinsSettingId == PisCofinsSettingId && m.Id != Id))
                throw new Exception("Já existe um registro salvo para esta entidade neste período. Verifique.");
        }

        /// <summary>
        /// Stamps and saves the M205 list, then the M210 list, using whatever Id the base add or
        /// update has left in the field. Children added in memory are linked to this parent only
        /// through this step.
        /// </summary>
        private void PisCofinsM200_OnAfterSave(object sender, TableAdapterEventArgs e)
        { 
            M205List.ForEach(m => m.PisCofinsM200Id = Id);
            SaveLines<PisCofinsM205>(M205List);
            M210List.ForEach(m => m.PisCofinsM200Id = Id);
            SaveLines<PisCofinsM210>(M210List);
        }

        /// <summary>
        /// Replaces M205List with a new list of every PisCofinsM205 whose PisCofinsM200Id equals
        /// this Id. References held to the old list are not updated.
        /// </summary>
        public void LoadListM205()
        {
            M205List = DBGaldeZa.GetAll<PisCofinsM205>(
                new KeyValuePair<string, object>(PisCofinsM205.FieldsName.PisCofinsM200Id, Id));
        }

        /// <summary>
        /// Loads the M210 rows for this Id. Then, in four separate passes over the list, each M210
        /// loads its M211, M215, M220 and M230 children, so one call fills the whole tree below
        /// this record.
        /// </summary>
        public void LoadListM210()
        {
            M210List = DBGaldeZa.GetAll<PisCofinsM210>(
                new KeyValuePair<string, object>(PisCofinsM210.FieldsName.PisCofinsM200Id, Id));
            M210List.ForEach(c => c.LoadListM211());
            M210List.ForEach(c => c.LoadListM215());
            M210List.ForEach(c => c.LoadListM220());
            M210List.ForEach(c => c.LoadListM230());
        }

        /// <summary>
        /// Runs on every select, so both child lists always reflect storage after a read, and
        /// unsaved in-memory children are discarded.
        /// </summary>
        private void PisCofinsM200_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadListM205();
            LoadListM210();
        }

        /// <summary>
        /// Reloads each list from storage before flagging it Removed, so every child saved under
        /// this Id is removed, not just the ones held in memory. M205 is processed before M210.
        /// What happens to the M210 sublists is left to PisCofinsM210 and SaveLines.
        /// </summary>
        private void PisCofinsM200_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            LoadListM205();
            M205List.SetState(eState.Removed);
            SaveLines(M205List);
            LoadListM210();
            M210List.SetState(eState.Removed);
            SaveLines(M210List);
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the zeroed amounts, empty lists and event
        /// hooks exist, then copies field values from the source through CopyBy.
        /// </summary>
        public PisCofinsM200(PisCofinsM200 pPisCofinsM200) : this()
        {
            CopyBy(pPisCofinsM200);
        }

        #endregion

        #region PROPRIEDADES

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// Only the year and month of this date take part in the duplicate check.
        /// </summary>
        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        /// <summary>
        /// Valor Total da Contribuição Não Cumulativa do Período
        /// </summary>
        public decimal ValorContribNaoCumulativa
        {
            get { return m_ValorContribNaoCumulativa.GetDecimal(); }
            set { m_ValorContribNaoCumulativa.Value = value; }
        }

        /// <summary>
        /// Valor do Crédito Descontado, Apurado no Próprio Período da Escrituração
        /// </summary>
        public decimal ValorCreditoDescontadoPeriodoProprio
        {
            get { return m_ValorCreditoDescontadoPeriodoProprio.GetDecimal(); }
            set { m_ValorCreditoDescontadoPeriodoProprio.Value = value; }
        }

        /// <summary>
        /// Valor do Crédito Descontado, Apurado em Período de Apuração Anterior
        /// </summary>
        public decimal ValorCreditoDescontadoPeriodoAnterior
        {
            get { return m_ValorCreditoDescontadoPeriodoAnterior.GetDecimal(); }
            set { m_ValorCreditoDescontadoPeriodoAnterior.Value = value; }
        }

        /// <summary>
        /// Valor Total da Contribuição Não Cumulativa Devida
        /// </summary>
        public decimal ValorContribNaoCumulativaDevida
        {
            get { return m_ValorContribNaoCumulativaDevida.GetDecimal(); }
            set
            {
                if (value < decimal.Zero)
                {
                    m_ValorContribNaoCumulativaDevida.Value = decimal.Zero;
                    return;
                }

                m_ValorContribNaoCumulativaDevida.Value = value;
            }
        }

        /// <summary>
        /// Valor Retido na Fonte Deduzido no Período (Não Cumulativo)
        /// </summary>
        public decimal ValorRetidoFontePeriodoNaoCumulativo
        {
            get { return m_ValorRetidoFontePeriodoNaoCumulativo.GetDecimal(); }
            set { m_ValorRetidoFontePeriodoNaoCumulativo.Value = value; }
        }

        /// <summary>
        /// Outras Deduções no Período (Não Cumulativo)
        /// </summary>
        public decimal ValorOutrasDeducoesNaoCumulativo
        {
            get { return m_ValorOutrasDeducoesNaoCumulativo.GetDecimal(); }
            set { m_ValorOutrasDeducoesNaoCumulativo.Value = value; }
        }

        /// <summary>
        /// Valor da Contribuição Não Cumulativa a Recolher/Pagar
        /// </summary>
        public decimal ValorContribNaoCumulativaRecolherPagar
        {
            get { return m_ValorContribNaoCumulativaRecolherPagar.GetDecimal(); }
            set { m_ValorContribNaoCumulativaRecolherPagar.Value = value; }
        }

        /// <summary>
        /// Valor Total da Contribuição Cumulativa do Período
        /// </summary>
        public decimal ValorTotalContribCumulativaPeriodo
        {
            get { return m_ValorTotalContribCumulativaPeriodo.GetDecimal(); }
            set { m_ValorTotalContribCumulativaPeriodo.Value = value; }
        }

        /// <summary>
        /// Valor Retido na Fonte Deduzido no Período (Cumulativo)
        /// </summary>
        public decimal ValorRetidoFontePeriodoCumulativo
        {
            get { return m_ValorRetidoFontePeriodoCumulativo.GetDecimal(); }
            set { m_ValorRetidoFontePeriodoCumulativo.Value = value; }
        }

        /// <summary>
        /// Outras Deduções no Período (Cumulativo)
        /// </summary>
        public decimal ValorOutrasDeducoesCumulativo
        {
            get { return m_ValorOutrasDeducoesCumulativo.GetDecimal(); }
            set { m_ValorOutrasDeducoesCumulativo.Value = value; }
        }

        /// <summary>
        /// Valor da Contribuição Cumulativa a Recolher/Pagar
        /// </summary>
        public decimal ValorContribCumulativaRecolherPagar
        {
            get { return m_ValorContribCumulativaRecolherPagar.GetDecimal(); }
            set { m_ValorContribCumulativaRecolherPagar.Value = value; }
        }

        /// <summary>
        /// Valor Total da Contribuição a Recolher/Pagar no Período
        /// </summary>
        public decimal ValorTotalContribRecolherPagar
        {
            get { return m_ValorTotalContribRecolherPagar.GetDecimal(); }
            set { m_ValorTotalContribRecolherPagar.Value = value; }
        }

        /// <summary>
        /// Part of the uniqueness key together with EntidadeId and the month of DocDate. Records
        /// that differ only in this value can share a period.
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }

        #endregion

        #region LISTAGENS 

        /// <summary>
        /// Child rows owned by this record. LoadListM205 fills it, and the after-save and
        /// after-remove handlers write it out.
        /// </summary>
        public List<PisCofinsM205> M205List { get; set; }

        /// <summary>
        /// Each element carries its own four sublists, which LoadListM210 fills when the list is
        /// loaded.
        /// </summary>
        public List<PisCofinsM210> M210List { get; set; }

        #endregion
    }
}
