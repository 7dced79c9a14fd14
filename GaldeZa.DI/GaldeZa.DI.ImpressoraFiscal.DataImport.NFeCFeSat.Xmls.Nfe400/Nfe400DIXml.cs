/*
 * Exposes one import declaration (DI) of a deserialized NFe 4.00 product through IXmlDI. Each
 * getter reads straight from the wrapped element every time, and every setter discards its value.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;
using System.Linq;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400DIXml : IXmlDI
    {

        private TNFeInfNFeDetProdDI _di;

        public Nfe400DIXml(TNFeInfNFeDetProdDI di)
        {
            _di = di;
        }

        public string nDI { get => _di.nDI; set { } }

        public string dDI { get => _di.dDI; set { } }

        public string xLocDesemb { get => _di.xLocDesemb; set { } }

        public string UFDesemb { get => _di.UFDesemb.ParseEnumToString(); set { } }

        public string dDesemb { get => _di.dDesemb; set { } }

        public string cExportador { get => _di.cExportador; set { } }

        /// <summary>
        /// Each read builds a new array of Nfe400AdiXml wrappers, so two reads never return the
        /// same array instance.
        /// </summary>
        public IXmlAdi[] adi { get => _di.adi.Select(c => new Nfe400AdiXml(c)).ToArray<IXmlAdi>(); set { } }
    }
}
