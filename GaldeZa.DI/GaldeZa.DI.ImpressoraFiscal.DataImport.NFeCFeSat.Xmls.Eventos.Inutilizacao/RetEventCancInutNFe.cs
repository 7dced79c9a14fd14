using System;
using System.Linq;
using System.Xml;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Eventos.Inutilizacao
{
    /// <summary>
    /// A inutilização de numeração da NF-e / NFC-e (procInutNFe: o pedido inutNFe e o retorno retInutNFe). A
    /// chave é o Id do pedido (sem o prefixo ID); o número é o inicial da faixa; a situação é o cStat do retorno
    /// (102: inutilização homologada).
    /// </summary>
    public class RetEventCancInutNFe : XmlDocumento
    {
        private XmlElement _pedido;
        private XmlElement _retorno;

        public override XmlTypeEnum XmlType => XmlTypeEnum.EventCancelInut;
        public override string RootTag => "procInutNFe";

        public override bool IsValidXml() => Elementos(Carregar(), "infInut").Any();

        public override void Deserializer()
        {
            var documento = Carregar();
            var pedidos = Elementos(documento, "infInut");
            _pedido = pedidos.FirstOrDefault(e => (e.ParentNode as XmlElement)?.LocalName == "inutNFe") ?? pedidos.First();
            _retorno = pedidos.FirstOrDefault(e => (e.ParentNode as XmlElement)?.LocalName == "retInutNFe");
        }

        public override string ChNFe => _pedido.GetAttribute("Id").Replace("ID", string.Empty);
        public override string Nf => Filho(_pedido, "nNFIni");
        public override DateTime DhEmi => Data(Filho(_retorno, "dhRecbto"));
        public override string TpAmb => Filho(_pedido, "tpAmb");
        public override string Stat => Filho(_retorno, "cStat") ?? string.Empty;
        public override string NSerieEquipamento => SeriesStr;
        public override string SeriesStr => Filho(_pedido, "serie");
        public override int Model => Inteiro(Filho(_pedido, "mod"));
        public override string EmitterCnpj => Filho(_pedido, "CNPJ") ?? Filho(_pedido, "CPF");
    }
}
