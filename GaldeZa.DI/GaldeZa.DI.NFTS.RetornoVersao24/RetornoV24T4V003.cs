using FileHelpers;
using System;

namespace GaldeZa.DI.NFTS.RetornoVersao24
{
    #region TIPO 4   REGISTRO  DETALHE NORMAL
    [FixedLengthRecord]

    // Campos do arquivo de importacão
    public class RetornoV24T4V003
    {
        [FieldFixedLength(1)]
        public int Type = 4;                                    // Tipo de Registro  [A]┈[1]┈[ ]┈Pos.1

        [FieldFixedLength(8), FieldAlign(AlignMode.Right, ' ')]
        public string InscricaoMunicipalTomador;                // Inscrição Municipal do Tomador [A]┈[8]┈[ ]┈Pos.2

        [FieldFixedLength(8), FieldAlign(AlignMode.Right, '0')]
        public string NumeroNFTS;                               // Número de NFTS    [A]┈[8]┈[0]┈Pos.10

        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicioPeriodo;                              // Data Início Período   [A]┈[8]┈[0]┈Pos.18

        [FieldFixedLength(5), FieldAlign(AlignMode.Left, ' ')]
        public string Serie;                                    // Série do Documento    [A]┈[5]┈[ ]┈Pos.26

        [FieldFixedLength(12), FieldAlign(AlignMode.Left, ' ')]
        public long Documento;                               // Número do Documento   [A]┈[12]┈[0]┈Pos.31

        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataServico;                                     // Data do Serviço   [A]┈[8]┈[ ]┈Pos.43

        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataQuitacaoGuiaNfts;                           // Data de Quitação da Guia [A]┈[8]┈[ ]┈Pos.51

        [FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
        public string ValorServico;                             // Valor do Serviço  [N]┈[15]┈[+/-]┈Pos.59

        [FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
        public string ValorDeducoes;                            // Valor das Deduções    [N]┈[15]┈[+/-]┈Pos.74

        [FieldFixedLength(5), FieldAlign(AlignMode.Left, '0')]
        public string CodigoServico;                             // Código do Serviço Tomado ou Intermediado [A]┈[5]┈[0]┈Pos.89

        [FieldFixedLength(4), FieldAlign(AlignMode.Left, ' ')]
        public string CodigoSubItem;                            // Código do Subitem da Lista  [A]┈[4]┈[ ]┈Pos.94

        [FieldFixedLength(4), FieldAlign(AlignMode.Left, ' ')]
        public string Aliquota;

        [FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
        public string ValorIss;                                 // Valor do ISS  [N]┈[15]┈[+/-]┈Pos.102

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public string ISSRetido;

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public int TipoCnpjCpfPrestador;

        [FieldFixedLength(14), FieldAlign(AlignMode.Left, ' ')]
        public string CnpjCpfPrestador;

        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string InscricaoMunicipal;                  // Inscrição Municipal do Prestador [A]┈[8]┈[ ]┈Pos.132

        [FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
        public string NomePrestador;

        [FieldFixedLength(3), FieldAlign(AlignMode.Left, ' ')]
        public string TipoEndereco;                             // Tipo do Endereço do Prestador [A]┈[3]┈[ ]┈Pos.315

        [FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
        public string EnderecoPrestador;                                // Endereço do Prestador [A]┈[50]┈[ ]┈Pos.318

        [FieldFixedLength(10), FieldAlign(AlignMode.Left, ' ')]
        public string NumeroEnderecoPrestador;          // Número do Endereço do Prestador [A]┈[10]┈[ ]┈Pos.368

        [FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
        public string ComplementoPrestador;

        [FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
        public string BairroPrestador;                                // Bairro do Prestador  [A]┈[30]┈[ ]┈Pos.408

        [FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
        public string CidadePrestador;                                // Cidade do Prestador  [A]┈[50]┈[ ]┈Pos.438

        [FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
        public string UFPrestador;                                           // UF do Prestador  [A]┈[2]┈[ ]┈Pos.488

        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string CEPPrestador;                                // CEP do Prestador [A]┈[8]┈[ ]┈Pos.490

        [FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
        public string EmailPrestador;                                // Email do Prestador [A]┈[75]┈[ ]┈Pos.498

        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string DataPagamento;

        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string NotaSubistituta;

        [FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
        public string ValorISSRecolhido;

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public int TipoCnpjCpfIntermediario;

        [FieldFixedLength(14), FieldAlign(AlignMode.Left, ' ')]
        public string CnpjCpfIntermediario;

        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string InscricaoMunicipalIntermediario;

        [FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
        public string NomeIntermediario;

        [FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
        public string ValorRepassePlanoSaude;

        [FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
        public string NumeroInscricaoObra;

        [FieldFixedLength(2), FieldAlign(AlignMode.Right, '0')]
        public string TipoDocumento = "02";               // Tipo de Documento  [A]┈[2]┈[ ]┈Pos.1

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public string RegimeTributacao = "0";

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public string TributacaoServico = "T";                  // Tributacao serviço  [A]┈[1]┈[ ]┈Pos.150

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public int TipoNFTS = 1;             // Tipo de NFTS  [A]┈[1]┈[ ]┈Pos.151

        [FieldFixedLength(1000), FieldAlign(AlignMode.Left, ' ')]
        public string DiscriminacaoServicos;

        [FieldFixedLength(200), FieldAlign(AlignMode.Left, ' ')]
        public string CampoReservado = "";

        [FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
        public string ChrFimdelinha = "/n";            // Fim da linha/n

    }
    #endregion
}
