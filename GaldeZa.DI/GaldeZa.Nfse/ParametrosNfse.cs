/*
 * Carries filter and option values as plain properties: company, partner, date and serial ranges,
 * batch, status and document identifiers. The minimum and maximum totals arrive as strings and are
 * read back as decimals through ParseDecimalXml, with null or empty strings giving zero.
 */
using System;
using TaxOne.Tipos;

namespace GaldeZa.Nfse
{
    public class ParametrosNfse
    {
        public int CompanyId { get; set; }
        public string CardCode { get; set; }
        /// <summary>
        /// Nullable, so either end of the date range may be left unset.
        /// </summary>
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
        public long DocSerial { get; set; }
        public long DocSerialFinal { get; set; }
        public long BatchId { get; set; }
        public DI.Nfse.DocStatusEnum Status { get; set; }
        public string CompanyDb { get; set; }
        public string UserName { get; set; }
        public string Uf { get; set; }
        public bool ExigeNfseImpressa { get; set; }
        public bool pIsText { get; set; }
        public long NumRps { get; set; }
        public int CodigoTitular { get; set; }
        public string ValorMinimo { get; set; }
        public decimal ValorTotalMin
        {
            get
            {
                // Only a null or empty string yields zero; whitespace or any other text goes to
                // ParseDecimalXml.
                if (string.IsNullOrEmpty(this.ValorMinimo))
                {
                    return decimal.Zero;
                }

                return this.ValorMinimo.ParseDecimalXml();
            }
            // Assigning to ValorTotalMin has no effect; set ValorMinimo to change it.
            set { }

        }
        public string ValorMaximo { get; set; }
        public decimal ValorTotalMax
        {
            get
            {
                if (string.IsNullOrEmpty(this.ValorMaximo))
                {
                    return decimal.Zero;
                }
                return this.ValorMaximo.ParseDecimalXml();
            }
            // Same rule as ValorTotalMin: ValorMaximo is the only source of this value.
            set { }

        }

        public string ChaveNfse { get; set; }

        public int DocEntry { get; set; }

        public int TipoDocumento { get; set; }

        public string CardName { get; set; }

        public string CpfCnpj { get; set; }
    }
}
