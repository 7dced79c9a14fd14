/*
 * Table adapter for ImpostoAccount rows, each pairing an ImpostoId and an EntidadeId with
 * ContaDebito and ContaCredito codes. The constructor hooks OnBeforeAdd so that ValidField runs
 * whenever the base raises that event, and ValidField throws when EntidadeId is 0.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Impostos
{
	/// <summary>
	/// Table Adapter for table ImpostoAccount
	/// </summary>
	public class ImpostoAccount : TableAdapter
	{
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);

        TableAdapterField m_ImpostoId = new TableAdapterField(FieldsName.ImpostoId, FieldsDescription.ImpostoId, DbType.Int32);

        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// ContaDebito and ContaCredito are text with no check in this class; EntidadeId is the
        /// only value validated.
        /// </summary>
        TableAdapterField m_ContaDebito = new TableAdapterField(FieldsName.ContaDebito, FieldsDescription.ContaDebito, 20);

        TableAdapterField m_ContaCredito = new TableAdapterField(FieldsName.ContaCredito, FieldsDescription.ContaCredito, 20);


        /// <summary>
        /// Passes the literal table name and true to the base, where Archive and
        /// ConfiguracaoProvisionamentoImposto pass their table name and false.
        /// </summary>
        public ImpostoAccount()
            : base("ImpostoAccount", true)
        {
            OnBeforeAdd += ImpostoAccount_OnBeforeAdd;
        }

        private void ImpostoAccount_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        /// <summary>
        /// Resets LogCollection to a new empty list on each call, then treats an EntidadeId of 0 as
        /// blank and throws. If it does not throw, nothing has been added to the log, so the result
        /// is true.
        /// </summary>
        private bool ValidField()
        {
            LogCollection = new System.Collections.Generic.List<Log>();
            if (this.EntidadeId == 0)
                throw new System.Exception("O campo [Entidade] não pode ficar em branco");

            return this.LogCollection.Count == 0;
        }

		#region FieldValueProperties

		public int ID
		{
			get {return m_ID.GetInt32();}
			set {m_ID.Value = value;}
		}

        public int ImpostoId
        {
            get { return m_ImpostoId.GetInt32(); }
            set { m_ImpostoId.Value = value; }
        }

		public int EntidadeId
        {
            get {return m_EntidadeId.GetInt32();}
            set {m_EntidadeId.Value = value;}
        }

        public string ContaDebito
        {
            get { return m_ContaDebito.GetString(); }
            set { m_ContaDebito.Value = value; }
        }

        public string ContaCredito
        {
            get { return m_ContaCredito.GetString(); }
            set { m_ContaCredito.Value = value; }
        }
		#endregion FieldValueProperties

		#region FieldDefinition
		public struct FieldsName
		{

			public static readonly string ID = "ID";

            public static readonly string ImpostoId = "ImpostoId";

            public static readonly string EntidadeId = "EntidadeId";

            public static readonly string ContaDebito = "ContaDebito";

            public static readonly string ContaCredito = "ContaCredito";
		}

		/// <summary>
		/// Friendly description on Table Fields
		/// </summary>
		public struct FieldsDescription
		{
            	
			public static readonly string ID = "ID";	
			public static readonly string ImpostoId = "Imposto";	
			public static readonly string EntidadeId = "Entidade";
			public static readonly string ContaDebito = "Conta Débito";
			public static readonly string ContaCredito = "Conta Crédito";
		}
		#endregion
	}
}
