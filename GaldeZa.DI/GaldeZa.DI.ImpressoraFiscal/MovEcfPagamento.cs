/*
 * Maps one payment row of the MovEcfPagamento table to typed properties, each backed by a private
 * TableAdapterField, and adds a copy constructor. Unlike MovEcfImposto, every field except ID
 * passes a display label from FieldsDescription alongside its column name from FieldsName.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using System.Data;
    using Obberel.DI;
    using Obberel.DI.B1;


    /// Classe que encapsula os pagamentos do SAT para inserir na Base.
    public class MovEcfPagamento : TableAdapter
    {
        #region Private Members

        /// <summary>
        /// ID uses the same size and flags as MovEcfImposto.ID, and it is the only field here given
        /// null instead of a label.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, null, true, true);
        private readonly TableAdapterField m_MovEcfId = new TableAdapterField(FieldsName.MovEcfId, FieldsDescription.MovEcfId, DbType.Int32);
        /// <summary>
        /// TipoPagamento and BandeiraCartao are stored as plain Int32 values, not as the domain
        /// types defined alongside them.
        /// </summary>
        private readonly TableAdapterField m_TipoPagamento = new TableAdapterField(FieldsName.TipoPagamento, FieldsDescription.TipoPagamento, DbType.Int32);
        /// <summary>
        /// ValorPagamento is the only decimal column and is read back through GetDecimal.
        /// </summary>
        private readonly TableAdapterField m_ValorPagamento = new TableAdapterField(FieldsName.ValorPagamento, FieldsDescription.ValorPagamento, DbType.Decimal);
        private readonly TableAdapterField m_BandeiraCartao = new TableAdapterField(FieldsName.BandeiraCartao, FieldsDescription.BandeiraCartao, DbType.Int32);

        #endregion

        #region Public Members

        /// <summary>
        /// Passes the table name from Definition; the second argument matches the one MovEcfImposto
        /// passes.
        /// </summary>
        public MovEcfPagamento() : base(Definition.TableName, false) { }
        /// <summary>
        /// Runs the parameterless constructor first so the table name and fields exist before
        /// CopyBy receives pMovEcfPagamento.
        /// </summary>
        public MovEcfPagamento(MovEcfPagamento pMovEcfPagamento) : this() { CopyBy(pMovEcfPagamento); }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int MovEcfId
        {
            get { return m_MovEcfId.GetInt32(); }
            set { m_MovEcfId.Value = value; }
        }

        public int TipoPagamento
        {
            get { return m_TipoPagamento.GetInt32(); }
            set { m_TipoPagamento.Value = value; }
        }

        public decimal ValorPagamento
        {
            get { return m_ValorPagamento.GetDecimal(); }
            set { m_ValorPagamento.Value = value; }
        }

        public int BandeiraCartao
        {
            get { return m_BandeiraCartao.GetInt32(); }
            set { m_BandeiraCartao.Value = value; }
        }

        #endregion

        #region Public Structures

        public struct Definition
        {
            public readonly static string TableName = "MovEcfPagamento";
        }

        /// <summary>
        /// Column names for each field; the two trailing comments mark ID and MovEcfId as int.
        /// </summary>
        public struct FieldsName
        {
            public readonly static string ID = "ID";                                                                           //int
            public readonly static string MovEcfId = "MovEcfId";                                                               //int
            public readonly static string TipoPagamento = "TipoPagamento";
            public readonly static string ValorPagamento = "ValorPagamento";
            public readonly static string BandeiraCartao = "BandeiraCartao";
        }

        /// <summary>
        /// Labels passed as the second TableAdapterField argument.
        /// </summary>
        public struct FieldsDescription
        {
            public readonly static string ID = "ID";
            public readonly static string MovEcfId = "MovEcfId";
            public readonly static string TipoPagamento = "Tipo de Pagamento";
            public readonly static string ValorPagamento = "Valor do Pagamento";
            public readonly static string BandeiraCartao = "Bandeira do Cartão";
        }

        #endregion
    }
}
