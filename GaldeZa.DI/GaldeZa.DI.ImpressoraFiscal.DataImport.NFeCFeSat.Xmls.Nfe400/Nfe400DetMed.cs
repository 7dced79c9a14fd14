/*
 * Adapts the medicine entry of an NFe 4.00 product to IXmlDetMed. Only cProdANVISA and vPMC come
 * from the XML, and vPMC is parsed with ParseDecimalXml. The lot, quantity and date members return
 * fixed values.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400DetMed : IXmlDetMed
    {
        private readonly TNFeInfNFeDetProdMed _prodMed;
        
        public Nfe400DetMed(TNFeInfNFeDetProdMed prodMed)
        {
            this._prodMed = prodMed;
        }

        public string cProdANVISA
        {
            get => _prodMed.cProdANVISA;
        }

        public decimal vPMC
        {
            get => _prodMed.vPMC.ParseDecimalXml();
        }

        public string nLote
        {
            get => string.Empty;
        }

        public decimal qLote
        {
            get => decimal.Zero;
        }

        /// <summary>
        /// DateTime.MaxValue sorts after every real date, so range checks on dFab or dVal treat
        /// this entry as never reached.
        /// </summary>
        public System.DateTime dFab
        {
            get => System.DateTime.MaxValue;
        }

        public System.DateTime dVal
        {
            get => System.DateTime.MaxValue;
        }

    }
}
