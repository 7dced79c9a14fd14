/*
 * Wraps a TNFeInfNFeDetProdDIAdi and exposes its nAdicao, nSeqAdic, cFabricante and vDescDI
 * strings through IXmlAdi, reading each value from the wrapped object on every get.
 */
#region Using
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400AdiXml : IXmlAdi
    {
        public Nfe400AdiXml(TNFeInfNFeDetProdDIAdi adi)
        {
            _adi = adi;
        }

        private TNFeInfNFeDetProdDIAdi _adi;

        public string nAdicao
        {
            get { return _adi.nAdicao; }
            // Assigned values are discarded, and with a null adi every getter throws
            // NullReferenceException.
            set { }
        }
        public string nSeqAdic
        {
            get { return _adi.nSeqAdic; }
            set { }
        }
        public string cFabricante
        {
            get { return _adi.cFabricante; }
            set { }
        }
        public string vDescDI
        {
            get { return _adi.vDescDI; }
            set { }
        }
    }
}
