/*
 * Presents an NF-e 3.10 item as a read-only IXmlDet, covering its product, taxes, import
 * declarations and medicines. Each getter reads or wraps the underlying det object when it is
 * accessed, and every setter discards the value it is given. Collections are rebuilt as new
 * wrapper arrays on each read. Fields with no source in the wrapped object return fixed defaults.
 */
using System.Linq;
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    public class Nfe310DetXml : IXmlDet
    {
        private readonly TNFeInfNFeDet _det;

        public Nfe310DetXml(TNFeInfNFeDet det)
        {
            _det = det;
        }

        public string cProd { get => _det.prod.cProd; set { } }
        public string xProd { get => _det.prod.xProd; set { } }
        public string cEAN { get => _det.prod.cEAN; set { } }
        public string NCM { get => _det.prod.NCM; set { } }
        public decimal vDesc { get => _det.prod.vDesc.ParseDecimalXml(); set { } }
        public decimal vProd { get => _det.prod.vProd.ParseDecimalXml(); set { } }
        public string uCom { get => _det.prod.uCom; set { } }
        public decimal qCom { get => _det.prod.qCom.ParseDecimalXml(); set {} }
        public string uTrib { get => _det.prod.uTrib; set { } }
        public decimal qTrib { get => _det.prod.qTrib.ParseDecimalXml(); set {} }
        /// <summary>
        /// CFOP is an enum in the schema type and is turned into its text form here.
        /// </summary>
        public string CFOP { get => _det.prod.CFOP.ParseEnumToString(); set { } }
        public decimal vUnCom { get => _det.prod.vUnCom.ParseDecimalXml(); set {} }
        public string xPed { get => _det.prod.xPed; set { } }
        public string infAdProd { get => _det.infAdProd; set { } }

        /// <summary>
        /// This is an explicit interface implementation. When the item has no DI elements it
        /// returns null rather than an empty array, unlike Med.
        /// </summary>
        IXmlDI[] IXmlDet.DI { get => _det.prod.DI?.Select(c=> new Nfe310DIXml(c)).ToArray<IXmlDI>(); set {} }

        public IXmlDetImposto Imposto { get => new Nfe310DetImpostoXml(_det.imposto); set { } }
        /// <summary>
        /// Items can hold other kinds of product-specific data. Only elements whose runtime type is
        /// exactly TNFeInfNFeDetProdMed are wrapped, and a missing list gives an empty array.
        /// </summary>
        public IXmlDetMed[] Med { get => _det.prod.Items?.Where(c=> c.GetType() == typeof(TNFeInfNFeDetProdMed)).Select
            (c=> new Nfe310DetMed((TNFeInfNFeDetProdMed)c)).ToArray<IXmlDetMed>() ?? new IXmlDetMed[0]; set { } }
        public IXmlRastro[] InfRastro { get => new IXmlRastro[0]; set { } }
        
        public decimal vOutro { get => _det.prod.vOutro.ParseDecimalXml(); set {} }
        public decimal vFrete { get => _det.prod.vFrete.ParseDecimalXml(); set {} }
        public decimal vSeg { get => _det.prod.vSeg.ParseDecimalXml(); set {} }        
        /// <summary>
        /// These fields have no source in the wrapped item, so they return empty text, and
        /// cancelado is always false.
        /// </summary>
        public string indEscala { get => string.Empty; set { } }
        public string CNPJFab { get => string.Empty; set { } }
        public string cBenef { get => string.Empty; set { } }
        public bool cancelado { get => false; set { } }
    }
}
