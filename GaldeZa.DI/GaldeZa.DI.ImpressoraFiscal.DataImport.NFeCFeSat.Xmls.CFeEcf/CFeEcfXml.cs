/*
 * Wraps one CF-e-ECF XML document so that it can be read through the IXml interface. The caller
 * sets XmlString, can check it with IsValidXml, and then calls Deserializer, which parses the text
 * into _cfeEcf using a shared serializer. The property getters then read fields from _cfeEcf or
 * return fixed values such as empty strings, zero or empty arrays. Most setters throw away the
 * value they are given. Getters that read _cfeEcf without null-conditional operators throw a
 * NullReferenceException if Deserializer has not run first.
 */
using System;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Xsd0001;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using System.Xml;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf
{
    public class CFeEcfXml : IXml
    {
        #region Variables

        public static readonly ILog Log = LogFactory.GetLog<CFeEcfXml>();

        /// <summary>
        /// Stays null until Deserializer runs, and every data-backed getter reads from it.
        /// </summary>
        private CFeECF _cfeEcf;

        #endregion

        #region Properties

        public XmlTypeEnum XmlType => XmlTypeEnum.CFeEcf;

        public string XmlString { get; set; }

        public string RootTag => "CFeECF";

        public string ChNFe
        {
            // Removes every occurrence of the literal "CF-e-ECF" from the Id, so an Id of
            // "CF-e-ECF" followed by digits yields only the digits.
            get => _cfeEcf.infCFeECF.Id.Replace("CF-e-ECF", string.Empty);
            set { }
        }

        public string ChCanc
        {
            // Returns the same value as ChNFe.
            get => _cfeEcf.infCFeECF.Id.Replace("CF-e-ECF", string.Empty);
            set { }
        }

        public string Nf
        {
            get => _cfeEcf.infCFeECF.Ide.nCFeECF;
            set { }
        }

        public DateTime DhRecbto
        {
            // default(DateTime) is DateTime.MinValue, so callers get 01/01/0001 00:00:00 rather
            // than a receipt time.
            get => default(DateTime);
            set { }
        }

        public DateTime DhEmi
        {
            get => _cfeEcf.infCFeECF.Ide.dEmi;
            set { }
        }

        public string TpAmb
        {
            // Returns the constant "1" whatever the document contains.
            get => "1";
            set { }
        }

        public string Stat
        {
            get => string.Empty;
            set { }
        }

        public string Cfop
        {
            get
            {
                // Returns an empty string if any link from _cfeEcf down to Det is null; otherwise
                // it uses the CFOP of the first item only.
                if (_cfeEcf?.infCFeECF?.Det == null)
                    return string.Empty;

                return _cfeEcf.infCFeECF.Det[0].Prod.CFOP;
            }
            set { }
        }

        public string Prot
        {
            get => string.Empty;
            set { }
        }

        public string DestCnpj
        {
            get
            {
                // Dest holds a schema choice: ItemElementName says whether Item carries a CNPJ or
                // a CPF. For any one document, at most one of DestCnpj and DestCpf is non-empty.
                if (_cfeEcf.infCFeECF.Dest.ItemElementName != ItemChoiceType.CNPJ)
                    return string.Empty;

                return _cfeEcf.infCFeECF.Dest.Item;
            }
            set { }
        }

        public string DestCpf
        {
            get
            {
                if (_cfeEcf.infCFeECF.Dest.ItemElementName != ItemChoiceType.CPF)
                    return string.Empty;

                return _cfeEcf.infCFeECF.Dest.Item;
            }
            set { }
        }

        public string DestIe
        {
            get => string.Empty;
            set { }
        }

        public string DestName
        {
            get => _cfeEcf.infCFeECF.Dest.xNome;
            set { }
        }

        public string DestFone
        {
            get => string.Empty;
            set { }
        }

        public string DestLgr
        {
            get => string.Empty;
            set { }
        }

        public string DestCpl
        {
            // Unlike most of its neighbours, this is an auto-property: it keeps whatever is
            // assigned and is null until set.
            get;
            set;
        }

        /// <summary>
        /// Also an auto-property, so it is null until a caller assigns a value.
        /// </summary>
        public string DestBairro { get;set; }

        public string DestcMun
        {
            get => string.Empty;
            set { }
        }

        public string DestxMun
        {
            get => string.Empty;
            set { }
        }

        public string DestNro
        {
            get => string.Empty;
            set { }
        }

        public string DestCep
        {
            get => string.Empty;
            set { }
        }

        public string DestUf
        {
            get => string.Empty;
            set { }
        }

        public bool DestPaisSpecified
        {
            get => false;
            set { }
        }

        public string DestcPais
        {
            get => string.Empty;
            set { }
        }

        public string DestxPais
        {
            get => string.Empty;
            set { }
        }

        public string DestEmail
        {
            get => string.Empty;
            set { }
        }

        public string InfCpl
        {
            get {
                // Returns an empty string when the chain is null at any level or infCpl is empty.
                if (!string.IsNullOrEmpty(_cfeEcf?.infCFeECF?.infAdic?.infCpl))
                    return _cfeEcf.infCFeECF.infAdic.infCpl;
                return string.Empty;
            }
            set { }
        }

        public decimal TotalNf
        {
            // Converts the total's text with ParseDecimalXmlPtBr on every read; the value is not
            // cached.
            get => _cfeEcf.infCFeECF.Total.vCFeECF.ParseDecimalXmlPtBr();
            set { }
        }

        public decimal vDescSubtot
        {
            get {
                // Returns zero when the discount/surcharge group is absent, so documents without
                // it report no subtotal discount.
                if (_cfeEcf?.infCFeECF?.Total?.DescAcrEntr == null)
                    return decimal.Zero;

                return _cfeEcf.infCFeECF.Total.DescAcrEntr.vDescSubtot.ParseDecimalXmlPtBr();
            }
            set { }
        }

        public decimal vAcresSubtot
        {
            get {
                // Uses the same absent-group rule as vDescSubtot, here returning zero surcharge.
                if (_cfeEcf?.infCFeECF?.Total?.DescAcrEntr == null)
                    return decimal.Zero;

                return _cfeEcf.infCFeECF.Total.DescAcrEntr.vAcresSubtot.ParseDecimalXmlPtBr();
            }
            set { }
        }

        public string InfAdFisco {
            get {
                // Reads the same infCpl field as InfCpl, so both properties return identical text.
                if (!string.IsNullOrEmpty(_cfeEcf?.infCFeECF?.infAdic?.infCpl))
                    return _cfeEcf.infCFeECF.infAdic.infCpl;
                return string.Empty;
            }
            set { } }

        public int Serial
        {
            // cNF is converted to int with To<int> on each read.
            get => _cfeEcf.infCFeECF.Ide.cNF.To<int>();
            set { }
        }

        public string NSerieEquipamento
        {
            get => _cfeEcf.infCFeECF.Ide.Nserie;
            set { }
        }

        public string SeriesStr
        {
            // Returns the constant "0".
            get => "0";
            set { }
        }

        public int ContadorReducaoZ
        {
            get => _cfeEcf.infCFeECF.Ide.nCRZ.To<int>();
            set { }
        }

        public int Model
        {
            get => _cfeEcf.infCFeECF.Ide.Mod.To<int>();
            set { }
        }

        public int ModFrete
        {
            get => 0;
            set { }
        }

        public object[] Items
        {
            // Allocates a new empty array on each read.
            get => new object[0];
            set { }
        }

        public IXmlDet[] Det
        {
            get
            {
                // Builds a new CfeEcfDetXml wrapper for each Det element on every read, so changes
                // made to a returned array are not kept. A null chain yields an empty array.
                if (_cfeEcf?.infCFeECF?.Det == null)
                    return new IXmlDet[0];

                return _cfeEcf.infCFeECF.Det.Select(c => new CfeEcfDetXml(c)).ToArray<IXmlDet>();
            }
            set { }
        }

        public IXmlVol[] Vol
        {
            get => new IXmlVol[0];
            set { }
        }

        public IXmlCobranca[] Cob
        {
            get => new IXmlCobranca[0];
            set { }
        }

        public IXmlInfDoc[] InfDocRef
        {
            get => new IXmlInfDoc[0];
            set { }
        }

        public IXmlVPrest VPrest
        {
            // Returns null, not an empty object, so callers must check before using it.
            get => null;
            set { }
        }

        public string EmitterCnpj {
            get {
                // Turns a null CNPJ into an empty string; a non-empty value is returned as is.
                if (string.IsNullOrEmpty(_cfeEcf.infCFeECF.Emit.CNPJ))
                    return string.Empty;
                return _cfeEcf.infCFeECF.Emit.CNPJ;
            }
            set {
                
            }
        }

        public string EmitterName
        {
            get => _cfeEcf.infCFeECF.Emit.xNome;
            set
            {
                
            }
        }

        public string EmitterFant
        {
            get => _cfeEcf.infCFeECF.Emit.xFant;
            set
            {
                
            }
        }

        public string EmitterFone
        {
            get => string.Empty;
            set { }
        }

        public string EmitterLgr
        {
            get => string.Empty;
            set { }
        }

        public string EmitterCpl
        {
            get => string.Empty;
            set { }
        }

        public string EmitterBairro
        {
            get => string.Empty;
            set { }
        }

        public string EmittercMun
        {
            get => string.Empty;
            set { }
        }

        public string EmitterxMun
        {
            get => string.Empty;
            set { }
        }

        public string EmitterNro
        {
            get => string.Empty;
            set { }
        }

        public string EmitterCep
        {
            get => string.Empty;
            set { }
        }

        public string EmitterUf
        {
            get => string.Empty;
            set { }
        }

        public string EmittercPais
        {
            get => string.Empty;
            set { }
        }

        public string EmitterxPais
        {
            get => string.Empty;
            set { }
        }

        public string EmitterCnae
        {
            get => string.Empty;
            set { }
        }

        public string EmitterIe
        {
            get => _cfeEcf.infCFeECF.Emit.IE;
            set
            {
                
            }
        }

        public string EmitterIm
        {
            get => _cfeEcf.infCFeECF.Emit.IM;
            set
            {
                
            }
        }

        public string EmitterIest
        {
            get => string.Empty;
            set { }
        }

        public string EmitterCpf
        {
            get => string.Empty;
            set { }
        }

        public string RemCnpj {get;set;}

        public IXmlPag[] Pag
        {
            // Wraps each MP element in CFeEcfMPgXml. A null infCFeECF or MP yields an empty array,
            // but _cfeEcf itself must already be set.
            get => _cfeEcf.infCFeECF?.MP?.Select(c => new CFeEcfMPgXml(c)).ToArray<IXmlPag>() ?? new IXmlPag[0];
            set { }
        }

        /// <summary>
        /// Checks that the text parses, contains a CFeECF element and exactly one infCFeECF
        /// element, and that the version attribute equals "1.00". Parse and lookup failures are
        /// logged and reported as false.
        /// </summary>
        public bool IsValidXml()
        {
            try
            {
                var xmlDoc = new XmlDocument();
                // Uses the same normalization as Deserializer. Removing namespaces lets tag lookup
                // by plain name match, and rewriting both spellings of the version attribute to
                // "Versao" lets the attribute lookup find it.
                var str = XmlString.RemoverNameSpaces();
                str = str.Replace("Versão", "Versao");
                str = str.Replace("Vers„o", "Versao");
                xmlDoc.LoadXml(str);

                // GetElementsByTagName searches the whole document, so CFeECF does not have to be
                // the root element.
                var elements = xmlDoc.GetElementsByTagName("CFeECF");
                if (elements.Count <= 0)
                {
                    return false;
                }

                var infCFeECFElements = xmlDoc.GetElementsByTagName("infCFeECF");
                if (infCFeECFElements.Count <= 0)
                {
                    return false;
                }
                    

                // This exception is thrown inside the try block, so the catch below logs it and
                // the method returns false instead of propagating it.
                if (infCFeECFElements.Count > 1)
                {
                    throw new InvalidOperationException("A tag infCFeECF está duplicada no xml");
                }
                    
                // Returns from the first infCFeECF element. If the Versao attribute is missing,
                // the indexer returns null, reading .Value throws, and the catch returns false.
                foreach (XmlNode element in infCFeECFElements)
                {
                    if (element.Attributes != null)
                    {
                        return element.Attributes["Versao"].Value == "1.00";
                    }
                }

                if (xmlDoc.DocumentElement == null) return false;
                
                return xmlDoc.DocumentElement.Attributes["Versao"].Value == "1.00";

            }
            catch (Exception e)
            {
                // Logs the full input text at debug level and the error at fatal level, then
                // reports invalid rather than rethrowing.
                Log.DebugFormat("{0} não é um arquivo Xml", XmlString);
                Log.Fatal($"Erro: {e.Message}", e);
                return false;
            }
        }

        /// <summary>
        /// A single static instance is shared by all CFeEcfXml objects.
        /// </summary>
        private static readonly XmlSerializer<CFeECF> _xmlSerializer = new XmlSerializer<CFeECF>();

        /// <summary>
        /// Must run after XmlString is set and before any data-backed property is read. Exceptions
        /// from the normalization or deserialization calls are not caught here.
        /// </summary>
        public void Deserializer()
        {
            var str = XmlString.RemoverNameSpaces();
            str = str.Replace("Versão", "Versao");
            str = str.Replace("Vers„o", "Versao");

            _cfeEcf = _xmlSerializer.Deserialize(str);
        }

        #endregion
    }
}
