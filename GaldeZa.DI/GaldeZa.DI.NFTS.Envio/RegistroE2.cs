/*
 * Lays out one detail line of the NFTS send file for FileHelpers, which writes the fields in
 * declaration order at fixed widths. The line is 1440 characters, because the hidden line-end
 * field takes no room. Text fields are padded with spaces on the right. Documento, CodigoServico
 * and TipoDocumento are padded with zeros on the left, so a Documento of 123 becomes
 * "000000000123". The last five fields carry defaults: indicator 4, document type "02", status
 * "N", taxation "T" and type 1. A new instance writes these unless the caller changes them.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.NFTS.Envio
{
    /// <summary>
    /// ValorServico, ValorDeducoes, Aliquota and DataPagamento are strings, so no number or date
    /// conversion is applied. The caller must pass them already in the layout's format. A shorter
    /// value is only padded with spaces on the right, so "1500" in ValorServico is written as
    /// "1500" followed by eleven spaces. DataServico, by contrast, is a DateTime that the converter
    /// writes as yyyyMMdd. TipoCnpjCpfPrestador and RegimeTributacao are int fields one character
    /// wide, so each is meant to hold a single digit.
    /// </summary>
    [FixedLengthRecord]
    public class RegistroE2
    {
        //DI-EPRET-1-FORMULARIO- X(5)
        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string Serie;

        //DI-EPRET-1-NUMERO-NFTS--9(12)
        [FieldFixedLength(12)]
        [FieldAlign(AlignMode.Right, '0')]
        public int Documento;

        //DI-EPRET-1-DATA-SERVICO- 9(8)
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataServico;

        //DI-EPRET-1-VALOR-SERVICO- 9(15)V99
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string ValorServico;

        //DI-EPRET-1-VALOR-DEDUCOES- 9(15)V99
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string ValorDeducoes;

        //DI-EPRET-1-CODIGO-SERVICO- 09(5);
        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Right, '0')]
        public string CodigoServico;

        //DI-EPRET-1-SUBITEM--------- X(4)
        [FieldFixedLength(4)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string CodigoSubItem;

        //DI-EPRET-1-ALIQUOTA-------- X(4)
        [FieldFixedLength(4)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string Aliquota;

        //DI-EPRET-1-NFTS-SIT-TRIB--- X(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string ISSRetido;

        //DI-EPRET-1-TIPO-CGC-CPF-PRE X(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public int TipoCnpjCpfPrestador;

        //DI-EPRET-1-CGC-CPF-PREST--- X(14)
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string CnpjCpfPrestador;

        //DI-EPRET-1-INSCRICAO-MUNI-PRES-X(8)
        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string InscricaoMunicipal;

        //DI-EPRET-1-NOME-PREST----- X(75)
        [FieldFixedLength(75)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NomePrestador;

        //DI-EPRET-1-TIPO-ENDERECO--- X(3)
        [FieldFixedLength(3)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string TipoEndereco;

        //DI-EPRET-1-ENDERECO------- X(50)
        [FieldFixedLength(50)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EnderecoPrestador;

        //DI-EPRET-1-NUMERO--------- X(10)
        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NumeroEnderecoPrestador;

        //DI-EPRET-1-COMPLEMENTO---- X(30)
        [FieldFixedLength(30)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string ComplementoPrestador;

        //DI-EPRET-1-BAIRRO--------- X(30)
        [FieldFixedLength(30)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string BairroPrestador;

        //DI-EPRET-1-CIDADE--------- X(50)
        [FieldFixedLength(50)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string CidadePrestador;

        //DI-EPRET-1-UF------------ X(2)
        [FieldFixedLength(2)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string UFPrestador;

        //DI-EPRET-1-CODIGO-POSTAL-- X(8)
        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string CEPPrestador;

        //DI-EPRET-1-CORREIO-ELETR-- X(75
        [FieldFixedLength(75)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EmailPrestador;

        //DI-EPRET-1-OPC-SIMPLES---- X(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public int RegimeTributacao;

        //DI-EPRET-1-DATA-DEPOSITO-- 9(8)
        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string DataPagamento;

        //DI-EPRET-1-DISCRI-SERV---- X(1000)
        [FieldFixedLength(1000)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string DiscriminacaoServicos;

        //DI-EPRET-1-INDICADOR------ X(1)   "4"
        [FieldFixedLength(1)]
        public int Type = 4;

        //DI-EPRET-1-TIPO-DOCUMENTO-X(2)
        [FieldFixedLength(2)]
        [FieldAlign(AlignMode.Right, '0')]
        public string TipoDocumento = "02";

        //DI-EPRET-1-STATUS(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string SituacaoNFTS = "N";

        //DI-EPRET-1-TRIBUTACAO---------.!?'`( X(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string TributacaoServico = "T";

        //DI-EPRET-1-TIPO----------- X(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public int TipoNFTS = 1;

        //DI-EPRET-1-FIMDELINHA---- X(2): o motor do FileHelpers escreve o fim de linha
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }
}
