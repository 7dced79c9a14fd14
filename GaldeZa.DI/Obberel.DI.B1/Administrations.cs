namespace Obberel.DI.B1
{
    /// <summary>Sim/não das colunas do SAP Business One (Y/N).</summary>
    public enum eYesNo
    {
        Y = 'Y',
        Yes = Y,
        tYES = Y,
        eYes_Yes = Y,
        N = 'N',
        No = N,
        tNO = N,
        eNo_No = N
    }

    public static class YesNoClass
    {
        public static string ToYesNoString(eYesNo value) => ((char)value).ToString();

        public static eYesNo ToYesNo(string value) => value == "Y" ? eYesNo.Y : eYesNo.N;
    }
}

namespace Obberel.DI.B1.Administrations
{
    /// <summary>Dados da empresa no SAP Business One (tabela OADM, uma linha).</summary>
    public class Administration : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string CompnyName = "CompnyName";
            public static readonly string MltpBrnchs = "MltpBrnchs";
            public static readonly string PriceSys = "PriceSys";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_CompnyName = new TableAdapterField(FieldsName.CompnyName, "Empresa", 100);
        private readonly TableAdapterField m_MltpBrnchs = new TableAdapterField(FieldsName.MltpBrnchs, "Multiplas filiais", 1);
        private readonly TableAdapterField m_PriceSys = new TableAdapterField(FieldsName.PriceSys, "Custo por depósito", 1);

        public Administration() : base("OADM", false) { }

        public Administration(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int Code { get => m_Code.GetInt32(); set => m_Code.Value = value; }

        public string CompnyName => m_CompnyName.GetString();

        public eYesNo MltpBrnchs => YesNoClass.ToYesNo(m_MltpBrnchs.GetString());

        /// <summary>Custo do item por depósito (Y) ou pelo preço médio do item (N).</summary>
        public eYesNo PriceSys => YesNoClass.ToYesNo(m_PriceSys.GetString());
    }

    /// <summary>Filial do SAP Business One (tabela OBPL), com o seu depósito padrão.</summary>
    public class BusinessPlace : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string BPLId = "BPLId";
            public static readonly string DflWhs = "DflWhs";
        }

        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DflWhs = new TableAdapterField(FieldsName.DflWhs, "Depósito padrão", 8);

        public BusinessPlace() : base("OBPL", false) { }

        public BusinessPlace(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int BPLId => m_BPLId.GetInt32();
        public string DflWhs => m_DflWhs.GetString();
    }
}

namespace Obberel.DI.B1.Administrations
{
    /// <summary>Cotação de uma moeda num dia no SAP Business One (tabela ORTT): a chave é a data e a moeda.</summary>
    public class CurrencyRate : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string RateDate = "RateDate";
            public static readonly string Currency = "Currency";
            public static readonly string Rate = "Rate";
        }

        private readonly TableAdapterField m_RateDate = new TableAdapterField(FieldsName.RateDate, "Data", System.Data.DbType.DateTime) { Key = true };
        private readonly TableAdapterField m_Currency = new TableAdapterField(FieldsName.Currency, "Moeda", 3) { Key = true };
        private readonly TableAdapterField m_Rate = new TableAdapterField(FieldsName.Rate, "Cotação", System.Data.DbType.Decimal, 19, 6);

        public CurrencyRate() : base("ORTT", false) { }

        public System.DateTime RateDate => m_RateDate.GetDateTime();

        public string Currency => m_Currency.GetString();

        public decimal Rate => m_Rate.GetDecimal();
    }

    /// <summary>Moeda cadastrada no SAP Business One (tabela OCRN).</summary>
    public class Currency : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string CurrCode = "CurrCode";
            public static readonly string CurrName = "CurrName";
        }

        private readonly TableAdapterField m_CurrCode = new TableAdapterField(FieldsName.CurrCode, "Moeda", 3) { Key = true };
        private readonly TableAdapterField m_CurrName = new TableAdapterField(FieldsName.CurrName, "Nome", 20);

        public Currency() : base("OCRN", false) { }

        public string CurrCode => m_CurrCode.GetString();

        public string CurrName => m_CurrName.GetString();
    }
}

namespace Obberel.DI.B1.Usages
{
    /// <summary>Utilização (finalidade) dos documentos no SAP Business One (tabela OUSG).</summary>
    public class Usage : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Usage = "Usage";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "Id", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Usage = new TableAdapterField(FieldsName.Usage, "Utilização", 100);

        public Usage() : base("OUSG", false) { }

        public Usage(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int ID => m_ID.GetInt32();

        public string UsageName => m_Usage.GetString();
    }
}
