/*
 * Wraps an NF-e 3.10 import declaration as IXmlDI, reading its fields on each access and ignoring
 * writes. The UFDesemb enum is converted to text, and each addition is wrapped in Nfe310AdiXml.
 */
using System.Linq;
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    class Nfe310DIXml : IXmlDI
    {
        private TNFeInfNFeDetProdDI _di;

        public Nfe310DIXml(TNFeInfNFeDetProdDI di)
        {
            _di = di;
        }
        #region IXmlDI

        public string nDI { get => _di.nDI; set { } }
        public string dDI  { get => _di.dDI; set { } }
        public string xLocDesemb { get => _di.xLocDesemb; set { } }
        public string UFDesemb { get => _di.UFDesemb.ParseEnumToString(); set { } }
        public string dDesemb  { get => _di.dDesemb; set { } }
        public string cExportador  { get => _di.cExportador; set { } }
        /// <summary>
        /// A new wrapper array is built on every read, so changes made to a returned array are not
        /// kept.
        /// </summary>
        public IXmlAdi[] adi { get => _di.adi.Select(c => new Nfe310AdiXml(c)).ToArray<IXmlAdi>(); set { } }

        #endregion
    }
}
