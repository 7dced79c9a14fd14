/*
 * Presents one TNFeInfNFeCobrDup entry through IXmlCobranca, reading nDup, dVenc and vDup from
 * that entry and vLiq from a string the caller passes separately at construction.
 */
#region Using
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400CobXml : IXmlCobranca
    {
        #region Constructor

        public Nfe400CobXml(TNFeInfNFeCobrDup dup, string vLiq)
        {
            _dup = dup;
            // vLiq does not come from the entry, so the caller's string is returned unchanged, and
            // every setter here discards assigned values.
            _vLiq = vLiq;
        }

        #endregion

        #region Variables/Properties

        private readonly TNFeInfNFeCobrDup _dup;
        private readonly string _vLiq;

        public string nDup
        {
            get { return _dup.nDup; }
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
            get { return _vLiq; }
            set { }
        }

        #endregion
    }
}
