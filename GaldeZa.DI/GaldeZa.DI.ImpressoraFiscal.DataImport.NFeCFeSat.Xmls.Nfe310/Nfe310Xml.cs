using System.Linq;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using Xsd310 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    /// <summary>A NF-e do leiaute 3.10, inteira: identificação, emitente e destinatário como no 4.00; itens e pagamentos do 3.10.</summary>
    public class Nfe310Xml : Nfe400Xml
    {
        private Xsd310.TNFeInfNFe _infNFe310;

        protected override string Versao => "3.10";
        public override XmlTypeEnum XmlType => XmlTypeEnum.Nfe310;

        public override void Deserializer()
        {
            base.Deserializer();
            _infNFe310 = Ler<Xsd310.TNFeInfNFe>(Elementos(Carregar(), "infNFe").FirstOrDefault());
        }

        public override IXmlDet[] Det => _infNFe310.det?.Select(d => new Nfe310DetXml(d)).ToArray<IXmlDet>() ?? new IXmlDet[0];
        public override IXmlPag[] Pag => _infNFe310.pag?.Select(p => new Nfe310PagXml(p)).ToArray<IXmlPag>() ?? new IXmlPag[0];
    }

    /// <summary>Adição da DI na NF-e 3.10, que a escreve como o 4.00.</summary>
    public class Nfe310AdiXml : Nfe400AdiXml
    {
        public Nfe310AdiXml(TNFeInfNFeDetProdDIAdi adi) : base(adi)
        {
        }
    }
}
