/*
 * Maps WtType rows (description, audit fields, a Blocked flag and grouping options) and enforces
 * rules through TableAdapter events. The constructor subscribes handlers so that adds and updates
 * reject a description already used by another row. Adds also stamp the creation date from the
 * server, the user name from the connection and the machine name. Removing a blocked row throws.
 * The copy constructor runs the default constructor first, so a copy carries the same handlers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using TaxOne.Tipos;
namespace GaldeZa.DI.ProvisioningWts
{
    public class WtType : TableAdapter
    {
        #region Colunas

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 200);

        private TableAdapterField m_DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, System.Data.DbType.DateTime);
        private TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, FieldsDescription.UserName, 20);
        private TableAdapterField m_MachineName = new TableAdapterField(FieldsName.MachineName, FieldsDescription.MachineName, 200);
        private TableAdapterField m_Blocked = new TableAdapterField(FieldsName.Blocked, FieldsDescription.Blocked, System.Data.DbType.Boolean);

        private TableAdapterField m_AgruparPn = new TableAdapterField(FieldsName.AgruparPn, FieldsDescription.AgruparPn, System.Data.DbType.Boolean);
        private TableAdapterField m_AgruparPorProjeto = new TableAdapterField(FieldsName.AgruparPorProjeto, FieldsDescription.AgruparPorProjeto, System.Data.DbType.Boolean);
        private TableAdapterField m_AgruparPorFilial = new TableAdapterField(FieldsName.AgruparPorFilial, FieldsDescription.AgruparPorFilial, System.Data.DbType.Boolean);
        private TableAdapterField m_AgruparPorContaContabil = new TableAdapterField(FieldsName.AgruparPorContaContabil, FieldsDescription.AgruparPorContaContabil, System.Data.DbType.Boolean);
        private TableAdapterField m_AgruparPorCentroDeCustoLCM = new TableAdapterField(FieldsName.AgruparPorCentroDeCustoLCM, FieldsDescription.AgruparPorCentroDeCustoLCM, System.Data.DbType.Boolean);
        #endregion

        #region Métodos

        public WtType()
            : base(Definition.TableName, false)
        {
            // Handlers are attached in the constructor, so instances made through either
            // constructor run these checks when the base raises its before-remove, before-add and
            // before-update events.
            base.OnBeforeRemove += WtType_OnBeforeRemove;
            base.OnBeforeAdd += WtType_OnBeforeAdd;
            base.OnBeforeAdd += WtType_OnBeforeAdd;
            base.OnBeforeUpdate += WtType_OnBeforeUpdate;

        }

        private void WtType_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }

        /// <summary>
        /// Validation runs before stamping, so a duplicate description throws before any audit
        /// value is set. DateAdd comes from the database server's clock, not the local one.
        /// </summary>
        private void WtType_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidateFields();
            DateAdd = DataBaseAdapter.GetServerDate();
            UserName = Connection.Instance.ConnectionParameter.UserName;
            MachineName = System.Environment.MachineName;
        }

        /// <summary>
        /// Loads WtType rows filtered by the current Description and throws when any of them has a
        /// different Id. Example: editing Id 7 to a description held by Id 5 returns Id 5, whose Id
        /// differs, so the save fails. Re-saving Id 5 unchanged finds only itself and passes. The
        /// in-memory == is ordinal and case-sensitive.
        /// </summary>
        private void ValidateFields()
        {
            var lista = DBTaxOne.GetAll<WtType>(new KeyValuePair<string, object>(FieldsName.Description, Description));
            var existeDuplicado = lista.Exists(c => c.Id != Id && c.Description == Description);
            if (existeDuplicado)
            {
                throw new Exception(string.Format("Não pode haver imposto retido duplicado. [{0}]", Description));
            }
        }

        /// <summary>
        /// Blocked has only a private setter, which nothing here calls, so its value comes from
        /// stored data. A row marked blocked throws instead of being removed.
        /// </summary>
        private void WtType_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            if (Blocked == true)
            {
                throw new Exception("Registro não pode ser excluído.");
            }
        }

        /// <summary>
        /// Chains to this() first so the event handlers exist before CopyBy fills values from
        /// pWtType.
        /// </summary>
        public WtType(WtType pWtType)
            : this()
        {
            this.CopyBy<WtType>(pWtType);
        }
        public struct Definition
        {
            public static readonly string TableName = "WtType";
        }

        /// <summary>
        /// These column names are used both for the field definitions and for the GetAll filter in
        /// ValidateFields.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";

            public static readonly string Description = "Description";
            public static readonly string DateAdd = "DateAdd";
            public static readonly string UserName = "UserName";
            public static readonly string MachineName = "MachineName";
            public static readonly string Blocked = "Blocked";
            public static readonly string AgruparPn = "AgruparPn";
            public static readonly string AgruparPorProjeto = "AgruparPorProjeto";
            public static readonly string AgruparPorFilial = "AgruparPorFilial";
            public static readonly string AgruparPorContaContabil = "AgruparPorContaContabil";
            public static readonly string AgruparPorCentroDeCustoLCM = "AgruparPorCentroDeCustoLCM";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";

            public static readonly string Description = "Descrição";
            public static readonly string DateAdd = "Data de Criação";
            public static readonly string UserName = "Usuário";
            public static readonly string MachineName = "Maquina";
            public static readonly string Blocked = "Bloqueado";
            public static readonly string AgruparPn = "Agrupar Por PN";
            public static readonly string AgruparPorProjeto = "Agrupar Por Projeto";
            public static readonly string AgruparPorFilial = "Agrupar Por Filial";
            public static readonly string AgruparPorContaContabil = "Agrupar Por Conta Contabil";
            public static readonly string AgruparPorCentroDeCustoLCM = "Considerar Centro de Custo do LCM ao Agrupar";
        }

        #endregion

        #region Campos

        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public string Description { get { return m_Description.GetString(); } set { m_Description.Value = value; } }

        /// <summary>
        /// The audit properties have private setters; in this class only WtType_OnBeforeAdd writes
        /// them.
        /// </summary>
        public DateTime DateAdd { get { return m_DateAdd.GetDateTime(); } private set { m_DateAdd.Value = value; } }
        public string UserName { get { return m_UserName.GetString(); } private set { m_UserName.Value = value; } }
        public string MachineName { get { return m_MachineName.GetString(); } private set { m_MachineName.Value = value; } }
        public bool Blocked { get { return m_Blocked.GetBoolean(); } private set { m_Blocked.Value = value; } }

        /// <summary>
        /// These grouping options are plain read-write flags with no validation in this class.
        /// </summary>
        public bool AgruparPn { get { return m_AgruparPn.GetBoolean(); } set { m_AgruparPn.Value = value; } }
        public bool AgruparPorProjeto { get { return m_AgruparPorProjeto.GetBool(); } set { m_AgruparPorProjeto.Value = value; } }
        public bool AgruparPorFilial { get { return m_AgruparPorFilial.GetBool(); } set { m_AgruparPorFilial.Value = value; } }
        public bool AgruparPorContaContabil { get { return m_AgruparPorContaContabil.GetBool(); } set { m_AgruparPorContaContabil.Value = value; } }
        public bool AgruparPorCentroDeCustoLCM { get { return m_AgruparPorCentroDeCustoLCM.GetBool(); } set { m_AgruparPorCentroDeCustoLCM.Value = value; } }

        #endregion
    }
}
