/*
 * Presents an NF-e 3.10 transport volume as IXmlVol. Quantity, species, marks and numbers are read
 * as text and weights as XML decimals on each access; writes are ignored.
 */
using System.Linq;
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    public class Nfe310VolXml : IXmlVol
    {
        private TNFeInfNFeTranspVol _vol;
        public Nfe310VolXml(TNFeInfNFeTranspVol vol)
        {
            this._vol = vol;
        }
        #region IXmlVol

        public string qVol { get => _vol.qVol; set { } }
        public string esp { get => _vol.esp; set { } }
        public string marca { get => _vol.marca; set { } }
        public string nVol { get => _vol.nVol; set { } }
        public decimal PesoL { get => _vol.pesoL.ParseDecimalXml(); set { } }
        public decimal PesoB { get => _vol.pesoB.ParseDecimalXml(); set { } }
        /// <summary>
        /// Each seal is reduced to its nLacre number. With no seals, an empty array is returned
        /// instead of null.
        /// </summary>
        public string[] lacres { get => _vol.lacres?.Select(c => c.nLacre).ToArray() ?? new string[0]; set { } }

        #endregion

    }
}
