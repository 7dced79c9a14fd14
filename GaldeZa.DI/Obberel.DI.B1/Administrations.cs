/*
 * Defines the Y/N enum used for SAP Business One flag columns, with converters to and from its
 * one-letter form. It then maps company-level tables to TableAdapter subclasses: the company
 * record, branches, CNAE codes, currency rates, currencies and document usages. Each adapter names
 * its table in the base constructor, declares one TableAdapterField per column and exposes typed
 * properties over those fields. Administration's flag columns pass through YesNoClass.ToYesNo, so
 * any stored value other than "Y" reads as N. CurrencyRate and Currency have no companyDb
 * constructor, so their DBName is set through an object initializer, as B1Helper.GetAll does.
 */
namespace Obberel.DI.B1
{
    /// <summary>Sim/não das colunas do SAP Business One (Y/N).</summary>
    public enum eYesNo
    {
        /// <summary>
        /// Each member's value is the character code of its letter, so a cast to char gives back
        /// the letter the column stores. The other names are aliases with the same value, so tYES,
        /// Yes and eYes_Yes all equal Y.
        /// </summary>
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
        /// <summary>
        /// Casts the enum to char and wraps it in a string. For example, eYesNo.tYES becomes 'Y'
        /// and then "Y".
        /// </summary>
        public static string ToYesNoString(eYesNo value) => ((char)value).ToString();

        /// <summary>
        /// Only the exact string "Y" maps to Y. Null, empty, "N", lowercase "y" and any other text
        /// all give N.
        /// </summary>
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

        /// <summary>
        /// Code is an Int32 key and the only property in this class with a setter.
        /// </summary>
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_CompnyName = new TableAdapterField(FieldsName.CompnyName, "Empresa", 100);
        private readonly TableAdapterField m_MltpBrnchs = new TableAdapterField(FieldsName.MltpBrnchs, "Multiplas filiais", 1);
        private readonly TableAdapterField m_PriceSys = new TableAdapterField(FieldsName.PriceSys, "Custo por depósito", 1);

        /// <summary>
        /// B1Helper.GetAdministration reads this table with no filters and takes the first row, or
        /// returns an empty adapter with DBName set.
        /// </summary>
        public Administration() : base("OADM", false) { }

        public Administration(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int Code { get => m_Code.GetInt32(); set => m_Code.Value = value; }

        public string CompnyName => m_CompnyName.GetString();

        /// <summary>
        /// Whatever GetString returns other than "Y" reads as N, including an empty column.
        /// </summary>
        public eYesNo MltpBrnchs => YesNoClass.ToYesNo(m_MltpBrnchs.GetString());

        /// <summary>Custo do item por depósito (Y) ou pelo preço médio do item (N).</summary>
        public eYesNo PriceSys => YesNoClass.ToYesNo(m_PriceSys.GetString());
    }

    /// <summary>Filial do SAP Business One (tabela OBPL): o depósito padrão, o nome, as inscrições, o endereço e o CNAE.</summary>
    public class BusinessPlace : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string BPLId = "BPLId";
            public static readonly string DflWhs = "DflWhs";
            public static readonly string BPLName = "BPLName";
            public static readonly string AliasName = "AliasName";
            public static readonly string Disabled = "Disabled";
            public static readonly string TaxIdNum = "TaxIdNum";
            public static readonly string RevOffice = "RevOffice";
            public static readonly string TaxIdNum2 = "TaxIdNum2";
            public static readonly string AddtnlId = "AddtnlId";
            public static readonly string Country = "Country";
            public static readonly string State = "State";
            public static readonly string County = "County";
            public static readonly string Block = "Block";
            public static readonly string ZipCode = "ZipCode";
            public static readonly string Street = "Street";
            public static readonly string StreetNo = "StreetNo";
            public static readonly string Building = "Building";
            public static readonly string DflTaxCode = "DflTaxCode";
        }

        /// <summary>
        /// BPLId is the single key. Its column name matches the BPLId columns on JournalEntryLine
        /// and AssetClasses.
        /// </summary>
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DflWhs = new TableAdapterField(FieldsName.DflWhs, "Depósito padrão", 8);
        private readonly TableAdapterField m_BPLName = new TableAdapterField(FieldsName.BPLName, "Nome", 100);
        private readonly TableAdapterField m_AliasName = new TableAdapterField(FieldsName.AliasName, "Nome fantasia", 100);
        private readonly TableAdapterField m_Disabled = new TableAdapterField(FieldsName.Disabled, "Inativa", 1);
        /// <summary>
        /// The labels, not the column names, tell which identifier each column holds. TaxIdNum is
        /// labelled CNPJ, RevOffice CPF, TaxIdNum2 state registration and AddtnlId municipal
        /// registration.
        /// </summary>
        private readonly TableAdapterField m_TaxIdNum = new TableAdapterField(FieldsName.TaxIdNum, "CNPJ", 32);
        private readonly TableAdapterField m_RevOffice = new TableAdapterField(FieldsName.RevOffice, "CPF", 32);
        private readonly TableAdapterField m_TaxIdNum2 = new TableAdapterField(FieldsName.TaxIdNum2, "Inscrição estadual", 32);
        private readonly TableAdapterField m_AddtnlId = new TableAdapterField(FieldsName.AddtnlId, "Inscrição municipal", 32);
        private readonly TableAdapterField m_Country = new TableAdapterField(FieldsName.Country, "País", 3);
        private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, "UF", 3);
        private readonly TableAdapterField m_County = new TableAdapterField(FieldsName.County, "Município", 100);
        private readonly TableAdapterField m_Block = new TableAdapterField(FieldsName.Block, "Bairro", 100);
        private readonly TableAdapterField m_ZipCode = new TableAdapterField(FieldsName.ZipCode, "CEP", 20);
        private readonly TableAdapterField m_Street = new TableAdapterField(FieldsName.Street, "Rua", 100);
        private readonly TableAdapterField m_StreetNo = new TableAdapterField(FieldsName.StreetNo, "Número", 100);
        private readonly TableAdapterField m_Building = new TableAdapterField(FieldsName.Building, "Complemento", 100);
        /// <summary>
        /// DflTaxCode is labelled CNAE and is a string field of length 8, unlike the CNAE table's
        /// own CNAECode column of length 20.
        /// </summary>
        private readonly TableAdapterField m_DflTaxCode = new TableAdapterField(FieldsName.DflTaxCode, "CNAE", 8);

        /// <summary>
        /// Same pattern as the other adapters, with table OBPL.
        /// </summary>
        public BusinessPlace() : base("OBPL", false) { }

        public BusinessPlace(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// Every property in this class is read-only.
        /// </summary>
        public int BPLId => m_BPLId.GetInt32();
        public string DflWhs => m_DflWhs.GetString();
        public string BPLName => m_BPLName.GetString();
        public string AliasName => m_AliasName.GetString();
        public string TaxIdNum => m_TaxIdNum.GetString();
        public string RevOffice => m_RevOffice.GetString();
        public string TaxIdNum2 => m_TaxIdNum2.GetString();
        public string AddtnlId => m_AddtnlId.GetString();
        public string Country => m_Country.GetString();
        public string State => m_State.GetString();
        public string County => m_County.GetString();
        public string Block => m_Block.GetString();
        public string ZipCode => m_ZipCode.GetString();
        public string Street => m_Street.GetString();
        public string StreetNo => m_StreetNo.GetString();
        public string Building => m_Building.GetString();
        public string DflTaxCode => m_DflTaxCode.GetString();
    }

    /// <summary>Código CNAE do SAP Business One (tabela OCNA).</summary>
    public class CNAE : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsId = "AbsId";
            public static readonly string CNAECode = "CNAECode";
        }

        /// <summary>
        /// AbsId is the key. CNAECode is the only property, and it can be set.
        /// </summary>
        private readonly TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, "Id", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_CNAECode = new TableAdapterField(FieldsName.CNAECode, "CNAE", 20);

        public CNAE() : base("OCNA", false) { }

        public CNAE(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string CNAECode { get { return m_CNAECode.GetString(); } set { m_CNAECode.Value = value; } }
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

        /// <summary>
        /// Date and currency together form the key, so there is one rate row per currency per day.
        /// B1Helper.GetByKey sets only the first key field, so filter on both columns through
        /// GetAll to get a single rate.
        /// </summary>
        private readonly TableAdapterField m_RateDate = new TableAdapterField(FieldsName.RateDate, "Data", System.Data.DbType.DateTime) { Key = true };
        private readonly TableAdapterField m_Currency = new TableAdapterField(FieldsName.Currency, "Moeda", 3) { Key = true };
        private readonly TableAdapterField m_Rate = new TableAdapterField(FieldsName.Rate, "Cotação", System.Data.DbType.Decimal, 19, 6);

        /// <summary>
        /// Has no companyDb overload, so set DBName in an object initializer, as GetAll&lt;T&gt;
        /// does.
        /// </summary>
        public CurrencyRate() : base("ORTT", false) { }

        /// <summary>
        /// Uses the full System.DateTime name because this file has no using directive for System.
        /// </summary>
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

        /// <summary>
        /// CurrCode is a three-character key, so GetByKey&lt;Currency&gt; finds a currency by its
        /// code alone.
        /// </summary>
        private readonly TableAdapterField m_CurrCode = new TableAdapterField(FieldsName.CurrCode, "Moeda", 3) { Key = true };
        private readonly TableAdapterField m_CurrName = new TableAdapterField(FieldsName.CurrName, "Nome", 20);

        /// <summary>
        /// Also has no companyDb overload, so DBName must come from an initializer.
        /// </summary>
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

        /// <summary>
        /// ID is the single Int32 key.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "Id", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Usage = new TableAdapterField(FieldsName.Usage, "Utilização", 100);

        public Usage() : base("OUSG", false) { }

        public Usage(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int ID => m_ID.GetInt32();

        /// <summary>
        /// Named UsageName because C# does not allow a member to share the name of its enclosing
        /// class Usage. The column itself is still "Usage" in FieldsName.
        /// </summary>
        public string UsageName => m_Usage.GetString();
    }
}
