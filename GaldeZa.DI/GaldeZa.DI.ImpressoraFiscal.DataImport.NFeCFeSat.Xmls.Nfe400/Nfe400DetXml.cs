/*
 * Wraps one item (det) of a deserialized NFe 4.00 invoice as IXmlDet. Product text fields map one
 * to one, and monetary and quantity fields go through ParseDecimalXml on every read. Nested parts
 * are wrapped on demand in Nfe400DIXml, Nfe400DetImpostoXml, Nfe400DetMed and Nfe400Rastro. All
 * setters are empty, so the wrapper is read-only in practice.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;
using System.Linq;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400DetXml : IXmlDet
    {

        private readonly TNFeInfNFeDet _det;
        
        public Nfe400DetXml(TNFeInfNFeDet det)
        {
            this._det = det;
        }

        public string cProd { get => _det.prod.cProd; set { } }

        public string xProd { get => _det.prod.xProd; set { } }

        public string cEAN { get => _det.prod.cEAN; set { } }

        public string NCM { get => _det.prod.NCM; set { } }

        public decimal vDesc { get => _det.prod.vDesc.ParseDecimalXml(); set { } }

        public decimal vProd { get => _det.prod.vProd.ParseDecimalXml(); set { } }

        public string uCom { get => _det.prod.uCom; set { } }

        public decimal qCom { get => _det.prod.qCom.ParseDecimalXml(); set { } }

        public string uTrib { get => _det.prod.uTrib; set { } }

        public decimal qTrib { get => _det.prod.qTrib.ParseDecimalXml(); set { } }

        public string CFOP { get => _det.prod.CFOP; set { } }

        public decimal vUnCom { get => _det.prod.vUnCom.ParseDecimalXml(); set { } }

        public string xPed { get => _det.prod.xPed; set { } }

        public string infAdProd { get => _det.infAdProd; set { } }

        /// <summary>
        /// DI is implemented explicitly, so it is reachable only through an IXmlDet reference. When
        /// prod.DI is null it returns null, unlike Med and InfRastro, which return empty arrays.
        /// </summary>
        IXmlDI[] IXmlDet.DI
        {
            get => _det.prod.DI?.Select(c => new Nfe400DIXml(c)).ToArray<IXmlDI>();
            set { }
        }

        public IXmlDetImposto Imposto
        {
            get => new Nfe400DetImpostoXml(_det.imposto);
            set { }
        }

        public IXmlDetMed[] Med
        {
            // Keeps only Items whose runtime type is exactly TNFeInfNFeDetProdMed, so other item
            // kinds and any subclasses are dropped. A null Items yields an empty array.
            get => _det.prod.Items?.Where(c => c.GetType() == typeof(TNFeInfNFeDetProdMed)).Select(c => new Nfe400DetMed((TNFeInfNFeDetProdMed)c)).ToArray<IXmlDetMed>() ?? new IXmlDetMed[0];
            set { }
        }

        public IXmlRastro[] InfRastro
        {
            get => _det.prod.rastro?.Select(c => new Nfe400Rastro(c)).ToArray<IXmlRastro>() ?? new IXmlRastro[0];
            set { }
        }

        public decimal vOutro { get => _det.prod.vOutro.ParseDecimalXml(); set { } }

        public decimal vFrete { get => _det.prod.vFrete.ParseDecimalXml(); set { } }

        public decimal vSeg { get => _det.prod.vSeg.ParseDecimalXml(); set { } }

        /// <summary>
        /// Reads indEscala only when indEscalaSpecified is true, because the serializer leaves the
        /// enum at its default when the element is absent. Otherwise it returns an empty string.
        /// </summary>
        public string indEscala { get => _det.prod.indEscalaSpecified ? _det.prod.indEscala.ParseEnumToString() : string.Empty; set { } }

        public string CNPJFab { get => _det.prod.CNPJFab; set { } }

        public string cBenef { get => _det.prod.cBenef; set { } }

        public bool cancelado { get => false; set { } }
    }
}
