/*
 * Adapts one traceability (rastro) lot of an NFe 4.00 product to IXmlRastro. Text passes through
 * unchanged, quantity goes through ParseDecimalXml, and the fabrication and expiry dates go
 * through To<DateTime>. Setters discard their values.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400Rastro : IXmlRastro
    {
        private readonly TNFeInfNFeDetProdRastro _rastro;

        public Nfe400Rastro(TNFeInfNFeDetProdRastro rastro)
        {
            _rastro = rastro;
        }

        public string nLote { get => _rastro.nLote; set { } }

        public decimal qLote { get => _rastro.qLote.ParseDecimalXml(); set { } }

        public System.DateTime dFab { get => _rastro.dFab.To<System.DateTime>(); set { } }

        public System.DateTime dVal { get => _rastro.dVal.To<System.DateTime>(); set { } }

        public string cAgreg { get => _rastro.cAgreg; set { } }      
    }
}
