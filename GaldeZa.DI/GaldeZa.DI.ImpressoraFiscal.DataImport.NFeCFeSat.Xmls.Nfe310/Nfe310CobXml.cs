/*
 * Adapts a TNFeInfNFeCobrDup and a separately passed vLiq string to IXmlCobranca, with each getter
 * reading straight from them.
 */
namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    public class Nfe310CobXml : IXmlCobranca
    {
        private readonly Xsd310.TNFeInfNFeCobrDup _dup;
        private readonly string _vLiq;

        public Nfe310CobXml(Xsd310.TNFeInfNFeCobrDup dup, string vLiq)
        {
            _dup = dup;
            _vLiq = vLiq;
        }

        public string nDup
        {
            get { return _dup.nDup; }
            // The setter is empty, so assignments are silently dropped and reads always return the
            // wrapped duplicate's value.
            set { }
        }

        public string dVenc
        {
            get { return _dup.dVenc; }
            set { }
        }

        public string vDup
        {
            get { return _dup.vDup; }
            set { }
        }

        public string vLiq
        {
            // Unlike the other properties, this comes from the constructor argument rather than
            // the duplicate.
            get => _vLiq;
            set { }
        }
    }
}
