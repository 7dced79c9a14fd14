/*
 * Reads a 4.00-layout NF-e or NFC-e, either wrapped in nfeProc with its protocol or as a bare NFe.
 * IsValidXml accepts the text when any infNFe, matched by local name in any namespace, carries the
 * version from Versao. Deserializer then reads the first infNFe and the first infProt into the
 * layout classes. The properties only read those two objects, so Deserializer must run first.
 * Without a protocol, the key comes from infNFe and the status is an empty string.
 */
using System;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    /// <summary>
    /// A NF-e (modelo 55) ou NFC-e (65) do leiaute 4.00, inteira: nfeProc com o protocolo ou só a NFe. A NF-e não
    /// tem equipamento nem desconto no subtotal: o equipamento é a série, e o desconto fica nos itens.
    /// </summary>
    public class Nfe400Xml : XmlDocumento
    {
        /// <summary>
        /// Nfe310Xml overrides this so the same validation accepts only documents whose infNFe has
        /// versao "3.10".
        /// </summary>
        protected virtual string Versao => "4.00";
        protected TNFeInfNFe _infNFe;
        protected TProtNFeInfProt _infProt;

        public override XmlTypeEnum XmlType => XmlTypeEnum.Nfe400;
        public override string RootTag => "nfeProc";

        public override bool IsValidXml() => Elementos(Carregar(), "infNFe").Any(e => e.GetAttribute("versao") == Versao);

        public override void Deserializer()
        {
            var documento = Carregar();
            _infNFe = Ler<TNFeInfNFe>(Elementos(documento, "infNFe").FirstOrDefault());
            _infProt = Ler<TProtNFeInfProt>(Elementos(documento, "infProt").FirstOrDefault());
        }

        /// <summary>
        /// The protocol's key wins; otherwise the Id attribute with every "NFe" removed is used.
        /// </summary>
        public override string ChNFe => _infProt?.chNFe ?? _infNFe.Id?.Replace("NFe", string.Empty);
        public override string Nf => _infNFe.ide?.nNF;
        public override DateTime DhEmi => Data(_infNFe.ide?.dhEmi);
        public override string TpAmb => _infNFe.ide?.tpAmb;
        public override string Stat => _infProt?.cStat ?? string.Empty;
        public override string DestCnpj => _infNFe.dest?.CNPJ ?? string.Empty;
        public override string DestCpf => _infNFe.dest?.CPF ?? string.Empty;
        public override string DestName => _infNFe.dest?.xNome ?? string.Empty;
        public override string InfCpl => _infNFe.infAdic?.infCpl ?? string.Empty;
        /// <summary>
        /// There is no equipment number here, so the series stands in for it.
        /// </summary>
        public override string NSerieEquipamento => SeriesStr;
        public override string SeriesStr => _infNFe.ide?.serie;
        public override int Model => Inteiro(_infNFe.ide?.mod);
        public override int ModFrete => Inteiro(_infNFe.transp?.modFrete);
        public override string EmitterCnpj => _infNFe.emit?.CNPJ ?? _infNFe.emit?.CPF;
        public override IXmlDet[] Det => _infNFe.det?.Select(d => new Nfe400DetXml(d)).ToArray<IXmlDet>() ?? new IXmlDet[0];
        public override IXmlPag[] Pag => _infNFe.pag?.detPag?.Select(p => new Nfe400PagXml(p)).ToArray<IXmlPag>() ?? new IXmlPag[0];
    }
}
