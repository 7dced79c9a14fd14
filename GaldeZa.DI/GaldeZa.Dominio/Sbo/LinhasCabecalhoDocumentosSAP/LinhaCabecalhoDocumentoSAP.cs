/*
 * A flat model of one marketing-document line together with the fields of its header and business
 * partner, plus the withheld taxes and requested user fields of that line. ValorAntesDoDesconto is
 * computed from Quantity and Price rather than stored, so a quantity of 3 at 2.50 gives 7.50.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP
{
    /// <summary>
    /// Uma linha de documento de marketing do SAP Business One com o seu cabeçalho (OINV/INV1, OPCH/PCH1, ...)
    /// e o parceiro do documento.
    /// </summary>
    public class LinhaCabecalhoDocumentoSAP
    {
        /// <summary>
        /// Fields of the header of the document the line belongs to.
        /// </summary>
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public int ObjType { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public DateTime TaxDate { get; set; }
        /// <summary>
        /// DocTime is a short, unlike the other whole-number fields.
        /// </summary>
        public short DocTime { get; set; }
        public string Model { get; set; }
        public string SeriesStr { get; set; }
        public string SubStr { get; set; }
        public int Serial { get; set; }
        public int SeqCode { get; set; }
        public string U_TX_NDfe { get; set; }
        public string CANCELED { get; set; }
        public string DocStatus { get; set; }
        public string Comments { get; set; }
        public int SlpCode { get; set; }
        public int Installmnt { get; set; }
        public int BplId { get; set; }
        public decimal DocTotal { get; set; }
        public decimal DiscSum { get; set; }
        public decimal DiscPrcnt { get; set; }

        /// <summary>
        /// Fields of the document's partner: code, name, fiscal identification and address.
        /// </summary>
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string PayToCode { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string Estado { get; set; }
        public string Municipio { get; set; }
        public string CodigoIBGE { get; set; }
        public string SimplesNacional { get; set; }
        public string Endereco { get; set; }
        public string NumeroEndereco { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string CodigoArea { get; set; }

        /// <summary>
        /// Fields of the line itself start here.
        /// </summary>
        public int NumeroDaLinha { get; set; }
        public string ItemCode { get; set; }
        public string Dscription { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal LineTotal { get; set; }
        public string WhsCode { get; set; }
        public int Usage { get; set; }
        public string CFOPCode { get; set; }
        public string CSTfPIS { get; set; }
        public string CSTfCOFINS { get; set; }
        public string AcctCode { get; set; }
        /// <summary>
        /// An instance holds only one tax: its type, amount, rate and base.
        /// </summary>
        public string TipoImposto { get; set; }
        public decimal ValorImposto { get; set; }
        public decimal AliqImposto { get; set; }
        public decimal BaseSum { get; set; }
        public decimal ValorIsento { get; set; }
        public decimal U_TotalBL { get; set; }

        /// <summary>Valor da linha antes do desconto do documento: quantidade vezes preço.</summary>
        public decimal ValorAntesDoDesconto => Quantity * Price;

        /// <summary>
        /// Starts as an empty list, so withheld taxes can be added without a null check.
        /// </summary>
        public List<ImpostoRetido> LinhasImpostosRetidos { get; set; } = new List<ImpostoRetido>();

        /// <summary>
        /// Starts empty, so user fields can be added or looked up without a null check.
        /// </summary>
        public Dictionary<string, object> CamposDeUsuario { get; set; } = new Dictionary<string, object>();
    }
}
