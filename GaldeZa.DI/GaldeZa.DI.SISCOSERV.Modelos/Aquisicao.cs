using System;
using System.Xml.Serialization;

namespace GaldeZa.DI.SISCOSERV.Modelos.Aquisicao
{
    /// <summary>Inclusão do Registro de Aquisição de Serviços (RAS) do lote do SISCOSERV: um arquivo XML por nota de serviço do exterior.</summary>
    [XmlRoot(nameof(IncluirRAS))]
    public class IncluirRAS
    {
        public string NumeroRASEmpresa { get; set; }
        public string NomeVendedor { get; set; }
        public string EnderecoVendedor { get; set; }
        public int CodigoPaisVendedor { get; set; }
        public tcIdentificadorFiscal IdentificadorFiscal { get; set; }
        public int TipoVinculacao { get; set; }
        [XmlIgnore]
        public bool TipoVinculacaoSpecified { get; set; }
        [XmlElement(nameof(Operacao))]
        public tcOperacao[] Operacao { get; set; }
        public string InfoComplementar { get; set; }
        public int CodigoMoeda { get; set; }
    }

    /// <summary>O identificador fiscal (NIF) do vendedor no exterior: o mesmo elemento do RVS.</summary>
    [XmlType("tcIdentificadorFiscalRAS")]
    public class tcIdentificadorFiscal : Venda.tcIdentificadorFiscal { }

    /// <summary>Uma operação (item de serviço) do RAS: a mesma do RVS.</summary>
    [XmlType("tcOperacaoRAS")]
    public class tcOperacao : Venda.tcOperacao { }

    /// <summary>Inclusão do pagamento (RP) de um RAS: um arquivo XML por pedido pago.</summary>
    [XmlRoot(nameof(InclusaoPagamento))]
    public class InclusaoPagamento
    {
        public string NumeroRASEmpresa { get; set; }
        public string IdPagamentoEmpresa { get; set; }
        public string NumeroPagamento { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DataPagamento { get; set; }
        [XmlElement(nameof(ItemPagamento))]
        public tcItemPagamento[] ItemPagamento { get; set; }
    }

    /// <summary>Um item do pagamento: a operação do RAS, o valor pago e o pago com recursos mantidos no exterior.</summary>
    public class tcItemPagamento
    {
        public string NumeroOperacaoEmpresa { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorPagoRecMantidoExt { get; set; }
        [XmlIgnore]
        public bool ValorPagoRecMantidoExtSpecified { get; set; }
    }
}
