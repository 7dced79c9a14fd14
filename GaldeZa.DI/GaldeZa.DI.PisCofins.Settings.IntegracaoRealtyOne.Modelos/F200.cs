/*
 * Holds one flattened record that combines a contract with its undertaking, block, unit, business
 * partner, location and project data. They are plain auto-properties with no database binding and
 * no validation, so unset strings stay null and numbers stay zero.
 */
using System;

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    public class F200
    {
        /// <summary>
        /// These six properties repeat Contract's properties with the same names and types.
        /// </summary>
        public int ID { get; set; }
        public DateTime  SignatureDate { get; set; }
        public decimal DocTotal { get; set; }
        public int Undertaking { get; set; }
        public string  UndertakingBlock { get; set; }
        public string BusinessPartner { get; set; }
        /// <summary>
        /// The Undertaking-prefixed properties mirror the Undertaking adapter's fields, except
        /// County.
        /// </summary>
        public int UndertakingID { get; set; }
        public string UndertakingName { get; set; }
        public int UndertakingTaxCompanyId { get; set; }
        public string UndertakingAddress { get; set; }
        public string UndertakingState { get; set; }
        public string UndertakingZipCode { get; set; }
        public string UndertakingCountry { get; set; }
        public string UndertakingProject { get; set; }
        /// <summary>
        /// The Block-prefixed properties mirror UndertakingBlock's columns, and BlockUndertakingId
        /// carries the type of its Undertaking column.
        /// </summary>
        public string BlockOperationTypeIndicator { get; set; }
        public string BlockOperationTypeIndicatorBuildingsUnitSold { get; set; }
        public int  BlockSearchCriteriaValueReceived { get; set; }
        public string BlockCSTPIS { get; set; }
        public decimal BlockAliquotPIS { get; set; }
        public string BlockCSTCOFINS { get; set; }
        public decimal BlockAliquotCOFINS { get; set; }
        public int BlockUndertakingId { get; set; }

        

        public int BlockId { get; set; }

        /// <summary>
        /// These two mirror UndertakingUnit's Name and Undertaking.
        /// </summary>
        public string UndertakingUnitName { get; set; }
        public int UndertakingUnitUndertakingId { get; set; }

        public string BpCardCode { get; set; }
        public string BpCardName { get; set; }
        public string CountryName { get; set; }
        public string CityCode { get; set; }
        public string CityName { get; set; }
        public string ProjectPrjCode { get; set; }
        public string ProjecPrjName { get; set; }

        public int BlockIndicatorNatureUndertaking { get; set; }

        public string Cnpj { get; set; }
        public string Cpf { get; set; }

    }
}
