/*
 * Maps an XmlTypeEnum value to a new IXml implementation, with one case for each type from Nfe310
 * to CFeEcfCancel. XmlProcService walks the enum and asks for one instance per value. Each matched
 * call builds a fresh object, so an XmlString set on one instance is not seen by the next.
 */
#region Using
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Eventos;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Eventos.Inutilizacao;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    public class XmlFactory
    {
        /// <summary>
        /// Holds the last created instance across calls, so a value with no case, None included,
        /// returns that earlier instance, or null if nothing was created yet.
        /// </summary>
        private static IXml ixml;
        public static IXml CreateBy(XmlTypeEnum xmlType)
        {
            switch (xmlType)
            {
                case XmlTypeEnum.Nfe310:
                    ixml = new Nfe310Xml();
                    break;

                case XmlTypeEnum.Nfe400:
                    ixml = new Nfe400Xml();
                    break;

                case XmlTypeEnum.EventCancel:
                    ixml = new RetEventCancNFe();
                    break;
                case XmlTypeEnum.EventCancelInut:
                    ixml = new RetEventCancInutNFe();
                    break;
                case XmlTypeEnum.CFeSat:
                    ixml = new CFeSatXml();
                    break;
                case XmlTypeEnum.CFeSatCancel:
                    ixml = new CFeSatCancel();
                    break;
                case XmlTypeEnum.CFeEcf:
                    ixml = new CFeEcfXml();
                    break;
                case XmlTypeEnum.CFeEcfCancel:
                    ixml = new CfeEcfCancel();
                    break;
            }

            return ixml;
        }
    }
}
