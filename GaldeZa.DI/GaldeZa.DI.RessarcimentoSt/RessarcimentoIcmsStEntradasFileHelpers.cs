/*
 * Defines one semicolon-delimited CSV line for an ICMS-ST reimbursement entry, read and written
 * through the FileHelpers engine. FileHelpers maps columns to the public fields in the order they
 * are declared, so that order is the file's column order. The converter attributes decide how
 * selected strings and every decimal amount become text. The copy constructor fills a record from
 * a calculated RessarcimentoIcmsStEntradas field by field, and the parameterless constructor lets
 * code create an empty record.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.RessarcimentoSt
{
    /// <summary>Linha do CSV das entradas do ressarcimento de ICMS-ST (RessarcimentoService.ExoprtToCsvEntradas), na ordem do cabeçalho de ObterCabecalhoEntradas.</summary>
    [DelimitedRecord(";")]
    public class RessarcimentoIcmsStEntradasFileHelpers
    {
        /// <summary>
        /// Fields without a FieldConverter use the FileHelpers default conversion for their type.
        /// Moving, adding or removing any field shifts every later column, so the header list has
        /// to change with it.
        /// </summary>
        public int DocEntry;
        public int RessarcimentoStId;
        public int EntidadeId;
        public int PeriodoId;
        public int ObjType;
        public DateTime DataMov;
        public string Modelo;
        public string Serie;
        public int Serial;
        /// <summary>
        /// ChaveAcesso, Participante, CNPJ, CPF and IE go through RessarcimentoConvertToString,
        /// while other strings such as SUFRAMA and BPCode use the default conversion. A new
        /// identifier column needs the attribute too if it must be written the same way as these.
        /// </summary>
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string ChaveAcesso;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string Participante;
        public string BPCode;
        public string BPName;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string CNPJ;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string CPF;
        public string SUFRAMA;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string IE;
        public string UF;
        public string PkAddres;
        public string Municipio;
        public string Endereco;
        public string Numero;
        public string Complemento;
        public string Bairro;
        public string Cep;
        public string Pais;
        public string CodIBGE;
        public int SequencialItem;
        public string Item;
        public string Descricao;
        public string Unidade;
        /// <summary>
        /// Every decimal field, from quantities to rates and reimbursement values, carries
        /// RessarcimentoMoneyConvert, so all amounts share that converter's format. A new decimal
        /// column without it would be written with the default conversion instead.
        /// </summary>
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal Quantidade;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal SaldoQuantidade;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorUnitario;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorMercadorias;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorContabil;
        /// <summary>
        /// CFOP is kept as a string, so the code is written as given, without numeric conversion.
        /// </summary>
        public string CFOP;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcms;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqIcms;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcms;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal MVASt;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsUnitario;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsUnitario;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsSt;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqIcmsSt;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsSt;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsStUnitario;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseUnitariaLimite;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorUnitarioRessarcimento;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorRessarcir;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorRessarcirICMS;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIPIDestacado;
        public string CodigoRestituicao;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorFcpIcmsST;

        /// <summary>
        /// Declaring the copy constructor removes the implicit parameterless one, so it is restated
        /// for code that creates empty records, such as the FileHelpers engine when it reads a file
        /// into instances.
        /// </summary>
        public RessarcimentoIcmsStEntradasFileHelpers()
        {
        }

        /// <summary>A linha do CSV de uma entrada calculada, campo a campo, como a das saídas (RessarcimentoIcmsStSaidasFileHelpers).</summary>
        public RessarcimentoIcmsStEntradasFileHelpers(RessarcimentoIcmsStEntradas ressarcimento)
        {
            // Each value is copied one to one with no transformation; formatting happens when
            // FileHelpers writes the record. A null ressarcimento throws NullReferenceException at
            // this first assignment.
            this.DocEntry = ressarcimento.DocEntry;
            this.RessarcimentoStId = ressarcimento.RessarcimentoStId;
            this.EntidadeId = ressarcimento.EntidadeId;
            this.PeriodoId = ressarcimento.PeriodoId;
            this.ObjType = ressarcimento.ObjType;
            this.DataMov = ressarcimento.DataMov;
            this.Modelo = ressarcimento.Modelo;
            this.Serie = ressarcimento.Serie;
            this.Serial = ressarcimento.Serial;
            this.ChaveAcesso = ressarcimento.ChaveAcesso;
            this.Participante = ressarcimento.Participante;
            this.BPCode = ressarcimento.BPCode;
            this.BPName = ressarcimento.BPName;
            this.CNPJ = ressarcimento.CNPJ;
            this.CPF = ressarcimento.CPF;
            this.SUFRAMA = ressarcimento.SUFRAMA;
            this.IE = ressarcimento.IE;
            this.UF = ressarcimento.UF;
            this.PkAddres = ressarcimento.PkAddres;
            this.Municipio = ressarcimento.Municipio;
            this.Endereco = ressarcimento.Endereco;
            this.Numero = ressarcimento.Numero;
            this.Complemento = ressarcimento.Complemento;
            this.Bairro = ressarcimento.Bairro;
            this.Cep = ressarcimento.Cep;
            this.Pais = ressarcimento.Pais;
            this.CodIBGE = ressarcimento.CodIBGE;
            this.SequencialItem = ressarcimento.SequencialItem;
            this.Item = ressarcimento.Item;
            this.Descricao = ressarcimento.Descricao;
            this.Unidade = ressarcimento.Unidade;
            // Amounts are copied as calculated; how many decimals reach the file is decided by
            // RessarcimentoMoneyConvert on output.
            this.Quantidade = ressarcimento.Quantidade;
            this.SaldoQuantidade = ressarcimento.SaldoQuantidade;
            this.ValorUnitario = ressarcimento.ValorUnitario;
            this.ValorMercadorias = ressarcimento.ValorMercadorias;
            this.ValorContabil = ressarcimento.ValorContabil;
            this.CFOP = ressarcimento.CFOP;
            this.BaseIcms = ressarcimento.BaseIcms;
            this.AliqIcms = ressarcimento.AliqIcms;
            this.ValorIcms = ressarcimento.ValorIcms;
            this.MVASt = ressarcimento.MVASt;
            this.BaseIcmsUnitario = ressarcimento.BaseIcmsUnitario;
            this.ValorIcmsUnitario = ressarcimento.ValorIcmsUnitario;
            this.BaseIcmsSt = ressarcimento.BaseIcmsSt;
            this.AliqIcmsSt = ressarcimento.AliqIcmsSt;
            this.ValorIcmsSt = ressarcimento.ValorIcmsSt;
            this.BaseIcmsStUnitario = ressarcimento.BaseIcmsStUnitario;
            this.BaseUnitariaLimite = ressarcimento.BaseUnitariaLimite;
            this.ValorUnitarioRessarcimento = ressarcimento.ValorUnitarioRessarcimento;
            this.ValorRessarcir = ressarcimento.ValorRessarcir;
            this.ValorRessarcirICMS = ressarcimento.ValorRessarcirICMS;
            this.ValorIPIDestacado = ressarcimento.ValorIPIDestacado;
            this.CodigoRestituicao = ressarcimento.CodigoRestituicao;
            // A new field must be copied here as well. Otherwise the record keeps its default,
            // zero for a decimal or null for a string, and that column comes out zero or empty
            // with no error.
            this.ValorFcpIcmsST = ressarcimento.ValorFcpIcmsST;
        }
    }
}
