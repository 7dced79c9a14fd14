/*
 * Plain settable pair of strings, xNome and vComp, with no behaviour of its own.
 */
#region Using
using System.Xml.Serialization;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    public class InfCteVPrestComp
    {
        public string xNome { get; set; }
        public string vComp { get; set; }
    }
}
