using System;
using Obberel.DI.B1.Documents;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    /// <summary>O layout de um XML importado (NF-e 3.10/4.00, eventos, CF-e SAT, CF-e ECF).</summary>
    public enum XmlTypeEnum
    {
        None = 0,
        Nfe310 = 1,
        Nfe400 = 2,
        EventCancel = 3,
        CFeSat = 4,
        CFeSatCancel = 5,
        CFeEcf = 6,
        CFeEcfCancel = 7,
        EventCancelInut = 8
    }

    /// <summary>Um documento lido de um XML, qualquer que seja o layout.</summary>
    public interface IXml
    {
        XmlTypeEnum XmlType { get; }
        string XmlString { get; set; }
        string RootTag { get; }
        bool IsValidXml();
        void Deserializer();

        string ChNFe { get; }
        string ChCanc { get; }
        string Nf { get; }
        DateTime DhEmi { get; }
        string TpAmb { get; }
        string Stat { get; }
        string DestCnpj { get; }
        string DestCpf { get; }
        string DestName { get; }
        string InfCpl { get; }
        decimal vDescSubtot { get; }
        decimal vAcresSubtot { get; }
        string NSerieEquipamento { get; }
        string SeriesStr { get; }
        int ContadorReducaoZ { get; }
        int Model { get; }
        int ModFrete { get; }
        IXmlDet[] Det { get; }
        string EmitterCnpj { get; }
        IXmlPag[] Pag { get; }
    }

    /// <summary>Um item (det) do documento.</summary>
    public interface IXmlDet
    {
        string cProd { get; }
        string xProd { get; }
        string cEAN { get; }
        string NCM { get; }
        decimal vDesc { get; }
        decimal vProd { get; }
        string uCom { get; }
        decimal qCom { get; }
        string uTrib { get; }
        decimal qTrib { get; }
        string CFOP { get; }
        decimal vUnCom { get; }
        string xPed { get; }
        string infAdProd { get; }
        IXmlDI[] DI { get; set; }
        IXmlDetImposto Imposto { get; }
        IXmlDetMed[] Med { get; }
        IXmlRastro[] InfRastro { get; }
        decimal vOutro { get; }
        decimal vFrete { get; }
        decimal vSeg { get; }
        string indEscala { get; }
        string CNPJFab { get; }
        string cBenef { get; }
        bool cancelado { get; }
    }

    /// <summary>Os impostos de um item, nos valores e códigos de situação tributária que o documento de marketing recebe.</summary>
    public interface IXmlDetImposto
    {
        DocumentTaxAmount TaxForIcms { get; }
        DocumentTaxAmount TaxForIcmsSt { get; }
        DocumentTaxAmount TaxForIcmsEfet { get; }
        DocumentTaxAmount TaxForIcmsFcp { get; }
        DocumentTaxAmount TaxForIcmsFcpSt { get; }
        DocumentTaxAmount TaxForIpi { get; }
        DocumentTaxAmount TaxForCofins { get; }
        DocumentTaxAmount TaxForPis { get; }
        DocumentTaxAmount TaxForIcmsDeson { get; }
        DocumentTaxAmount TaxForIbsUf { get; }
        DocumentTaxAmount TaxForIbsMun { get; }
        DocumentTaxAmount TaxForCbs { get; }
        DocumentTaxAmount TaxForIs { get; }
        ReformaTributariaDetImposto ImpostosDaReformaTributaria { get; }
        string CST { get; }
        string Cclasstrib { get; }
        string CstForIcms { get; }
        string CstForIpi { get; }
        string CstForCofins { get; }
        string CstForPis { get; }
    }

    /// <summary>Medicamento do item.</summary>
    public interface IXmlDetMed
    {
        string cProdANVISA { get; }
        decimal vPMC { get; }
        string nLote { get; }
        decimal qLote { get; }
        DateTime dFab { get; }
        DateTime dVal { get; }
    }

    /// <summary>Rastreabilidade (lote) do item.</summary>
    public interface IXmlRastro
    {
        string nLote { get; }
        decimal qLote { get; }
        DateTime dFab { get; }
        DateTime dVal { get; }
        string cAgreg { get; }
    }

    /// <summary>Declaração de importação do item.</summary>
    public interface IXmlDI
    {
        string nDI { get; }
        string dDI { get; }
        string xLocDesemb { get; }
        string UFDesemb { get; }
        string dDesemb { get; }
        string cExportador { get; }
        IXmlAdi[] adi { get; }
    }

    /// <summary>Adição da declaração de importação.</summary>
    public interface IXmlAdi
    {
        string nAdicao { get; }
        string nSeqAdic { get; }
        string cFabricante { get; }
        string vDescDI { get; }
    }

    /// <summary>Forma de pagamento do documento.</summary>
    public interface IXmlPag
    {
        int TipoPag { get; }
        decimal ValorPag { get; }
        int BandCartao { get; }
    }

    /// <summary>Volume transportado.</summary>
    public interface IXmlVol
    {
        string qVol { get; }
        string esp { get; }
        string marca { get; }
        string nVol { get; }
        decimal PesoL { get; }
        decimal PesoB { get; }
        string[] lacres { get; }
    }

    /// <summary>Duplicata da cobrança.</summary>
    public interface IXmlCobranca
    {
        string nDup { get; }
        string dVenc { get; }
        string vDup { get; }
        string vLiq { get; }
    }

    /// <summary>Documento referenciado (o CF-e ECF não referencia nenhum).</summary>
    public interface IXmlInfDoc
    {
    }

    /// <summary>Valores da prestação de serviço (o CF-e ECF não os tem).</summary>
    public interface IXmlVPrest
    {
    }
}

// As classes da impressora fiscal que o leitor de XML abre não têm membros que ele use.
namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.FiscalPrinter
{
}
