/*
 * Adapts a medicine entry of an NF-e 3.10 item to IXmlDetMed, reading each value from the wrapped
 * object on every access: it parses quantity and price as XML decimals and converts the dates to
 * DateTime.
 */
using System;
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    public class Nfe310DetMed : IXmlDetMed
    {
        private readonly TNFeInfNFeDetProdMed _prodMed;
        public Nfe310DetMed(TNFeInfNFeDetProdMed prodMed)
        {
            _prodMed = prodMed;
        }
        #region IXmlDetMed

        /// <summary>
        /// This value is not read from the wrapped object and is always empty.
        /// </summary>
        public string cProdANVISA => string.Empty;

        public string nLote => _prodMed.nLote;

        public decimal qLote => _prodMed.qLote.ParseDecimalXml();

        public DateTime dFab => _prodMed.dFab.To<DateTime>();

        public DateTime dVal => _prodMed.dVal.To<DateTime>();

        public decimal vPMC => _prodMed.vPMC.ParseDecimalXml();

        #endregion
    }
}
