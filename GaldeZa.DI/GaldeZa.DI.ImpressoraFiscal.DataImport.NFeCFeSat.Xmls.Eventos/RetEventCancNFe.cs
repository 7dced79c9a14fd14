using System;
using System.Linq;
using System.Xml;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Eventos
{
    /// <summary>
    /// O evento de cancelamento da NF-e / NFC-e (leiaute de eventos 1.00: tpEvento 110111, ou 110112 por
    /// substituição), com o retorno da SEFAZ (procEventoNFe, ou o evento e o retEvento). A chave cancelada é a
    /// chNFe; número, série e modelo vêm dela; a situação é o cStat do retorno (135: evento registrado).
    /// </summary>
    public class RetEventCancNFe : XmlDocumento
    {
        private static readonly string[] EventosDeCancelamento = { "110111", "110112" };
        private XmlElement _evento;
        private XmlElement _retorno;

        public override XmlTypeEnum XmlType => XmlTypeEnum.EventCancel;
        public override string RootTag => "procEventoNFe";

        public override bool IsValidXml() => Elementos(Carregar(), "infEvento").Any(e => EventosDeCancelamento.Contains(Filho(e, "tpEvento")));

        public override void Deserializer()
        {
            var documento = Carregar();
            _evento = Elementos(documento, "evento").SelectMany(e => e.GetElementsByTagName("*").OfType<XmlElement>()).FirstOrDefault(e => e.LocalName == "infEvento")
                      ?? Elementos(documento, "infEvento").First();
            _retorno = Elementos(documento, "retEvento").SelectMany(e => e.GetElementsByTagName("*").OfType<XmlElement>()).FirstOrDefault(e => e.LocalName == "infEvento");
        }

        public override string ChNFe => Filho(_evento, "chNFe");
        public override string Nf => DaChave(ChNFe, 25, 9);
        public override DateTime DhEmi => Data(Filho(_evento, "dhEvento"));
        public override string TpAmb => Filho(_evento, "tpAmb");
        public override string Stat => Filho(_retorno, "cStat") ?? string.Empty;
        public override string NSerieEquipamento => SeriesStr;
        public override string SeriesStr => DaChave(ChNFe, 22, 3);
        public override int Model => Inteiro(DaChave(ChNFe, 20, 2));
        public override string EmitterCnpj => Filho(_evento, "CNPJ") ?? ChNFe?.Substring(6, 14);
    }
}
