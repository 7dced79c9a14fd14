using System;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat
{
    /// <summary>
    /// O CF-e SAT (modelo 59) inteiro, como o SAT o devolve (CFe/infCFe). O equipamento é o número de série do
    /// SAT; o CF-e não tem série (vale 0, como no CF-e ECF) nem transporte.
    /// </summary>
    public class CFeSatXml : XmlDocumento
    {
        protected envCFeCFeInfCFe _infCFe;

        public override XmlTypeEnum XmlType => XmlTypeEnum.CFeSat;
        public override string RootTag => "CFe";

        public override bool IsValidXml() => Elementos(Carregar(), RootTag).Any(e => e.ChildNodes.OfType<System.Xml.XmlElement>().Any(f => f.LocalName == "infCFe"));

        public override void Deserializer() => _infCFe = Ler<envCFeCFeInfCFe>(Elementos(Carregar(), "infCFe").First());

        public override string ChNFe => _infCFe.Id?.Replace("CFe", string.Empty);
        public override string Nf => _infCFe.ide?.nCFe;
        public override DateTime DhEmi => Data(_infCFe.ide?.dEmi, _infCFe.ide?.hEmi);
        public override string TpAmb => _infCFe.ide?.tpAmb;
        public override string Stat => string.Empty;
        public override string DestCnpj => _infCFe.dest?.CNPJ ?? string.Empty;
        public override string DestCpf => _infCFe.dest?.CPF ?? string.Empty;
        public override string DestName => _infCFe.dest?.xNome ?? string.Empty;
        public override string InfCpl => _infCFe.infAdic?.infCpl ?? string.Empty;
        public override decimal vDescSubtot => _infCFe.total?.DescAcrEntr?.vDescSubtot.ParseDecimalXml() ?? 0M;
        public override decimal vAcresSubtot => _infCFe.total?.DescAcrEntr?.vAcresSubtot.ParseDecimalXml() ?? 0M;
        public override string NSerieEquipamento => _infCFe.ide?.nserieSAT;
        public override string SeriesStr => "0";
        public override int Model => Inteiro(_infCFe.ide?.mod);
        public override string EmitterCnpj => _infCFe.emit?.CNPJ;
        public override IXmlDet[] Det => _infCFe.det?.Select(d => new CfeSatDetXml(d)).ToArray<IXmlDet>() ?? new IXmlDet[0];
        public override IXmlPag[] Pag => _infCFe.pgto?.MP?.Select(p => new CFeSatMPXml(p)).ToArray<IXmlPag>() ?? new IXmlPag[0];
    }

    /// <summary>
    /// O cancelamento do CF-e SAT (CFeCanc): a chave cancelada vem em chCanc. O SAT só devolve o cancelamento
    /// aceito, e a situação é a do cancelamento homologado (101).
    /// </summary>
    public class CFeSatCancel : CFeSatXml
    {
        public override XmlTypeEnum XmlType => XmlTypeEnum.CFeSatCancel;
        public override string RootTag => "CFeCanc";
        public override string ChCanc => _infCFe.chCanc?.Replace("CFe", string.Empty);
        public override string Stat => "101";
        public override IXmlDet[] Det => new IXmlDet[0];
        public override IXmlPag[] Pag => new IXmlPag[0];
    }

    /// <summary>Meio de pagamento do CF-e SAT; o SAT não informa a bandeira do cartão.</summary>
    public class CFeSatMPXml : IXmlPag
    {
        private readonly envCFeCFeInfCFePgtoMP _mp;

        public CFeSatMPXml(envCFeCFeInfCFePgtoMP mp)
        {
            _mp = mp;
        }

        public int TipoPag => _mp.cMP.To<int>();
        public decimal ValorPag => _mp.vMP.ParseDecimalXml();
        public int BandCartao => 0;
    }
}
