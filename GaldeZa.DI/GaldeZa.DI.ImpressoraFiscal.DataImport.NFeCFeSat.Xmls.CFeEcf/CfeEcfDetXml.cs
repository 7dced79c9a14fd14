/*
 * Presents one item of an ECF coupon XML through the IXmlDet shape shared with the other fiscal
 * document readers. Each getter reads the underlying item on every call, and each setter discards
 * what it is given, so the object is effectively read-only. Fields that the ECF item does not
 * carry return empty strings, zeros or empty arrays.
 */
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Xsd0001;
using GaldeZa.Tipos;


namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf
{
    public class CfeEcfDetXml : IXmlDet
    {
        private readonly CFeECFInfCFeECFDet _det;
        public CfeEcfDetXml(CFeECFInfCFeECFDet det)
        {
            _det = det;
        }

        /// <summary>
        /// Setters like this one accept a value and ignore it.
        /// </summary>
        public string cProd
        {
            get { return _det.Prod.cProd; }
            set { return; }
        }

        public string xProd
        {
            get { return _det.Prod.xProd; }
            set { return; }
        }

        public string cEAN
        {
            get { return _det.Prod.cEAN; }
            set { return; }
        }

        public string NCM
        {
            get { return _det.Prod.NCM; }
            set { return; }
        }

        /// <summary>
        /// The item discount and the apportioned discount are summed, in the same way as the ICMS
        /// base calculation. Example: 5 + 3 gives 8.
        /// </summary>
        public decimal vDesc
        {
            get
            {
                var desc = _det.Prod.vDesc.ParseDecimalXmlPtBr();
                var ratdesc = _det.Prod.vRatDesc.ParseDecimalXmlPtBr();
                return desc + ratdesc;
            }
            set { return; }
        }

        public decimal vProd
        {
            get { return _det.Prod.vProd.ParseDecimalXmlPtBr(); }
            set { return; }
        }

        public string uCom
        {
            get { return _det.Prod.uCom; }
            set { return; }
        }

        public decimal qCom
        {
            get { return _det.Prod.qCom.ParseDecimalXmlPtBr(); }
            set { return; }
        }

        /// <summary>
        /// The taxable unit and quantity are copied from the commercial unit and quantity, as no
        /// separate tax values are read here.
        /// </summary>
        public string uTrib
        {
            get { return _det.Prod.uCom; }
            set { return; }
        }

        public decimal qTrib
        {
            get { return _det.Prod.qCom.ParseDecimalXmlPtBr(); }
            set { return; }
        }

        public string CFOP
        {
            get { return _det.Prod.CFOP; }
            set { return; }
        }

        public decimal vUnCom
        {
            get { return _det.Prod.vUnCom.ParseDecimalXmlPtBr(); }
            set { return; }
        }

        public string xPed
        {
            get
            {
                return string.Empty;
            }
            set { return; }
        }
        public string infAdProd
        {
            get { return _det.infAdProd; }
            set { return; }
        }

        IXmlDI[] IXmlDet.DI
        {
            get
            {
                return new IXmlDI[0];
            }
            set { return; }
        }

        /// <summary>
        /// A new tax object is built on every read, so the tax XML is parsed again each time.
        /// Callers should keep the result instead of reading the property repeatedly.
        /// </summary>
        public IXmlDetImposto Imposto
        {
            get
            {
                return new CfeEcfDetImpostoXml(_det);
            }
            set { return; }
        }

        public IXmlDetMed[] Med
        {
            get
            {
                return new IXmlDetMed[0];
            }
            set { return; }
        }

        public IXmlRastro[] InfRastro
        {
            get
            {
                return new IXmlRastro[0];
            }
            set { return; }
        }

        /// <summary>
        /// The surcharge vAcres is folded into the other-charges value. Example: 2 + 1.50 gives
        /// 3.50.
        /// </summary>
        public decimal vOutro
        {
            get
            {
                var outrod = _det.Prod.vOutro.ParseDecimalXmlPtBr();
                var acresc = _det.Prod.vAcres.ParseDecimalXmlPtBr();
                return outrod + acresc;
            }
            set { return; }
        }

        public decimal vFrete
        {
            get
            {
                return 0.00m;
            }
            set { return; }
        }

        public decimal vSeg
        {
            get
            {
                return 0.00m;
            }
            set { return; }
        }

        public string indEscala
        {
            get
            {
                return string.Empty;
            }
            set { return; }
        }

        public string CNPJFab
        {
            get
            {
                return string.Empty;
            }
            set { return; }
        }
        public string cBenef
        {
            get
            {
                return string.Empty;
            }
            set { return; }
        }
        /// <summary>
        /// The item counts as cancelled as soon as any cancelled quantity is above zero, even when
        /// only part of the quantity was cancelled.
        /// </summary>
        public bool cancelado
        {
            get { return _det.Prod.qCancCom.ParseDecimalXmlPtBr() > 0; }
            set { return; }
        }

      
    }
}
