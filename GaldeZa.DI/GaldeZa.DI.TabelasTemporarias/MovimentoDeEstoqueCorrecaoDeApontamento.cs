/*
 * Holds the same 37 stock-movement values as MovimentoDeEstoque as plain auto-properties, plus
 * seven more about items and a production document. It neither derives from TableAdapter nor
 * declares a table, and nothing here reads or writes data. FieldsName repeats the 37 shared column
 * names so those values can be addressed by the same strings.
 */
using System;

namespace GaldeZa.DI.TabelasTemporarias
{
    /// <summary>
    /// Unlike MovimentoDeEstoque, values live in compiler-generated backing fields. A new instance
    /// therefore starts with null strings, zero numbers and DateTime.MinValue in DueDate.
    /// </summary>
    public class MovimentoDeEstoqueCorrecaoDeApontamento
    {

        #region Propriedades
        /// <summary>
        /// Properties from Computador to OrigemCorrecao mirror MovimentoDeEstoque one for one in
        /// name and type, so values can be copied across by matching names.
        /// </summary>
        public string Computador { get; set; }
        public int Usuario { get; set; }
        public int Entidade { get; set; }
        public int DocBase { get; set; }
        public int TransType { get; set; }
        public string Deposito { get; set; }
        public string DescDeposito { get; set; }
        public string CodPropriedade { get; set; }
        public string Propriedade { get; set; }
        public string BPCode { get; set; }
        public string CardName { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string SUFRAMA { get; set; }
        public string IE { get; set; }
        public string UF { get; set; }
        public string PkAddres { get; set; }
        public string Municipio { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Pais { get; set; }
        public string CodIBGE { get; set; }
        public string Item { get; set; }
        public string Descricao { get; set; }
        public string TipoItem { get; set; }
        public string Ncm { get; set; }
        public string Unidade { get; set; }
        /// <summary>
        /// Plain decimals here carry no precision or scale; the limits of 18 with scale 4 or 2
        /// exist only on the MovimentoDeEstoque fields.
        /// </summary>
        public decimal QtdEntrada { get; set; }
        public decimal QtdSaida { get; set; }
        public decimal VlTotal { get; set; }
        public string ContaContabil { get; set; }
        public string GrupoItens { get; set; }
        public string OrdemDeProducao { get; set; }
        public int OrigemCorrecao { get; set; }
        /// <summary>
        /// ItemCode through ItemNameOp exist only in this class and have no entry in FieldsName, so
        /// code that works by FieldsName strings does not reach them.
        /// </summary>
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string MatType { get; set; }
        public int DocEntryOp { get; set; }
        /// <summary>
        /// DueDate is the only DateTime property; if left unset it stays DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime DueDate { get; set; }
        public string ItemCodeOp { get; set; }
        public string ItemNameOp { get; set; }
        #endregion

        #region Nome dos campos
        /// <summary>
        /// Holds 37 names, the same strings as MovimentoDeEstoque.FieldsName; adding a column to
        /// one list does not add it to the other.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DocBase = "DocBase";
            public static readonly string TransType = "TransType";
            public static readonly string Deposito = "Deposito";
            public static readonly string DescDeposito = "DescDeposito";
            public static readonly string CodPropriedade = "CodPropriedade";
            public static readonly string Propriedade = "Propriedade";
            public static readonly string BPCode = "BPCode";
            public static readonly string CardName = "CardName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string IE = "IE";
            public static readonly string UF = "UF";
            public static readonly string PkAddres = "PkAddres";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cep = "Cep";
            public static readonly string Pais = "Pais";
            public static readonly string CodIBGE = "CodIBGE";
            public static readonly string Item = "Item";
            public static readonly string Descricao = "Descricao";
            public static readonly string TipoItem = "TipoItem";
            public static readonly string Ncm = "Ncm";
            public static readonly string Unidade = "Unidade";
            public static readonly string QtdEntrada = "QtdEntrada";
            public static readonly string QtdSaida = "QtdSaida";
            public static readonly string VlTotal = "VlTotal";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string GrupoItens = "GrupoItens";
            public static readonly string OrdemDeProducao = "OrdemDeProducao";
            public static readonly string OrigemCorrecao = "OrigemCorrecao";
        }
        #endregion
    }
}
