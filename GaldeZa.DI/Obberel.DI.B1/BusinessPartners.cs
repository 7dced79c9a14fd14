/*
 * Maps business partner tables to TableAdapter subclasses: the partner master (OCRD), fiscal IDs
 * (CRD7), addresses (CRD1) and contacts (OCPR). It also defines the character-valued enums for
 * address type and partner type. Each adapter names its table in the base constructor, declares
 * one TableAdapterField per column and exposes read-only properties, except
 * BusinessPartner.CardCode, which can be set. Enum values are character codes, so a column letter
 * converts with a char cast in either direction. B1Helper casts eAdresType to char to build
 * address filters, and BusinessPartner casts the first letter of CardType back to eCardType.
 */
using System.Data;

namespace Obberel.DI.B1.BusinessPartners
{
    /// <summary>Tipo do endereço do parceiro no SAP Business One (CRD1.AdresType): B cobrança, S entrega.</summary>
    public enum eAdresType
    {
        /// <summary>
        /// None is 0 and matches no stored letter. Cast to char it gives the null character, not
        /// "B" or "S".
        /// </summary>
        None = 0,
        /// <summary>
        /// The value is the letter's character code, and the names that follow are aliases of it.
        /// </summary>
        B = 'B',
        BILL_TO = B,
        BillTo = B,
        bo_BillTo = B,
        advsBilllTo = B,
        atBillTo = B,
        S = 'S',
        SHIP_TO = S,
        ShipTo = S,
        Shipping = S,
        advsShipTo = S,
        atShipTo = S
    }

    /// <summary>Tipo do parceiro (OCRD.CardType): cliente, fornecedor ou cliente potencial.</summary>
    public enum eCardType
    {
        /// <summary>
        /// Letters C, S and L. Note that S here means supplier, while in eAdresType it means
        /// ship-to.
        /// </summary>
        C = 'C',
        Customer = C,
        cCustomer = C,
        eCustomer = C,
        S = 'S',
        Supplier = S,
        cSupplier = S,
        eSupplier = S,
        L = 'L',
        Lead = L,
        cLid = L
    }

    /// <summary>Parceiro de negócio do SAP Business One (tabela OCRD).</summary>
    public class BusinessPartner : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string CardType = "CardType";
            public static readonly string AliasName = "AliasName";
            public static readonly string Phone1 = "Phone1";
            public static readonly string Phone2 = "Phone2";
            public static readonly string E_Mail = "E_Mail";
            public static readonly string ShipToDef = "ShipToDef";
            public static readonly string BillToDef = "BillToDef";
            public static readonly string State1 = "State1";
            public static readonly string GroupNum = "GroupNum";
            public static readonly string PymCode = "PymCode";
            public static readonly string AddID = "AddID";
            public static readonly string Address = "Address";
        }

        /// <summary>
        /// CardCode is the only key and the only property with a setter.
        /// </summary>
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Código", 15) { Key = true };
        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, "Nome", 100);
        private readonly TableAdapterField m_CardType = new TableAdapterField(FieldsName.CardType, "Tipo", 1);
        private readonly TableAdapterField m_AliasName = new TableAdapterField(FieldsName.AliasName, "Nome fantasia", 100);
        private readonly TableAdapterField m_Phone1 = new TableAdapterField(FieldsName.Phone1, "Telefone 1", 20);
        private readonly TableAdapterField m_Phone2 = new TableAdapterField(FieldsName.Phone2, "Telefone 2", 20);
        private readonly TableAdapterField m_E_Mail = new TableAdapterField(FieldsName.E_Mail, "E-mail", 100);
        private readonly TableAdapterField m_ShipToDef = new TableAdapterField(FieldsName.ShipToDef, "Endereço de entrega", 50);
        private readonly TableAdapterField m_BillToDef = new TableAdapterField(FieldsName.BillToDef, "Endereço de cobrança", 50);
        private readonly TableAdapterField m_State1 = new TableAdapterField(FieldsName.State1, "Estado", 3);
        /// <summary>
        /// Declared as Int16, but the GroupNum property reads it through GetInt32.
        /// </summary>
        private readonly TableAdapterField m_GroupNum = new TableAdapterField(FieldsName.GroupNum, "Condição de pagamento", DbType.Int16);
        private readonly TableAdapterField m_PymCode = new TableAdapterField(FieldsName.PymCode, "Forma de pagamento", 15);
        private readonly TableAdapterField m_AddID = new TableAdapterField(FieldsName.AddID, "Identificação adicional", 64);
        private readonly TableAdapterField m_Address = new TableAdapterField(FieldsName.Address, "Endereço", 100);

        public BusinessPartner() : base("OCRD", false) { }

        public BusinessPartner(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string CardCode { get { return m_CardCode.GetString(); } set { m_CardCode.Value = value; } }
        public string CardName => m_CardName.GetString();
        /// <summary>
        /// A null or empty CardType becomes default(char), so the result is enum value 0, which no
        /// member names. Otherwise the first letter is cast; for example, "S" gives Supplier.
        /// </summary>
        public eCardType CardType => (eCardType)(string.IsNullOrEmpty(m_CardType.GetString()) ? default(char) : m_CardType.GetString()[0]);
        public string AliasName => m_AliasName.GetString();
        public string Phone1 => m_Phone1.GetString();
        public string Phone2 => m_Phone2.GetString();
        public string E_Mail => m_E_Mail.GetString();
        public string ShipToDef => m_ShipToDef.GetString();
        public string BillToDef => m_BillToDef.GetString();
        public string State1 => m_State1.GetString();
        public int GroupNum => m_GroupNum.GetInt32();
        public string PymCode => m_PymCode.GetString();
        public string AddID => m_AddID.GetString();
        public string Address => m_Address.GetString();
    }

    /// <summary>Identificações fiscais do parceiro (tabela CRD7); as do próprio parceiro ficam na linha sem endereço.</summary>
    public class BusinessPartnerFiscalID : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string CardCode = "CardCode";
            public static readonly string Address = "Address";
            public static readonly string AddrType = "AddrType";
            public static readonly string TaxId0 = "TaxId0";
            public static readonly string TaxId1 = "TaxId1";
            public static readonly string TaxId3 = "TaxId3";
            public static readonly string TaxId4 = "TaxId4";
            public static readonly string TaxId5 = "TaxId5";
            public static readonly string TaxId8 = "TaxId8";
        }

        /// <summary>
        /// The key has three parts: partner, address name and address type. A partner can therefore
        /// have several CRD7 rows, and GetBusinessPartnerFiscalId filters on CardCode alone and
        /// then picks among them.
        /// </summary>
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Parceiro", 15) { Key = true };
        private readonly TableAdapterField m_Address = new TableAdapterField(FieldsName.Address, "Endereço", 50) { Key = true };
        /// <summary>
        /// AddrType is part of the key here but has no property.
        /// </summary>
        private readonly TableAdapterField m_AddrType = new TableAdapterField(FieldsName.AddrType, "Tipo do endereço", 1) { Key = true };
        /// <summary>
        /// The labels tell which identifier each numbered TaxId column holds: 0 is CNPJ, 1 state
        /// registration, 3 municipal registration, 4 CPF and 8 SUFRAMA.
        /// </summary>
        private readonly TableAdapterField m_TaxId0 = new TableAdapterField(FieldsName.TaxId0, "CNPJ", 32);
        private readonly TableAdapterField m_TaxId1 = new TableAdapterField(FieldsName.TaxId1, "Inscrição estadual", 32);
        private readonly TableAdapterField m_TaxId3 = new TableAdapterField(FieldsName.TaxId3, "Inscrição municipal", 32);
        private readonly TableAdapterField m_TaxId4 = new TableAdapterField(FieldsName.TaxId4, "CPF", 32);
        private readonly TableAdapterField m_TaxId5 = new TableAdapterField(FieldsName.TaxId5, "Identificação fiscal 5", 32);
        private readonly TableAdapterField m_TaxId8 = new TableAdapterField(FieldsName.TaxId8, "Inscrição SUFRAMA", 32);

        public BusinessPartnerFiscalID() : base("CRD7", false) { }

        public BusinessPartnerFiscalID(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string CardCode => m_CardCode.GetString();
        public string Address => m_Address.GetString();
        public string TaxId0 => m_TaxId0.GetString();
        public string TaxId1 => m_TaxId1.GetString();
        public string TaxId3 => m_TaxId3.GetString();
        public string TaxId4 => m_TaxId4.GetString();
        public string TaxId5 => m_TaxId5.GetString();
        public string TaxId8 => m_TaxId8.GetString();
    }

    /// <summary>Endereço do parceiro (tabela CRD1), pelo parceiro, nome do endereço e tipo.</summary>
    public class BusinessPartnerAddress : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string CardCode = "CardCode";
            public static readonly string Address = "Address";
            public static readonly string AdresType = "AdresType";
            public static readonly string AddrType = "AddrType";
            public static readonly string Street = "Street";
            public static readonly string StreetNo = "StreetNo";
            public static readonly string Building = "Building";
            public static readonly string Block = "Block";
            public static readonly string ZipCode = "ZipCode";
            public static readonly string City = "City";
            public static readonly string County = "County";
            public static readonly string State = "State";
            public static readonly string Country = "Country";
        }

        /// <summary>
        /// Partner, address name and AdresType form the key. AdresType holds the letter that
        /// eAdresType encodes and is read only as a filter.
        /// </summary>
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Parceiro", 15) { Key = true };
        private readonly TableAdapterField m_Address = new TableAdapterField(FieldsName.Address, "Endereço", 50) { Key = true };
        private readonly TableAdapterField m_AdresType = new TableAdapterField(FieldsName.AdresType, "Tipo", 1) { Key = true };
        /// <summary>
        /// AddrType is a different column from AdresType. It is labelled as the street type, is not
        /// part of the key, and unlike AdresType it is exposed as a property.
        /// </summary>
        private readonly TableAdapterField m_AddrType = new TableAdapterField(FieldsName.AddrType, "Tipo de logradouro", 100);
        private readonly TableAdapterField m_Street = new TableAdapterField(FieldsName.Street, "Rua", 100);
        private readonly TableAdapterField m_StreetNo = new TableAdapterField(FieldsName.StreetNo, "Número", 100);
        private readonly TableAdapterField m_Building = new TableAdapterField(FieldsName.Building, "Complemento", 100);
        private readonly TableAdapterField m_Block = new TableAdapterField(FieldsName.Block, "Bairro", 100);
        private readonly TableAdapterField m_ZipCode = new TableAdapterField(FieldsName.ZipCode, "CEP", 20);
        private readonly TableAdapterField m_City = new TableAdapterField(FieldsName.City, "Cidade", 100);
        private readonly TableAdapterField m_County = new TableAdapterField(FieldsName.County, "Município", 100);
        private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, "Estado", 3);
        private readonly TableAdapterField m_Country = new TableAdapterField(FieldsName.Country, "País", 3);

        /// <summary>
        /// Same pattern as the other adapters, with table CRD1.
        /// </summary>
        public BusinessPartnerAddress() : base("CRD1", false) { }

        public BusinessPartnerAddress(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string CardCode => m_CardCode.GetString();
        public string Address => m_Address.GetString();
        public string AddrType => m_AddrType.GetString();
        public string Street => m_Street.GetString();
        public string StreetNo => m_StreetNo.GetString();
        public string Building => m_Building.GetString();
        public string Block => m_Block.GetString();
        public string ZipCode => m_ZipCode.GetString();
        public string City => m_City.GetString();
        public string County => m_County.GetString();
        public string State => m_State.GetString();
        public string Country => m_Country.GetString();
    }

    /// <summary>Pessoa de contato do parceiro (tabela OCPR).</summary>
    public class BusinessPartnerContact : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string CntctCode = "CntctCode";
            public static readonly string CardCode = "CardCode";
            public static readonly string Name = "Name";
            public static readonly string E_MailL = "E_MailL";
            public static readonly string Active = "Active";
        }

        /// <summary>
        /// Contacts are keyed by CntctCode alone. CardCode is an ordinary column, so a partner's
        /// contacts are found by filtering on it through GetAll.
        /// </summary>
        private readonly TableAdapterField m_CntctCode = new TableAdapterField(FieldsName.CntctCode, "Contato", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Parceiro", 15);
        private readonly TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, "Nome", 50);
        private readonly TableAdapterField m_E_MailL = new TableAdapterField(FieldsName.E_MailL, "E-mail", 100);
        private readonly TableAdapterField m_Active = new TableAdapterField(FieldsName.Active, "Ativo", 1);

        public BusinessPartnerContact() : base("OCPR", false) { }

        public BusinessPartnerContact(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int CntctCode => m_CntctCode.GetInt32();
        public string CardCode => m_CardCode.GetString();
        public string Name => m_Name.GetString();
        public string E_MailL => m_E_MailL.GetString();
        /// <summary>
        /// Returns the raw column value, and IsActive below interprets it.
        /// </summary>
        public string Active => m_Active.GetString();

        /// <summary>
        /// Only the exact value "N" counts as inactive. "Y", empty, null or any other text give
        /// true, the opposite default from YesNoClass.ToYesNo, which treats anything but "Y" as N.
        /// </summary>
        public bool IsActive() => m_Active.GetString() != "N";
    }
}
