using FileHelpers;
using System;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    /// <summary>
    /// Fixed-width record of exactly 267 characters. The widths below add up to that, and
    /// FileHelpers reads fields in declaration order, so changing a width or the order shifts every
    /// later column. In the default exact-length mode a line of any other length fails. Only fields
    /// with MoneyConverter are divided by 100. Quantidade, ValorUnitario and QuantidadeCancelada
    /// keep the digits as read, so "0001500" becomes 1500. IndicadorCancelamento maps "S" to true
    /// and "N" to false, and a blank column gives null. Fields with FieldTrim(Right) lose trailing
    /// padding, while untrimmed strings such as Unidade and IndicadorArredondamento keep it.
    /// DescricaoProdutoOuServico occupies characters 76 to 175.
    /// </summary>
    [FixedLengthRecord]
    internal class E15_DetalheCupomFiscal
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// NumeroOrdemUsuarioEcf
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(2)]
        public int NumeroOrdemUsuarioEcf;


        /// <summary>
        /// NumeroContadorOrdemOperacao
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorOrdemOperacao;


        /// <summary>
        /// NumeroContadorRespectivoDocumentoEmitido
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorRespectivoDocumentoEmitido;


        /// <summary>
        /// NumeroItem
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(3)]
        public int NumeroItem;


        /// <summary>
        /// CodigoProdutoOuServico
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string CodigoProdutoOuServico;


        /// <summary>
        /// DescricaoProdutoOuServico
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(100), FieldTrim(TrimMode.Right)]
        public string DescricaoProdutoOuServico;


        /// <summary>
        /// Quantidade
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(7)]
        public decimal Quantidade;


        /// <summary>
        /// Unidade
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Unidade;


        /// <summary>
        /// ValorUnitario
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(8)]
        public decimal ValorUnitario;


        /// <summary>
        /// ValorDescontoItem
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorDescontoItem;


        /// <summary>
        /// ValorAcrescimoItem
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorAcrescimoItem;


        /// <summary>
        /// ValorTotalLiquido
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(14)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorTotalLiquido;


        /// <summary>
        /// CodigoTotalizadorParcial
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(7), FieldTrim(TrimMode.Right)]
        public string CodigoTotalizadorParcial;


        /// <summary>
        /// IndicadorCancelamento
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldConverter(ConverterKind.Boolean, "S", "N")]
        [FieldFixedLength(1)]
        [FieldNullValue(null)]
        public bool? IndicadorCancelamento;


        /// <summary>
        /// QuantidadeCancelada
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(7)]
        public decimal QuantidadeCancelada;


        /// <summary>
        /// ValorCancelado
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorCancelado;


        /// <summary>
        /// ValorCancelamentoAcrescimo
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorCancelamentoAcrescimo;


        /// <summary>
        /// IndicadorArredondamento
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string IndicadorArredondamento;


        /// <summary>
        /// QuantidadeCasasDecimaisQuantidade
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(1)]
        public int QuantidadeCasasDecimaisQuantidade;


        /// <summary>
        /// QuantidadeCasasDecimaisValorUnitario
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(1)]
        public int QuantidadeCasasDecimaisValorUnitario;
    }

    /// <summary>
    /// Fixed-width record whose declared fields total 191 characters. AllowMoreChars accepts a
    /// longer line and ignores everything past CnpjOrCpf, but a shorter line still fails. Adding a
    /// trailing field therefore changes which lines are accepted. Field order is column order. The
    /// MoneyConverter amounts are read as cents, so a SubTotalDocumento of "00000000012345" becomes
    /// 123.45. DataInicioEmissao is nullable with a null FieldNullValue, so a blank date gives null
    /// rather than a default date. IndicadorCancelamento does the same for its "S"/"N" flag. The
    /// one-character indicator fields are kept untrimmed.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowMoreChars)]
    internal class E14_CupomFiscal
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// NumeroOrdemUsuarioEcf
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(2)]
        public int NumeroOrdemUsuarioEcf;


        /// <summary>
        /// NumeroContadorRespectivoDocumentoEmitido
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorRespectivoDocumentoEmitido;


        /// <summary>
        /// NumeroContadorOrdemProducao
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorOrdemProducao;


        /// <summary>
        /// DataInicioEmissao
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldNullValue(null)]
        public DateTime? DataInicioEmissao;


        /// <summary>
        /// SubTotalDocumento
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(14)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal SubTotalDocumento;


        /// <summary>
        /// DescontoSubTotal
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal DescontoSubTotal;


        /// <summary>
        /// IndicadorTipoDesconto
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string IndicadorTipoDesconto;


        /// <summary>
        /// AcrescimoSubTotal
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal AcrescimoSubTotal;


        /// <summary>
        /// IndicadorTipoAcrescimo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string IndicadorTipoAcrescimo;


        /// <summary>
        /// ValorTotalLiquido
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(14)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorTotalLiquido;


        /// <summary>
        /// IndicadorCancelamento
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldConverter(ConverterKind.Boolean, "S", "N")]
        [FieldFixedLength(1)]
        [FieldNullValue(null)]
        public bool? IndicadorCancelamento;


        /// <summary>
        /// CancelamentoAcrescimoSubTotal
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal CancelamentoAcrescimoSubTotal;


        /// <summary>
        /// OrdemAplicacaoDescontoAcrescimo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string OrdemAplicacaoDescontoAcrescimo;


        /// <summary>
        /// NomeAdquirente
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(40), FieldTrim(TrimMode.Right)]
        public string NomeAdquirente;


        /// <summary>
        /// CnpjOrCpf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string CnpjOrCpf;

    }


    /// <summary>
    /// Fixed-width record of exactly 72 characters (3+20+1+20+2+6+7+13), read in declaration order.
    /// CodigoTotalizadorParcial is right-trimmed, so a padded code compares equal to its bare form.
    /// ValorAcumulado is in cents, so "0000000010050" reads as 100.50. Unlike E12_RelacaoReducaoZ,
    /// no field here declares a FieldNullValue.
    /// </summary>
    [FixedLengthRecord]
    internal class E13_DetalheReducaoZ
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// NumeroOrdemUsuarioEcf
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(2)]
        public int NumeroOrdemUsuarioEcf;


        /// <summary>
        /// NumeroContadorReducaoZ
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorReducaoZ;


        /// <summary>
        /// CodigoTotalizadorParcial
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(7), FieldTrim(TrimMode.Right)]
        public string CodigoTotalizadorParcial;


        /// <summary>
        /// ValorAcumulado
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorAcumulado;
    }

    /// <summary>
    /// Fixed-width record of exactly 101 characters in declaration order. Unlike the other records,
    /// most fields declare a FieldNullValue, so a blank column still yields a value: 0 for the two
    /// leading counters, a fixed fallback date for both dates, "000000" for HoraEmissao, 0 for
    /// VendaBrutaDia and false for IncidenciaDescontoIssqn. Code reading these fields cannot tell a
    /// blank column from a real zero or fallback value. NumeroContadorOrdemOperacao and
    /// NumeroContadorReinicioOperacao have no such fallback. VendaBrutaDia is in cents, so
    /// "00000000123456" reads as 1234.56.
    /// </summary>
    [FixedLengthRecord]
    internal class E12_RelacaoReducaoZ
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// NumeroOrdemUsuarioEcf
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(2)]
        [FieldNullValue(0)]
        public int NumeroOrdemUsuarioEcf;


        /// <summary>
        /// NumeroContadorReducaoZ
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        [FieldNullValue(0)]
        public int NumeroContadorReducaoZ;


        /// <summary>
        /// NumeroContadorOrdemOperacao
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorOrdemOperacao;


        /// <summary>
        /// NumeroContadorReinicioOperacao
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int NumeroContadorReinicioOperacao;


        /// <summary>
        /// DataMovimento
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldNullValue(typeof(DateTime),"2000-1-1")]
        public DateTime DataMovimento;


        /// <summary>
        /// DataEmissao
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldNullValue(typeof(DateTime), "2000-1-1")]
        public DateTime DataEmissao;


        /// <summary>
        /// HoraEmissao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(6)]
        [FieldNullValue(typeof(string), "000000")]

        public string HoraEmissao;


        /// <summary>
        /// VendaBrutaDia
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(14)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldNullValue(typeof(decimal), "0")]
        public decimal VendaBrutaDia;


        /// <summary>
        /// IncidenciaDescontoIssqn
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        [FieldConverter(ConverterKind.Boolean, "S", "N")]
        [FieldNullValue(false)]
        public bool IncidenciaDescontoIssqn;
    }

    /// <summary>
    /// Fixed-width record of exactly 166 characters. Widths and declaration order fix the columns.
    /// The three yyyyMMdd dates are non-nullable DateTime with no FieldNullValue, so a blank date
    /// column has no fallback. HoraGravacaoSoftwareBasico stays a six-character string, not a time
    /// value. The two Reducao Z period counters are ints read from six digits, so they range up to
    /// 999999.
    /// </summary>
    [FixedLengthRecord]
    public class E01_IdentificacaoEcf
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// TipoEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(7), FieldTrim(TrimMode.Right)]
        public string TipoEcf;


        /// <summary>
        /// MarcaEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string MarcaEcf;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// VersaoSoftwareBasicoEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(10), FieldTrim(TrimMode.Right)]
        public string VersaoSoftwareBasicoEcf;


        /// <summary>
        /// DataGravacaoSoftwarebasico
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataGravacaoSoftwarebasico;


        /// <summary>
        /// HoraGravacaoSoftwareBasico
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(6)]
        public string HoraGravacaoSoftwareBasico;


        /// <summary>
        /// NumeroSequenciaEcf
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(3)]
        public int NumeroSequenciaEcf;


        /// <summary>
        /// Cnpj
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string Cnpj;


        /// <summary>
        /// ComandoGeracao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3), FieldTrim(TrimMode.Right)]
        public string ComandoGeracao;


        /// <summary>
        /// ContadorReducaoZInicioPeriodo
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int ContadorReducaoZInicioPeriodo;


        /// <summary>
        /// ContadorReducaoZFinalPeriodo
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int ContadorReducaoZFinalPeriodo;


        /// <summary>
        /// DataInicial
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicial;


        /// <summary>
        /// DataFinal
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataFinal;


        /// <summary>
        /// VersaoBiblioteca
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(8), FieldTrim(TrimMode.Right)]
        public string VersaoBiblioteca;


        /// <summary>
        /// VersaoAtoCotepe
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(15), FieldTrim(TrimMode.Right)]
        public string VersaoAtoCotepe;
    }

    /// <summary>
    /// Fixed-width record of exactly 297 characters in declaration order. Here NumeroUsuario and
    /// TipoEcf are untrimmed strings, whereas other records parse the user number as int and trim
    /// TipoEcf. A TipoEcf value here therefore keeps trailing spaces up to 7 characters.
    /// NumeroContadorOrdemOperacao and NumeroAplicativo are long, read from 6 and 2 digits. The two
    /// 42-character DadosDoProgramaLinha fields are the last 84 characters of the line.
    /// </summary>
    [FixedLengthRecord]
    public class E00_IdentificacaoSoftwareHouse
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;

        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;

        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;

        /// <summary>
        /// NumeroUsuario
        /// Tipo de dado do campo: String
        /// </summary>
        [FieldFixedLength(2)]
        public string NumeroUsuario;

        /// <summary>
        /// TipoEcf
        /// Tipo de dado do campo: String
        /// </summary>
        [FieldFixedLength(7)]
        public string TipoEcf;

        /// <summary>
        /// MarcaEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string MarcaEcf;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// NumeroContadorOrdemOperacao
        /// Tipo de dado do campo: Int64
        /// </summary>
        [FieldFixedLength(6)]
        public long NumeroContadorOrdemOperacao;


        /// <summary>
        /// NumeroAplicativo
        /// Tipo de dado do campo: Int64
        /// </summary>
        [FieldFixedLength(2)]
        public long NumeroAplicativo;


        /// <summary>
        /// CnpjCpfSoftwareHouse
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string CnpjCpfSoftwareHouse;


        /// <summary>
        /// IeSoftwareHouse
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string IeSoftwareHouse;


        /// <summary>
        /// ImSoftwareHouse
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string ImSoftwareHouse;

        /// <summary>
        /// NomeSoftwareHouse
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(40), FieldTrim(TrimMode.Right)]
        public string NomeSoftwareHouse;

        /// <summary>
        /// NomeAplicativo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(40), FieldTrim(TrimMode.Right)]
        public string NomeAplicativo;


        /// <summary>
        /// VersaoAplicativo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(10), FieldTrim(TrimMode.Right)]
        public string VersaoAplicativo;


        /// <summary>
        /// DadosDoProgramaLinha01
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(42), FieldTrim(TrimMode.Right)]
        public string DadosDoProgramaLinha01;


        /// <summary>
        /// DadosDoProgramaLinha02
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(42), FieldTrim(TrimMode.Right)]
        public string DadosDoProgramaLinha02;
    }

    /// <summary>
    /// Fixed-width record of exactly 272 characters in declaration order; Endereco alone spans
    /// characters 113 to 232. GrantTotalGeral is the widest amount in these records: 18 digits of
    /// cents, so up to 9999999999999999.99 when read. Writing it back goes through
    /// MoneyConverter.FieldToString, which converts to Int32 and cannot exceed 2147483647 cents.
    /// DataCadastro is non-nullable with no FieldNullValue, and HoraCadastro stays a six-character
    /// string.
    /// </summary>
    [FixedLengthRecord]
    internal class E02_IndenticicaoAtualContribuinteUsuario
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// Cnpj
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string Cnpj;


        /// <summary>
        /// Ie
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string Ie;


        /// <summary>
        /// NomeContribuinte
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(40), FieldTrim(TrimMode.Right)]
        public string NomeContribuinte;


        /// <summary>
        /// Endereco
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(120), FieldTrim(TrimMode.Right)]
        public string Endereco;


        /// <summary>
        /// DataCadastro
        /// Tipo de dado do campo: DateTime
        /// </summary>
        [FieldFixedLength(8)]
        [
        FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataCadastro;


        /// <summary>
        /// HoraCadastro
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(6)]
        public string HoraCadastro;


        /// <summary>
        /// ContadorReinicioOperacao
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(6)]
        public int ContadorReinicioOperacao;


        /// <summary>
        /// GrantTotalGeral
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(18)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal GrantTotalGeral;


        /// <summary>
        /// NumeroOrdemUsuarioEcf
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(2)]
        public int NumeroOrdemUsuarioEcf;
    }

    /// <summary>
    /// Fixed-width record of exactly 115 characters in declaration order. The three operation
    /// counters are nine digits each, read into long. MeioDePagamento has no FieldTrim, so it keeps
    /// padding up to 15 characters and needs trimming before it is compared with a bare name.
    /// ValorPago and ValorEstornado are in cents, so "0000000002500" reads as 25.00.
    /// IndicadorEstorno maps "S" to true, "N" to false and blank to null.
    /// </summary>
    [FixedLengthRecord]
    public class E21_MeioPagamento_Layout2
    {
        /// <summary>
        /// Tipo
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(3)]
        public string Tipo;


        /// <summary>
        /// NumeroFabricacao
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;


        /// <summary>
        /// MfAdicional
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(1)]
        public string MfAdicional;


        /// <summary>
        /// ModeloEcf
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;


        /// <summary>
        /// NumeroUsuario
        /// Tipo de dado do campo: Int32
        /// </summary>
        [FieldFixedLength(2)]
        public int NumeroUsuario;


        /// <summary>
        /// NumeroContadorOrdemOperacao
        /// Tipo de dado do campo: Int64
        /// </summary>
        [FieldFixedLength(9)]
        public long NumeroContadorOrdemOperacao;


        /// <summary>
        /// NumeroContadorCupomFiscalRelativo
        /// Tipo de dado do campo: Int64
        /// </summary>
        [FieldFixedLength(9)]
        public long NumeroContadorCupomFiscalRelativo;


        /// <summary>
        /// NumeroContadorGeralOperacaoNaoFiscal
        /// Tipo de dado do campo: Int64
        /// </summary>
        [FieldFixedLength(9)]
        public long NumeroContadorGeralOperacaoNaoFiscal;


        /// <summary>
        /// MeioDePagamento
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldFixedLength(15)]
        public string MeioDePagamento;


        /// <summary>
        /// ValorPago
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorPago;


        /// <summary>
        /// IndicadorEstorno
        /// Tipo de dado do campo: Char
        /// </summary>
        [FieldConverter(ConverterKind.Boolean, "S", "N")]
        [FieldFixedLength(1)]
        [FieldNullValue(null)]
        public bool? IndicadorEstorno;


        /// <summary>
        /// ValorEstornado
        /// Tipo de dado do campo: Decimal
        /// </summary>
        [FieldFixedLength(13)]
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorEstornado;
    }
}
