namespace GaldeZa.DI.RessarcimentoSt
{
    using System;
    using System.Data;
    using Obberel.DI;

    /// <summary>Cabeçalho do ressarcimento de ICMS-ST de um período da entidade; as linhas são RessarcimentoIcmsStEntradas e RessarcimentoIcmsStSaidas.</summary>
    public class RessarcimentoIcmsSt : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string RessarcimentoStStatusId = "RessarcimentoStStatusId";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "ID", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, "Data inicial", DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, "Data final", DbType.DateTime);
        private readonly TableAdapterField m_RessarcimentoStStatusId = new TableAdapterField(FieldsName.RessarcimentoStStatusId, "Situação", DbType.Int32);

        public RessarcimentoIcmsSt() : base("RessarcimentoIcmsSt", false) { }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return m_DataInicial.GetDateTime(); } set { m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }
        public int RessarcimentoStStatusId { get { return m_RessarcimentoStStatusId.GetInt32(); } set { m_RessarcimentoStStatusId.Value = value; } }
    }
}
