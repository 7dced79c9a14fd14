using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Orm;

namespace GaldeZa.DI.Producao
{

    /// <summary>
    /// This class inherits from TableAdapter
    /// </summary>
    public class Blocok220_Customizado : TableAdapter
    {
        /* Defining the private variables and setting the default values. */
        private TableAdapterField m_Entidade = new TableAdapterField(Blocok220_Customizado.FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// Every field here is created with a null description; only the column name and type
        /// matter for the mapping.
        /// </summary>
        private TableAdapterField m_DataMovimentacao = new TableAdapterField(Blocok220_Customizado.FieldsName.DataMovimentacao, null, DbType.DateTime);
        /// <summary>
        /// Item codes are string columns limited to 60 characters.
        /// </summary>
        private TableAdapterField m_CodigoItemOrigem = new TableAdapterField(Blocok220_Customizado.FieldsName.CodigoItemOrigem, null, 60);
        private TableAdapterField m_CodigoItemDestino = new TableAdapterField(Blocok220_Customizado.FieldsName.CodigoItemDestino, null, 60);
        /// <summary>
        /// Origin and destination quantities are separate decimal columns, so each side of a
        /// movement keeps its own amount.
        /// </summary>
        private TableAdapterField m_QtdMovimentadaItemOrigem = new TableAdapterField(Blocok220_Customizado.FieldsName.QtdMovimentadaItemOrigem, null, DbType.Decimal);
        private TableAdapterField m_QtdMovimentadaItemDestino = new TableAdapterField(Blocok220_Customizado.FieldsName.QtdMovimentadaItemDestino, null, DbType.Decimal);
        private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(Blocok220_Customizado.FieldsName.BlocoKPeriodoId, null, DbType.Int32);
        /// <summary>
        /// DocEntry and ObjType are plain integers here; nothing in this class checks that they
        /// refer to an existing document.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(Blocok220_Customizado.FieldsName.DocEntry, null, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(Blocok220_Customizado.FieldsName.ObjType, null, DbType.Int32);

        /// <summary>
        /// Initializes a new instance of the <see cref="Blocok220_Customizado"/> class.
        /// </summary>
        public Blocok220_Customizado() : base(Blocok220_Customizado.Definition.TableName, false) { }

        /// <summary>
        /// Gets or sets the entidade.
        /// </summary>
        public int Entidade
        {
            // Each property reads and writes straight through its TableAdapterField, so the typed
            // getters define how a stored value is converted back.
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }


        /// <summary>
        /// Gets or sets the data movimentacao.
        /// </summary>
        public DateTime DataMovimentacao
        {
            get { return m_DataMovimentacao.GetDateTime(); }
            set { m_DataMovimentacao.Value = value; }
        }


        /// <summary>
        /// Gets or sets the codigo item origem.
        /// </summary>
        public string CodigoItemOrigem
        {
            get { return m_CodigoItemOrigem.GetString(); }
            set { m_CodigoItemOrigem.Value = value; }
        }


        /// <summary>
        /// Gets or sets the codigo item destino.
        /// </summary>
        public string CodigoItemDestino
        {
            get { return m_CodigoItemDestino.GetString(); }
            set { m_CodigoItemDestino.Value = value; }
        }


        /// <summary>
        /// Gets or sets the QTD movimentada item origem.
        /// </summary>
        public decimal QtdMovimentadaItemOrigem
        {
            get { return m_QtdMovimentadaItemOrigem.GetDecimal(); }
            set { m_QtdMovimentadaItemOrigem.Value = value; }
        }


        /// <summary>
        /// Gets or sets the QTD movimentada item destino.
        /// </summary>
        public decimal QtdMovimentadaItemDestino
        {
            get { return m_QtdMovimentadaItemDestino.GetDecimal(); }
            set { m_QtdMovimentadaItemDestino.Value = value; }
        }


        /// <summary>
        /// Gets or sets the bloco K periodo id.
        /// </summary>
        public int BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }


        /// <summary>
        /// Gets or sets the doc entry.
        /// </summary>
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }


        /// <summary>
        /// Gets or sets the object type.
        /// </summary>
        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }


        /// <summary>
        /// Struct responsible for defining the name of the table in the database
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// The table name
            /// </summary>
            public static readonly string TableName = "Blocok220_Customizado";
        }

        /// <summary>
        ///   Name of the fields in the database.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
        public struct FieldsName
        {
            /// <summary>
            /// These strings must match the column names of the table named in
            /// Definition.TableName; renaming a constant without the column breaks reads and
            /// writes.
            /// </summary>
            public static readonly string Entidade = "Entidade";
            public static readonly string DataMovimentacao = "DataMovimentacao";
            public static readonly string CodigoItemOrigem = "CodigoItemOrigem";
            public static readonly string CodigoItemDestino = "CodigoItemDestino";
            public static readonly string QtdMovimentadaItemOrigem = "QtdMovimentadaItemOrigem";
            public static readonly string QtdMovimentadaItemDestino = "QtdMovimentadaItemDestino";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }
    }
}
