/*
 * Wraps one CF-e SAT item as a read-only IXmlDet. Each getter reads the item's product fields on
 * demand. Every setter discards its value. Fields that CF-e SAT items do not carry return an empty
 * string, zero, false or an empty array.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat
{
    public class CfeSatDetXml : IXmlDet
    {
        private readonly envCFeCFeInfCFeDet _det;

        public CfeSatDetXml(envCFeCFeInfCFeDet det)
        {
            _det = det;
        }

        public string cProd { get => this._det.prod.cProd; set { } }

        public string xProd { get => this._det.prod.xProd; set { } }

        public string cEAN { get => this._det.prod.cEAN; set { } }

        public string NCM { get => this._det.prod.NCM; set { } }

        /// <summary>
        /// Item discount plus apportioned discount. CfeSatDetImpostoXml subtracts the same sum from
        /// vProd to form the ICMS base.
        /// </summary>
        public decimal vDesc
        {
            get
            {
                var vDescItem = this._det.prod.vDesc.ParseDecimalXml();
                var vDescRateado = this._det.prod.vRatDesc.ParseDecimalXml();
                return vDescItem + vDescRateado;
            }
            set { }
        }

        public decimal vProd { get => this._det.prod.vProd.ParseDecimalXml(); set { } }

        public string uCom { get => this._det.prod.uCom; set { } }

        public decimal qCom { get => this._det.prod.qCom.ParseDecimalXml(); set { } }

        /// <summary>
        /// The taxable unit and quantity mirror the commercial unit and quantity.
        /// </summary>
        public string uTrib { get => this._det.prod.uCom; set { } }

        public decimal qTrib { get => this._det.prod.qCom.ParseDecimalXml(); set { } }

        public string CFOP { get => this._det.prod.CFOP; set { } }

        public decimal vUnCom { get => this._det.prod.vUnCom.ParseDecimalXml(); set { } }

        public string xPed { get => string.Empty; set { } }

        public string infAdProd { get => this._det.infAdProd; set { } }

        IXmlDI[] IXmlDet.DI { get => new IXmlDI[0]; set { } }

        /// <summary>
        /// A new CfeSatDetImpostoXml is built on every read, so the taxes are re-parsed each time
        /// this property is accessed.
        /// </summary>
        public IXmlDetImposto Imposto { get => new CfeSatDetImpostoXml(_det); set { } }

        public IXmlDetMed[] Med { get => new IXmlDetMed[0]; set { } }

        public IXmlRastro[] InfRastro { get => new IXmlRastro[0]; set { } }
        public decimal vOutro
        {
            // Other charges include the apportioned surcharge, vRatAcr, added to the item's own
            // vOutro.
            get => this._det.prod.vOutro.ParseDecimalXml() + this._det.prod.vRatAcr.ParseDecimalXml();
            set
            {

            }
        }
        public decimal vFrete { get => decimal.Zero; set { } }
        public decimal vSeg { get => decimal.Zero; set { } }
        public string indEscala
        {
            get => string.Empty;
            set
            {

            }
        }
        public string CNPJFab { get => string.Empty; set { } }

        public string cBenef { get => string.Empty; set { } }
        public bool cancelado { get => false; set { } }
    }
}
