using System;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Xsd0001;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf
{
    /// <summary>
    /// O cancelamento do CF-e ECF (CF-e-ECFCanc), lido sem namespaces como o CFeEcfXml lê o cupom. Só o
    /// cancelamento aceito é emitido: a situação é a do cancelamento homologado (101).
    /// </summary>
    public class CfeEcfCancel : XmlDocumento
    {
        private static readonly XmlSerializer<CFeECFCanc> Serializador = new XmlSerializer<CFeECFCanc>();
        private CFeECFCancInfCFeECF _infCFeECF;

        public override XmlTypeEnum XmlType => XmlTypeEnum.CFeEcfCancel;
        public override string RootTag => "CF-e-ECFCanc";

        public override bool IsValidXml()
        {
            var original = XmlString;
            XmlString = original?.RemoverNameSpaces();
            var valido = Elementos(Carregar(), RootTag).Any();
            XmlString = original;
            return valido;
        }

        public override void Deserializer() => _infCFeECF = Serializador.Deserialize(XmlString.RemoverNameSpaces()).infCFeECF;

        public override string ChNFe => _infCFeECF.Id?.Replace("CF-e-ECF", string.Empty);
        public override string ChCanc => _infCFeECF.chCanc?.Replace("CF-e-ECF", string.Empty);
        public override string Nf => _infCFeECF.Ide?.nCFeECF;
        public override DateTime DhEmi => _infCFeECF.Ide?.dEmi ?? default(DateTime);
        public override string Stat => "101";
        public override string NSerieEquipamento => _infCFeECF.Ide?.Nserie;
        public override string SeriesStr => "0";
        public override int Model => Inteiro(_infCFeECF.Ide?.Mod);
        public override string EmitterCnpj => _infCFeECF.Emit?.CNPJ;
    }

    /// <summary>Meio de pagamento do CF-e ECF (valores no formato brasileiro, como os itens); sem bandeira do cartão.</summary>
    public class CFeEcfMPgXml : IXmlPag
    {
        private readonly CFeECFInfCFeECFMP _mp;

        public CFeEcfMPgXml(CFeECFInfCFeECFMP mp)
        {
            _mp = mp;
        }

        public int TipoPag => _mp.cMP.To<int>();
        public decimal ValorPag => _mp.vMP.ParseDecimalXmlPtBr();
        public int BandCartao => 0;
    }
}
