/*
 * Defines a semicolon-delimited FileHelpers record with one column per public field, plus the
 * converter that its decimal columns use. A record is filled field by field from a
 * RessarcimentoIcmsStSaidas through the copying constructor. A FileHelpers engine then writes the
 * fields as columns in declaration order, running each field's FieldConverter on the way out and
 * again when a line is read back. Every decimal column marked with RessarcimentoMoneyConvert is
 * stored as a whole count of hundredths with no separator, so the written text carries no decimal
 * mark.
 */
using System;
using System.Linq;
using System.Globalization;
using FileHelpers;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoSt
{
    /// <summary>
    /// The engine separates columns with ";" and takes them in field declaration order, so adding,
    /// removing or reordering a public field here shifts every later column for any consumer of the
    /// file.
    /// </summary>
    [DelimitedRecordAttribute(";")]
    public class RessarcimentoIcmsStSaidasFileHelpers
    {
        /// <summary>
        /// First block of columns, up to ValorIcmsSt. The block after it repeats most of these
        /// names with the ED suffix, so a change to one block usually needs the matching change in
        /// the other and in the constructor.
        /// </summary>
        public int DocEntry;
        public int ObjType;
        /// <summary>
        /// No converter is attached, so this date and the other DateTime and int columns use
        /// FileHelpers' default conversion for their type.
        /// </summary>
        public DateTime DataMov;
        public string Modelo;
        public string Serie;
        public int Serial;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string ChaveAcesso;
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
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal Quantidade;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorUnitario;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorMercadorias;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorContabil;
        public string CFOP;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcms;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqIcms;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcms;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsSt;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqIcmsSt;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsSt;
        /// <summary>
        /// Second block of columns, each with the ED suffix. It adds ParticipanteED, UnidadeED,
        /// MVAStED and the unit-value columns, which have no counterpart in the first block.
        /// </summary>
        public int ObjTypeED;
        public int DocEntryED;
        public DateTime DataMovED;
        public string ModeloED;
        public string SerieED;
        public int SerialED;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string ChaveAcessoED;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string ParticipanteED;
        public string BPCodeED;
        public string BPNameED;
        [FieldConverter(typeof(RessarcimentoConvertToString))]
        public string CNPJED;
        public string SUFRAMAED;
        public string CPFED;
        public string IEED;
        public string UFED;
        public string MunicipioED;
        public string EnderecoED;
        public string NumeroED;
        public string ComplementoED;
        public string BairroED;
        public string CepED;
        public string PaisED;
        public string CodIBGEED;
        public int SequencialItemED;
        public string ItemED;
        public string DescricaoED;
        public string UnidadeED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal QuantidadeED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorUnitarioED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorMercadoriasED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorContabilED;
        public string CFOPED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqIcmsED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsStED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqIcmsStED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsStED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal MVAStED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsUnitarioED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsUnitarioED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseIcmsStUnitarioED;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseUnitariaLimiteED;
        /// <summary>
        /// The columns from here to the end of the record have no ED counterpart. Like the other
        /// amounts, they are written as hundredths.
        /// </summary>
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal QuantidadeAtribuida;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorUnitarioRessarcimento;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorRessarcir;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorRessarcirICMS;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal BaseICMSEfetivo;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal AliqICMSEfetivo;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorICMSEfetivo;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsUnitarioMedio;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorBaseIcmsStUnitarioMedio;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsStUnitarioMedio;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorFcpIcmsST;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorRessarciamentoIcmsCustomizado;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorRessarciamentoIcmsStCustomizado;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorIcmsUnitarioEDCustomizado;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal ValorUnitarioRessarcimentoCustomizado;
        [FieldConverter(typeof(RessarcimentoMoneyConvert))]
        public decimal QuantidadeAtribuidaCustomizado;

        /// <summary>
        /// Leaves every field at its default value: 0 for numbers, null for strings and
        /// DateTime.MinValue for dates. The caller must fill the fields itself.
        /// </summary>
        public RessarcimentoIcmsStSaidasFileHelpers()
        {

        }

        /// <summary>
        /// Builds one output line from a RessarcimentoIcmsStSaidas by assigning each column from
        /// the member of the same name. Passing null throws a NullReferenceException at the first
        /// assignment.
        /// </summary>
        public RessarcimentoIcmsStSaidasFileHelpers(RessarcimentoIcmsStSaidas ressarcimento)
        {
            // The assignments do not need to follow the declaration order; only the field
            // declarations decide the column order. For example, CPFED is assigned before
            // SUFRAMAED here but is written after it.
            this.DocEntry = ressarcimento.DocEntry;
            this.ObjType = ressarcimento.ObjType;
            this.DataMov = ressarcimento.DataMov;
            this.Modelo = ressarcimento.Modelo;
            this.Serie = ressarcimento.Serie;
            this.Serial = ressarcimento.Serial;
            this.ChaveAcesso = ressarcimento.ChaveAcesso;
            this.BPCode = ressarcimento.BPCode;
            this.BPName = ressarcimento.BPName;
            this.CNPJ = ressarcimento.CNPJ;
            this.CPF = ressarcimento.CPF;
            this.SUFRAMA = ressarcimento.SUFRAMA;
            this.IE = ressarcimento.IE;
            this.UF = ressarcimento.UF;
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
            this.Quantidade = ressarcimento.Quantidade;
            this.ValorUnitario = ressarcimento.ValorUnitario;
            this.ValorMercadorias = ressarcimento.ValorMercadorias;
            this.ValorContabil = ressarcimento.ValorContabil;
            this.CFOP = ressarcimento.CFOP;
            this.BaseIcms = ressarcimento.BaseIcms;
            this.AliqIcms = ressarcimento.AliqIcms;
            this.ValorIcms = ressarcimento.ValorIcms;
            this.BaseIcmsSt = ressarcimento.BaseIcmsSt;
            this.AliqIcmsSt = ressarcimento.AliqIcmsSt;
            this.ValorIcmsSt = ressarcimento.ValorIcmsSt;
            this.ObjTypeED = ressarcimento.ObjTypeED;
            this.DocEntryED = ressarcimento.DocEntryED;
            this.DataMovED = ressarcimento.DataMovED;
            this.ModeloED = ressarcimento.ModeloED;
            this.SerieED = ressarcimento.SerieED;
            this.SerialED = ressarcimento.SerialED;
            this.ChaveAcessoED = ressarcimento.ChaveAcessoED;
            this.ParticipanteED = ressarcimento.ParticipanteED;
            this.BPCodeED = ressarcimento.BPCodeED;
            this.BPNameED = ressarcimento.BPNameED;
            this.CNPJED = ressarcimento.CNPJED;
            this.CPFED = ressarcimento.CPFED;
            this.SUFRAMAED = ressarcimento.SUFRAMAED;
            this.IEED = ressarcimento.IEED;
            this.UFED = ressarcimento.UFED;
            this.MunicipioED = ressarcimento.MunicipioED;
            this.EnderecoED = ressarcimento.EnderecoED;
            this.NumeroED = ressarcimento.NumeroED;
            this.ComplementoED = ressarcimento.ComplementoED;
            this.BairroED = ressarcimento.BairroED;
            this.CepED = ressarcimento.CepED;
            this.PaisED = ressarcimento.PaisED;
            this.CodIBGEED = ressarcimento.CodIBGEED;
            this.SequencialItemED = ressarcimento.SequencialItemED;
            this.ItemED = ressarcimento.ItemED;
            this.DescricaoED = ressarcimento.DescricaoED;
            this.UnidadeED = ressarcimento.UnidadeED;
            this.QuantidadeED = ressarcimento.QuantidadeED;
            this.ValorUnitarioED = ressarcimento.ValorUnitarioED;
            this.ValorMercadoriasED = ressarcimento.ValorMercadoriasED;
            this.ValorContabilED = ressarcimento.ValorContabilED;
            this.CFOPED = ressarcimento.CFOPED;
            this.BaseIcmsED = ressarcimento.BaseIcmsED;
            this.AliqIcmsED = ressarcimento.AliqIcmsED;
            this.ValorIcmsED = ressarcimento.ValorIcmsED;
            this.BaseIcmsStED = ressarcimento.BaseIcmsStED;
            this.AliqIcmsStED = ressarcimento.AliqIcmsStED;
            this.ValorIcmsStED = ressarcimento.ValorIcmsStED;
            this.MVAStED = ressarcimento.MVAStED;
            this.BaseIcmsUnitarioED = ressarcimento.BaseIcmsUnitarioED;
            this.ValorIcmsUnitarioED = ressarcimento.ValorIcmsUnitarioED;
            this.BaseIcmsStUnitarioED = ressarcimento.BaseIcmsStUnitarioED;
            this.BaseUnitariaLimiteED = ressarcimento.BaseUnitariaLimiteED;
            this.QuantidadeAtribuida = ressarcimento.QuantidadeAtribuida;
            this.ValorUnitarioRessarcimento = ressarcimento.ValorUnitarioRessarcimento;
            this.ValorRessarcir = ressarcimento.ValorRessarcir;
            this.ValorRessarcirICMS = ressarcimento.ValorRessarcirICMS;
            this.BaseICMSEfetivo = ressarcimento.BaseICMSEfetivo;
            this.AliqICMSEfetivo = ressarcimento.AliqICMSEfetivo;
            this.ValorICMSEfetivo = ressarcimento.ValorICMSEfetivo;
            this.ValorIcmsUnitarioMedio = ressarcimento.ValorIcmsUnitarioMedio;
            this.ValorBaseIcmsStUnitarioMedio = ressarcimento.ValorBaseIcmsStUnitarioMedio;
            this.ValorIcmsStUnitarioMedio = ressarcimento.ValorIcmsStUnitarioMedio;
            this.ValorFcpIcmsST = ressarcimento.ValorFcpIcmsST;
            this.ValorRessarciamentoIcmsCustomizado = ressarcimento.ValorRessarciamentoIcmsCustomizado;
            this.ValorRessarciamentoIcmsStCustomizado = ressarcimento.ValorRessarciamentoIcmsStCustomizado;
            this.ValorIcmsUnitarioEDCustomizado = ressarcimento.ValorIcmsUnitarioEDCustomizado;
            this.ValorUnitarioRessarcimentoCustomizado = ressarcimento.ValorUnitarioRessarcimentoCustomizado;
            this.QuantidadeAtribuidaCustomizado = ressarcimento.QuantidadeAtribuidaCustomizado;

        }
    }

    /// <summary>
    /// Stores decimals as whole numbers of hundredths, with no separator in the text. FieldToString
    /// writes a value and StringToField reads it back, so a value already rounded to two places
    /// survives the round trip unchanged.
    /// </summary>
    public class RessarcimentoMoneyConvert : ConverterBase
    {
        /// <summary>
        /// Reads a field of hundredths and scales it back down. For example, "12345" is parsed as
        /// 12345 and divided by 100, giving 123.45.
        /// </summary>
        public override object StringToField(string from)
        {
            // Decimal.Parse uses the current culture. That culture matters only if the text holds
            // more than digits and an optional sign.
            return Decimal.Parse(from) / 100;
        }

        /// <summary>
        /// Writes the value as hundredths without a decimal mark. The format always keeps exactly
        /// two fractional digits, so the last two characters of the output are always the cents.
        /// </summary>
        public override string FieldToString(object fieldValue)
        {
            // InvariantCulture makes the separator always ".", so Replace removes exactly that
            // mark and no group separators are produced. Traced examples: 123.45 becomes "123.45"
            // and then "12345"; 0.5 becomes "0.50" and then "050"; -1.5 becomes "-1.50" and then
            // "-150".
            return ((decimal)fieldValue).ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "");
        }
    }
}
