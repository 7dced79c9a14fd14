using System;
using System.Xml.Serialization;

namespace GaldeZa.DI.SISCOSERV.Modelos.Venda
{
    /// <summary>Inclusão do Registro de Venda de Serviços (RVS) do lote do SISCOSERV: um arquivo XML por nota de serviço ao exterior.</summary>
    [XmlRoot(nameof(IncluirRVS))]
    public class IncluirRVS
    {
        public string NumeroRVSEmpresa { get; set; }
        public string NomeAdquirente { get; set; }
        public string EnderecoAdquirente { get; set; }
        public int CodigoPaisAdquirente { get; set; }
        public tcIdentificadorFiscal IdentificadorFiscal { get; set; }
        public int TipoVinculacao { get; set; }
        [XmlElement(nameof(Operacao))]
        public tcOperacao[] Operacao { get; set; }
        public int CodigoMoeda { get; set; }
    }

    /// <summary>O identificador fiscal (NIF) do adquirente no exterior.</summary>
    public class tcIdentificadorFiscal
    {
        [XmlElement("Nif")]
        public string Item { get; set; }
    }

    /// <summary>Uma operação (item de serviço) do RVS.</summary>
    public class tcOperacao
    {
        public string NumeroOperacaoEmpresa { get; set; }
        public string CodigoNbs { get; set; }
        public int CodigoPaisDestino { get; set; }
        public int ModoPrestacao { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DataInicio { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DataConclusao { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>Inclusão da fatura (RF) de um RVS: um arquivo XML por pedido faturado.</summary>
    [XmlRoot(nameof(InclusaoFatura))]
    public class InclusaoFatura
    {
        public string NumeroRVSEmpresa { get; set; }
        public string IdFaturaEmpresa { get; set; }
        public string NumeroFatura { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DataFatura { get; set; }
        [XmlElement(nameof(ItemFatura))]
        public tcItemFatura[] ItemFatura { get; set; }
    }

    /// <summary>Um item da fatura: a operação do RVS e o valor faturado.</summary>
    public class tcItemFatura
    {
        public string IdItemFaturaEmpresa { get; set; }
        public string NumeroOperacaoEmpresa { get; set; }
        public decimal ValorFaturado { get; set; }
    }
}
