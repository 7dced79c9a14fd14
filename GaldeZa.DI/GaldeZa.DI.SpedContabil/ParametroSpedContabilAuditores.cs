/*
 * Maps one auditor row of the ParametroSpedContabilAuditores table onto typed properties. Each
 * property reads and writes a private TableAdapterField, and that field carries the column name
 * from FieldsName. Before every add and every update, the class rejects a row whose auditor name
 * or CVM registration is empty. GetByParametroSpedContabilID loads all auditor rows that share one
 * parent parameter ID.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.SpedContabil
{
    public class ParametroSpedContabilAuditores : TableAdapter
    {
        #region Public Constants
        public struct Definition
        {
            public static readonly string TableName = "ParametroSpedContabilAuditores";
        }

        /// <summary>
        /// These are the column names used to build each TableAdapterField, so renaming a value
        /// here changes the column the field is bound to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string ParametroSpedContabilID = "ParametroSpedContabilID";
            public static readonly string NomeAuditor = "NomeAuditor";
            public static readonly string RegistroCVM = "RegistroCVM";
            public static readonly string CnpjCpf = "CnpjCpf";
        }

        /// <summary>
        /// These are the display labels for the same columns. Only ID and ParametroSpedContabilID
        /// pass theirs into a field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string ParametroSpedContabilID = "Param. Contabil ID";
            public static readonly string NomeAuditor = "NomeAuditor";
            public static readonly string RegistroCVM = "RegistroCVM";
            public static readonly string CnpjCpf = "Cnpj Cpf";
        }
        #endregion
        #region Private Fields
        private TableAdapterField m_ID =
        new TableAdapterField(
          ParametroSpedContabilAuditores.FieldsName.ID,
          ParametroSpedContabilAuditores.FieldsDescription.ID,
          DbType.Int32, // tipo Integer
          11,     // tamanho 11
            0, // valor padrão 0
            true, // NOT NULL
            true); // Primary Key

        /// <summary>
        /// Only the name, description and DbType.Int32 are given here, so this field has none of
        /// the NOT NULL or primary key flags that m_ID sets.
        /// </summary>
        private TableAdapterField m_ParametroSpedContabilID =
         new TableAdapterField(
           ParametroSpedContabilAuditores.FieldsName.ParametroSpedContabilID,
           ParametroSpedContabilAuditores.FieldsDescription.ParametroSpedContabilID,
           DbType.Int32);

        /// <summary>
        /// The (string)null cast picks the constructor overload that takes a string description,
        /// and 100 is passed as its third argument. The same pattern is used for RegistroCVM (100)
        /// and CnpjCpf (20).
        /// </summary>
        private TableAdapterField m_NomeAuditor =
         new TableAdapterField(
           ParametroSpedContabilAuditores.FieldsName.NomeAuditor,
           (string)null,
           100);

        private TableAdapterField m_RegistroCVM =
         new TableAdapterField(
           ParametroSpedContabilAuditores.FieldsName.RegistroCVM,
           (string)null,
           100);

        private TableAdapterField m_CnpjCpf =
         new TableAdapterField(
           ParametroSpedContabilAuditores.FieldsName.CnpjCpf,
           (string)null,
           20);

        #endregion

        #region Constructors
        /// <summary>
        /// The second argument, false, is passed to the TableAdapter base together with the table
        /// name.
        /// </summary>
        public ParametroSpedContabilAuditores() :
          base(ParametroSpedContabilAuditores.Definition.TableName, false)
        {
            // One validation handler is wired to both OnBeforeAdd and OnBeforeUpdate, so inserts
            // and updates follow the same rule.
            OnBeforeAdd += ParametroSpedContabilAuditores_OnBeforeSave;
            OnBeforeUpdate += ParametroSpedContabilAuditores_OnBeforeSave;
        }

        private void ParametroSpedContabilAuditores_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            // The check covers only NomeAuditor and RegistroCVM; a null or empty CnpjCpf is
            // allowed. For example, a row with NomeAuditor "X" and RegistroCVM "" throws.
            if (string.IsNullOrEmpty(NomeAuditor) || string.IsNullOrEmpty(RegistroCVM))
            {
                throw new Exception("Um ou mais auditores possuem informações incompletas!");
            }
        }

        /// <summary>
        /// The constructor chains to this() first, so the table name and both save handlers are in
        /// place before CopyBy fills the fields from the source instance.
        /// </summary>
        public ParametroSpedContabilAuditores(ParametroSpedContabilAuditores pParametroSpedContabilAuditores)
          : this()
        {
            CopyBy<ParametroSpedContabilAuditores>(
              pParametroSpedContabilAuditores);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds a TableQuery on this adapter with a single condition, that
        /// ParametroSpedContabilID matches pID, and returns the rows as new
        /// ParametroSpedContabilAuditores objects.
        /// </summary>
        public List<ParametroSpedContabilAuditores> GetByParametroSpedContabilID(int pID)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(this.m_ParametroSpedContabilID, pID));

            return FillCollection<ParametroSpedContabilAuditores>(query);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Every property reads through the field's GetInt32 or GetString method and writes
        /// straight into its Value, so no validation runs until a save raises the handlers above.
        /// </summary>
        public int ID
        {
            get
            {
                return m_ID.GetInt32();
            }
            set
            {
                m_ID.Value = value;
            }
        }

        public int ParametroSpedContabilID
        {
            get
            {
                return m_ParametroSpedContabilID.GetInt32();
            }
            set
            {
                m_ParametroSpedContabilID.Value = value;
            }
        }

        public string NomeAuditor
        {
            get
            {
                return m_NomeAuditor.GetString();
            }
            set
            {
                m_NomeAuditor.Value = value;
            }
        }

        public string RegistroCVM
        {
            get
            {
                return m_RegistroCVM.GetString();
            }
            set
            {
                m_RegistroCVM.Value = value;
            }
        }

        public string CnpjCpf
        {
            get
            {
                return m_CnpjCpf.GetString();
            }
            set
            {
                m_CnpjCpf.Value = value;
            }
        }

        #endregion Properties
    }
}
