/*
 * Builds a PartnerInvoice snapshot of a document's counterpart for NFS-e use. The counterpart is
 * either the document's business partner or its carrier, and the snapshot holds name, fiscal ids,
 * address, phones, email, active contacts, and county and country data.
 * PartnerInvoiceService.Create picks one of three sources: the partner master record with a
 * ship-to address, the carrier's master record with its default ship-to, or the billing or
 * shipping address copied onto the document's tax extension. Each path resolves the numeric county
 * code into IBGE, state and country data through FillCounty, then validates with
 * PartnerInvoice.CheckAddress, which throws naming the source. The usePartnerNotAddress flag,
 * fixed at construction, switches address loading to a direct BusinessPartnerAddress lookup and
 * relaxes the county and address checks.
 */
using Obberel.DI;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Counties;
using Obberel.DI.B1.Countries;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.SqlDialects; 
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Nfse
{
    /// <summary>
    /// Flat carrier of the partner data an invoice needs; PartnerInvoiceService fills it and the
    /// Check methods validate what was filled.
    /// </summary>
    public class PartnerInvoice
    {
        public string AliasName { get; set; }
        public string CardName { get; set; }
        public string AddrType { get; set; }
        public string Street { get; set; }
        public string StreetNo { get; set; }
        public string Building { get; set; }
        public string Block { get; set; }
        public string IbgeCode { get; set; }
        public int CodigoDMS { get; set; }
        public string County { get; set; }
        public string CountyName { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string BacenCode { get; set; }
        public string CountryName { get; set; }
        public string CodeCountry { get; set; }
        public string TaxId0 { get; set; }
        public string TaxId1 { get; set; }
        public string TaxId3 { get; set; }
        public string TaxId4 { get; set; }
        public string TaxId5 { get; set; }
        public string TaxId8 { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// Replaced with a new list on every FillContacts call, one entry per contact that passed
        /// its filters.
        /// </summary>
        public List<PartnerInvoiceContact> Contacts { get; set; }
        /// <summary>
        /// Throws on the first missing part, in the order county, street, number, district (Block),
        /// ZIP, tagging the message with pSource; with usePartnerNotAddress true it checks nothing.
        /// County is rejected when blank or whitespace, the other fields only when null or empty,
        /// so a street made of spaces passes.
        /// </summary>
        public void CheckAddress(string pSource, bool usePartnerNotAddress = false)
        {
            if (usePartnerNotAddress)
                return;

            if (string.IsNullOrWhiteSpace(County))
                throw new Exception("Código do Munício do parceiro é inválido. Origem [" + pSource + "]");
            if (string.IsNullOrEmpty(Street))
                throw new Exception("O Endereço do Parceiro de Negócios é inválido. Origem [" + pSource + "]");
            if (string.IsNullOrEmpty(StreetNo))
                throw new Exception("O N° do Endereço do Parceiro de Negócios é inválido. Origem [" + pSource + "]");
            if (string.IsNullOrEmpty(Block))
                throw new Exception("O Bairro do Endereço do Parceiro de Negócios é inválido. Origem [{0}]".Fmt(pSource));
            if (string.IsNullOrEmpty(ZipCode))
                throw new Exception("O CEP do Endereço do Parceiro de Negócios é inválido. Origem [" + pSource + "]");
        }
        /// <summary>
        /// Demands TaxId0 only for a domestic partner (neither importer nor exporter) whose TaxId4
        /// is blank: isImporter false, isExporter false, TaxId4 "" and TaxId0 "" throws, while any
        /// non-blank TaxId4 or either flag true skips the check.
        /// </summary>
        public void CheckFiescalIds(bool isImporter, bool isExporter, string pSource)
        {
            if (!isImporter && !isExporter && UseCnpj() && string.IsNullOrEmpty(TaxId0))
                throw new System.Exception("Dados de Identificação Fiscal (CNPJ/CPF) do parceiro, não informado. Origem [" + pSource + "]");
        }
        /// <summary>
        /// True when TaxId4 is empty after trimming; TaxId4 must not be null because Trim is called
        /// on it.
        /// </summary>
        public bool UseCnpj()
        {
            return string.IsNullOrEmpty(TaxId4.Trim());
        }
    }
    public class PartnerInvoiceContact
    {
        public string ContactName { get; set; }
        public string EMail { get; set; }
    }

    /// <summary>
    /// Holds one document and three mode flags; each Create call reads the document again and
    /// returns a new PartnerInvoice.
    /// </summary>
    public class PartnerInvoiceService
    {
        private readonly Document _doc;
        private readonly bool _isTranpospoter;
        private readonly bool _useDocForPartner;
        private readonly bool _usePartnerNotAddress;
        /// <summary>
        /// All flags default to false, which selects the partner master record path with the
        /// extension-based address lookup.
        /// </summary>
        public PartnerInvoiceService(Document doc, bool useDocForPartner = false, bool isTranpospoter = false, bool usePartnerNotAddress = false)
        {
            _doc = doc;
            _useDocForPartner = useDocForPartner;
            _isTranpospoter = isTranpospoter;
            _usePartnerNotAddress = usePartnerNotAddress;
        }
        /// <summary>
        /// Carrier mode wins over useDocForPartner; usarEnderecoDeCobranca only matters on the
        /// document path, where it forces the billing address.
        /// </summary>
        public PartnerInvoice Create(bool usarEnderecoDeCobranca)
        {
            if (_isTranpospoter)
                return CreateByTransporter();

            return _useDocForPartner ? CreateByDoc(usarEnderecoDeCobranca) : CreateByPartner();
        }

        private PartnerInvoice CreateByPartner()
        {
            var partner = _doc.CardCode.GetBusinessPartner(_doc.DBName);
            // An explicit ship-to code on the document overrides the partner's default ship-to
            // address.
            var addressName = string.IsNullOrEmpty(_doc.ShipToCode) ? partner.ShipToDef : _doc.ShipToCode;
            return CreateByPartner(partner, addressName, "Destinatário");
        }
        private PartnerInvoice CreateByTransporter()
        {
            // The partner is the carrier code from the document's tax extension, and its address
            // is always the carrier's default ship-to.
            var partner = _doc.TaxExtension.Carrier.GetBusinessPartner(_doc.DBName);
            return CreateByPartner(partner, partner.ShipToDef, "Transportadora");
        }
        /// <summary>
        /// Address type is always ShipTo here. FillContacts runs before FillCounty and
        /// CheckAddress, so contacts are queried even when validation later throws; FillCounty runs
        /// before CheckAddress, so an empty or non-numeric county fails with FillCounty's message
        /// first.
        /// </summary>
        private PartnerInvoice CreateByPartner(BusinessPartner partner, string addressName, string source)
        {
            // With usePartnerNotAddress the address comes from the local
            // GetBusinessPartnerAddress; otherwise from the GetBusinessPartnerAddress extension on
            // the card code.
            var partnerAddress = _usePartnerNotAddress ? GetBusinessPartnerAddress(partner, addressName, eAdresType.ShipTo)
                                    : partner.CardCode.GetBusinessPartnerAddress(addressName, eAdresType.ShipTo, partner.DBName);

            var partnerTaxId = partner.CardCode.GetBusinessPartnerFiscalId(partner.DBName);
            var receiver = new PartnerInvoice();
            receiver.AliasName = partner.AliasName;
            receiver.CardName = partner.CardName;
            receiver.TaxId1 = partnerTaxId.TaxId1;
            receiver.TaxId8 = partnerTaxId.TaxId8;
            receiver.TaxId0 = partnerTaxId.TaxId0;
            receiver.TaxId3 = partnerTaxId.TaxId3;
            receiver.TaxId5 = partnerTaxId.TaxId5;
            receiver.TaxId4 = partnerTaxId.TaxId4;
            // County is read from the address column by field name as a string; FillCounty later
            // parses it to an integer.
            receiver.County = partnerAddress.Collumns[BusinessPartnerAddress.FieldsName.County].GetString();
            receiver.AddrType = partnerAddress.AddrType;
            receiver.Street = partnerAddress.Street;
            receiver.StreetNo = partnerAddress.StreetNo;
            receiver.Building = partnerAddress.Building;
            receiver.Block = partnerAddress.Block;
            receiver.ZipCode = partnerAddress.ZipCode;
            receiver.Phone1 = partner.Phone1;
            receiver.Phone2 = partner.Phone2;
            receiver.EMail = partner.E_Mail;

            FillContacts(receiver, partner.CardCode, partner.CardType);
            FillCounty(receiver, _usePartnerNotAddress);
            receiver.CheckAddress(source, _usePartnerNotAddress);
            return receiver;
        }
        /// <summary>
        /// Creates an address bound to the partner's database and loads it by card code, address
        /// name and type.
        /// </summary>
        private BusinessPartnerAddress GetBusinessPartnerAddress(BusinessPartner partner, string addressName, eAdresType shipto)
        {
            var partnerAddress = new BusinessPartnerAddress(partner.DBName);
            partnerAddress.GetByKey(partner.CardCode, addressName, shipto);
            return partnerAddress;
        }
        private void FillContacts(PartnerInvoice receiver, string cardCode, eCardType cardType)
        {
            // Loads every contact of the card code from the document's database.
            var partnerCantacts = _doc.DBName.GetAll<BusinessPartnerContact>(new KeyValuePair<string, object>(BusinessPartnerContact.FieldsName.CardCode, cardCode));

            IEnumerable<BusinessPartnerContact> contacts;
            // The NFeRcpn filter applies only when OCPR has that column; without it every active
            // contact is kept. IsActive is tested first, so SendToContact's query runs only for
            // active contacts, and since Where is lazy those queries run during the foreach below,
            // one per active contact.
            if (!ExistColumnInSboTable("OCPR", "NFeRcpn"))
                contacts = partnerCantacts.Where(c => c.IsActive());
            else
                contacts = partnerCantacts.Where(c => c.IsActive() && SendToContact(c, cardType));

            receiver.Contacts = new List<PartnerInvoiceContact>();
            foreach (var contact in contacts)
            {
                receiver.Contacts.Add(
                            new PartnerInvoiceContact()
                            {
                                ContactName = contact.Name,
                                EMail = contact.E_MailL
                            }
                        );
            }
        }
        private bool ExistColumnInSboTable(string tableName, string columnName)
        {
            return Connection.Instance.ExistsColumn(_doc.DBName, tableName, columnName);
        }
        /// <summary>
        /// Runs one scalar query that returns the contact's CntctCode when its row matches. For a
        /// customer (eCustomer) the row must also have NFeRcpn = 'Y'; for any other card type only
        /// the contact's existence is checked. A null or empty result means false.
        /// </summary>
        private bool SendToContact(BusinessPartnerContact partnerContact, eCardType cardType)
        {
            var sql = "Select {0} From {1} ".Fmt("CntctCode".Quote(), _doc.DBName.TblFullName("OCPR"))
                        + @"Where {0} = '{1}' ".Fmt("CntctCode".Quote(), partnerContact.CntctCode);

            if (cardType == eCardType.eCustomer)
            {
                sql += " And " + "NFeRcpn".Quote() + " = 'Y'";
            }

            var existContact = Connection.Instance.SqlExecuteScalar<string>(sql, null);
            return !string.IsNullOrEmpty(existContact);
        }

        /// <summary>
        /// Takes name and fiscal ids from the document's tax extension, and only alias, phones and
        /// email from the partner record; the address comes from the extension's billing (B) or
        /// shipping (S) fields.
        /// </summary>
        private PartnerInvoice CreateByDoc(bool usarEnderecoDeCobranca)
        {
            var partner = _doc.CardCode.GetBusinessPartner(_doc.DBName);
            // The document's object type decides the address type; a None result cannot be mapped
            // and throws.
            eAdresType addType = DocObjTypeNfse.GetAddressType(_doc.ObjType);
            CheckAddressType(addType);
            // Billing is used when the object type maps to BillTo or the caller asks for it:
            // ShipTo with usarEnderecoDeCobranca false takes the S fields, ShipTo with true takes
            // the B fields.
            bool isAdressBilling = addType == eAdresType.BillTo | usarEnderecoDeCobranca;
            var receiver = new PartnerInvoice();
            receiver.AliasName = partner.AliasName;
            receiver.CardName = _doc.CardName;
            receiver.TaxId3 = _doc.TaxExtension.TaxId3;
            receiver.TaxId1 = _doc.TaxExtension.TaxId1;
            receiver.TaxId8 = _doc.TaxExtension.TaxId8;
            receiver.TaxId0 = _doc.TaxExtension.TaxId0;
            receiver.TaxId4 = _doc.TaxExtension.TaxId4;
            receiver.TaxId5 = _doc.TaxExtension.TaxId5;
            receiver.County = isAdressBilling ? _doc.TaxExtension.CountyB : _doc.TaxExtension.CountyS;
            receiver.AddrType = isAdressBilling ? _doc.TaxExtension.AddrTypeB : _doc.TaxExtension.AddrTypeS;
            receiver.Street = isAdressBilling ? _doc.TaxExtension.StreetB : _doc.TaxExtension.StreetS;
            receiver.StreetNo = isAdressBilling ? _doc.TaxExtension.StreetNoB : _doc.TaxExtension.StreetNoS;
            receiver.Building = isAdressBilling ? _doc.TaxExtension.BuildingB : _doc.TaxExtension.BuildingS;
            receiver.Block = isAdressBilling ? _doc.TaxExtension.BlockB : _doc.TaxExtension.BlockS;
            receiver.ZipCode = isAdressBilling ? _doc.TaxExtension.ZipCodeB : _doc.TaxExtension.ZipCodeS;
            receiver.Phone1 = partner.Phone1;
            receiver.Phone2 = partner.Phone2;
            receiver.EMail = partner.E_Mail;

            // Unlike the partner path, contacts are filled only after county resolution and
            // address validation succeed.
            FillCounty(receiver, _usePartnerNotAddress);
            receiver.CheckAddress("Destinatário", _usePartnerNotAddress);
            FillContacts(receiver, partner.CardCode, partner.CardType);
            return receiver;

        }
        private void CheckAddressType(eAdresType addType)
        {
            if (addType == eAdresType.None)
                throw new Exception("Não foi possível determinar qual tipo de endereço (Cobrança ou Destinatário) deve ser considerado.");
        }
        /// <summary>
        /// Turns receiver.County into county and country data. With usePartnerNotAddress and an
        /// empty County it returns, leaving CountyName, IbgeCode, State, BacenCode, CountryName and
        /// CodeCountry unset; a non-empty County is still fully resolved and may throw.
        /// </summary>
        private void FillCounty(PartnerInvoice receiver, bool usePartnerNotAddress = false)
        {
            int codError = 0;            
            if (usePartnerNotAddress && string.IsNullOrEmpty(receiver.County))
            {
                return;
            }

            // codError receives the parsed county code used as the lookup key: "12" becomes 12,
            // while "" or "SP" throws.
            if (!int.TryParse(receiver.County, out codError))
                throw new System.Exception("O Valor do código do município no endereço do parceiro não é valido.");

            // The country is found through the county's Country field before the IBGE check, so
            // both lookups run even when that check then throws.
            var county = codError.GetCounty(_doc.DBName);
            var country = county.Country.GetCountry(_doc.DBName);

            // The county's table name serves as the error source.
            CheckIbgeCode(county, county.TableName);
            string cntCodNum = country.CntCodNum;
            receiver.CountyName = county.Name;
            receiver.IbgeCode = county.IbgeCode;
            receiver.State = county.State;
            // BacenCode takes the country's CntCodNum.
            receiver.BacenCode = cntCodNum;
            receiver.CountryName = country.Name;
            receiver.CodeCountry = country.Code;
        }

        /// <summary>
        /// Rejects a county with a null or empty IbgeCode, naming its AbsID and Name in the
        /// message.
        /// </summary>
        private static void CheckIbgeCode(County county, string source)
        {
            if (string.IsNullOrEmpty(county.IbgeCode))
                throw new System.Exception(
                    string.Format("O código do municipio [{0}:{1}] não tem informações ", county.AbsID, county.Name)
                    + "do ibge [" + county.IbgeCode + "]. Origem do Registro [" + source + "]");
        }
    }
}
