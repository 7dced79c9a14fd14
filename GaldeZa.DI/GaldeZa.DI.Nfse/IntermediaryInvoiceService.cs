/*
 * Builds a PartnerInvoice for one business partner, named by the card code and company database
 * given at construction. CreateByIntermediary is the only public entry point. It loads the
 * partner, and CreateByPartner then reads the chosen address and the fiscal IDs, copies name, tax
 * IDs, address, phones and e-mail into a new PartnerInvoice, and adds contacts and municipality
 * data. CheckAddress runs last, after every field is set, with the source label Intermediário.
 * FillCounty and CheckIbgeCode throw on bad data, and nothing here catches, so no partly filled
 * object is returned.
 */
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Counties;
using Obberel.DI.B1.Countries;
using System;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Documents;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class IntermediaryInvoiceService
    {
        private readonly string _cardCode;
        private readonly string _companyDb;
        private const string Intermediary = "Intermediário";

        public IntermediaryInvoiceService(string cardCode, string companyDb)
        {
            _cardCode = cardCode;
            _companyDb = companyDb;
        }

        public PartnerInvoice CreateByIntermediary() {
            BusinessPartner partner = B1Helper.GetBusinessPartner(_cardCode, _companyDb);
            // The partner's ShipToDef names the address to read, and CreateByPartner looks it up
            // with type SHIP_TO.
            return CreateByPartner(partner, partner.ShipToDef, Intermediary);
        }

        private PartnerInvoice CreateByPartner(BusinessPartner partner, string addressName, string source) {
            // The address and the fiscal IDs are read from partner.DBName, while contacts, county
            // and country use the _companyDb passed to the constructor.
            BusinessPartnerAddress partnerAddress = B1Helper.GetBusinessPartnerAddress(partner.CardCode, addressName, eAdresType.SHIP_TO, partner.DBName);
            BusinessPartnerFiscalID partnerFiscalIDs = B1Helper.GetBusinessPartnerFiscalId(partner.CardCode, partner.DBName);
            PartnerInvoice receiver = new PartnerInvoice();
            receiver.CardName = partner.CardName;
            receiver.TaxId1 = partnerFiscalIDs.TaxId1;
            receiver.TaxId8 = partnerFiscalIDs.TaxId8;
            receiver.TaxId0 = partnerFiscalIDs.TaxId0;
            receiver.TaxId3 = partnerFiscalIDs.TaxId3;
            receiver.TaxId4 = partnerFiscalIDs.TaxId4;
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
            // FillCounty must run after the County copy above because it parses receiver.County.
            // CheckAddress comes after both so it sees the final values.
            FillContacts(receiver, partner.CardCode);
            FillCounty(receiver);
            receiver.CheckAddress(source, false);
            return receiver;
        }

        private void FillContacts(PartnerInvoice receiver, string cardCode)
        {
            List<BusinessPartnerContact> contacts =
                B1Helper.GetAll<BusinessPartnerContact>(_companyDb, 
                    new KeyValuePair<string, object>(BusinessPartnerAddress.FieldsName.CardCode, cardCode));
            // A new list is assigned on every call, so a partner with no contacts ends up with an
            // empty list, not null.
            receiver.Contacts = new List<PartnerInvoiceContact>();
            foreach (var contact in contacts)
            {
                receiver.Contacts.Add(new PartnerInvoiceContact
                {
                    ContactName = contact.Name,
                    EMail = contact.E_MailL
                });
            }
        }

        private void FillCounty(PartnerInvoice receiver) {
            int county = 0;
            // County must hold the numeric id as text. For example, "123" parses, while an empty
            // value or letters throw before any lookup.
            if (!int.TryParse(receiver.County, out county))
            {
                throw new Exception("O Valor do código do município no endereço do parceiro não é valido.");
            }

            County countyData = B1Helper.GetCounty(county, _companyDb);
            Country countryData = B1Helper.GetCountry(countyData.Country, _companyDb);

            CheckIbgeCode(countyData, countyData.TableName);

            string codigoDoPaisNoBacen = countryData.CntCodNum;

            receiver.CountyName = countyData.Name;
            receiver.IbgeCode = countyData.IbgeCode;
            receiver.State = countyData.State;
            receiver.BacenCode = codigoDoPaisNoBacen;
            receiver.CountryName = countryData.Name;
        }

        /// <summary>
        /// Throws when the county has a null or empty IbgeCode; the message names the county's
        /// AbsID, its Name and the source table.
        /// </summary>
        private static void CheckIbgeCode(County county, string source)
        {
            if (String.IsNullOrEmpty(county.IbgeCode))
            {
                throw new Exception($"O código do municipio [{county.AbsID}:{county.Name}] não tem informações " +
                    "do ibge [" + county.IbgeCode + $"]. Origem do Registro [{source}]");
            }
        }
    }
}
