/*
 * Exposes one transport volume of an NFe 4.00 invoice through IXmlVol. Counts and labels are read
 * as text and weights through ParseDecimalXml, and all assignments are ignored.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;
using System.Linq;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400VolXml : IXmlVol
    {
        private TNFeInfNFeTranspVol _vol;

        public Nfe400VolXml(TNFeInfNFeTranspVol vol)
        {
            _vol = vol;
        }

        public string qVol { get => _vol.qVol; set { } }

        public string esp { get => _vol.esp; set { } }

        public string marca { get => _vol.marca; set { } }

        public string nVol { get => _vol.nVol; set { } }

        public decimal PesoL { get => _vol.pesoL.ParseDecimalXml(); set { } }

        public decimal PesoB { get => _vol.pesoB.ParseDecimalXml(); set { } }

        /// <summary>
        /// Flattens the seal elements to their nLacre strings. A missing seal list gives an empty
        /// array, never null.
        /// </summary>
        public string[] lacres { get => _vol.lacres?.Select(c => c.nLacre).ToArray() ?? new string[0]; set { } }
    }
}
