using FileHelpers;
using System;

namespace GaldeZa.DI.NFTS.EnvioVersao28
{
    /// <summary>
    /// Fields are written in declaration order, each padded to its width, for a line of 1664
    /// characters. Positions below are counted from that order.
    /// </summary>
    [FixedLengthRecord]
    internal class EnvioV28T4V002
    {
        [FieldFixedLength(1)]
        public int TipodeRegistro = 4;                                     // Tipo de Registro [A] [1]

        [FieldFixedLength(5), FieldAlign(AlignMode.Left, ' ')]
        public string SerieDocumento;                                  // Série do Documento [A]┈[5]┈[ ] Obrigatório

        /// <summary>
        /// Int with zero fill on the left: 123 is written as "000000000123".
        /// </summary>
        [FieldFixedLength(12), FieldAlign(AlignMode.Right, '0')]
        public int NumeroDocumento;                                // Número do Documento    [A]┈[12]┈[ ] Obrigatório

        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataPrestacaoServico;                          // Data da Prestação de Serviço   [A]┈[8]┈[ ] Obrigatório

        /// <summary>
        /// The zero fill is left-aligned. The default "02" fills both characters, while a single
        /// "3" would be written as "30".
        /// </summary>
        [FieldFixedLength(2), FieldAlign(AlignMode.Left, '0')]
        public string TipoDocumento = "02";                               // Tipo de Documento  [A]┈[2]┈[ ]┈Pos.1

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
        public int TipoDeNFTS = 1;                                          // Tipo de NFTS  [A]┈[1]┈[ ]┈Pos.151

        /// <summary>
        /// Right-aligned with a space, so an empty string is written as one space.
        /// </summary>
        [FieldFixedLength(1), FieldAlign(AlignMode.Right, ' ')]
        public string SituacaoNFTS;                                     // Situação NFTS [A]┈[1]┈[ ] Obrigatório

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')] 
        public string TributacaoDoServico;                                  // Tributacao serviço  [A]┈[1]┈[ ]┈Pos.150

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValoresDosServicos;                                     // Valor do Serviço  [N]┈[15]┈[+/-]┈Pos.59

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValorDasDeducoes;                                    // Valor das Deduções  [N]┈[15]┈[+/-]┈Pos.74

        [FieldFixedLength(5), FieldAlign(AlignMode.Right, '0')]
        public string CodigoDoServicoTomadoOuIntermediado;       // Código do Serviço Tomado ou Intermediado [A]┈[5]┈[0]┈Pos.89

        [FieldFixedLength(4), FieldAlign(AlignMode.Right, ' ')]
        public string CodigoDoSubitemDaLista;                               // Código do Subitem da Lista  [A]┈[4]┈[ ]┈Pos.94

        [FieldFixedLength(4), FieldAlign(AlignMode.Right, '0')]
        public string Aliquota;

        /// <summary>
        /// The pad character is '2', so an empty string is written as "2".
        /// </summary>
        [FieldFixedLength(1), FieldAlign(AlignMode.Right, '2')]
        public string ISSRetido;                                    // ISS Retido [A]┈[1]┈[ ]    Obrigatorio

        [FieldFixedLength(1), FieldAlign(AlignMode.Right, '0')]
        public string IndicadorCPFouCNPJdoPrestador;            // Indicador de CPF ou CNPJ do prestador [N]┈[1]┈[0]┈Baseado na tabela 1.4

        /// <summary>
        /// An 11-digit CPF gets three leading zeros. A 14-digit CNPJ fills the field.
        /// </summary>
        [FieldFixedLength(14), FieldAlign(AlignMode.Right, '0')]
        public string CPFouCNPJdoPrestador;                         // CPF ou CNPJ do Prestador [N]┈[14]┈[0]

        [FieldFixedLength(8), FieldAlign(AlignMode.Right, ' ')]
        public string InscricaoMunicipalDoPrestador;                            // Inscrição Municipal do Prestador [A]┈[8]┈[ ]┈Pos.132

        [FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
        public string NomeRazaoSocialDoPrestador;                            // Nome/Razão Social do Prestador [A]┈[75]┈[ ]┈Pos.140

        [FieldFixedLength(3), FieldAlign(AlignMode.Left, ' ')]
        public string TipoDoEnderecoDoPrestador;                             // Tipo do Endereço do Prestador [A]┈[3]┈[ ]┈Pos.315

        [FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
        public string EnderecoDoPrestador;                                // Endereço do Prestador [A]┈[50]┈[ ]┈Pos.318

        [FieldFixedLength(10), FieldAlign(AlignMode.Left, ' ')]
        public string NumeroDoEnderecoDoPrestador;          // Número do Endereço do Prestador [A]┈[10]┈[ ]┈Pos.368

        [FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
        public string ComplementoDoEnderecoDoPrestador;

        [FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
        public string BairroDoPrestador;                                // Bairro do Prestador  [A]┈[30]┈[ ]┈Pos.408

        [FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
        public string CidadeDoPrestador;                                // Cidade do Prestador  [A]┈[50]┈[ ]┈Pos.438

        [FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
        public string UFdoPrestador;                                           // UF do Prestador  [A]┈[2]┈[ ]┈Pos.488

        [FieldFixedLength(8), FieldAlign(AlignMode.Right, ' ')]
        public string CEPdoPrestador;                                // CEP do Prestador [A]┈[8]┈[ ]┈Pos.490

        [FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
        public string EmailDoPrestador;                                // Email do Prestador [A]┈[75]┈[ ]┈Pos.498

        /// <summary>
        /// The pad character is '0', so an empty string is written as "0".
        /// </summary>
        [FieldFixedLength(1), FieldAlign(AlignMode.Right, '0')]
        public string RegimeDeTributacao;                                     // Regime de Tributação  [A]┈[1]┈[ ]┈Pos.151

        /// <summary>
        /// This date is a string, so the caller formats it. An empty string becomes eight spaces,
        /// occupying positions 433 to 440.
        /// </summary>
        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string DataDePagamentoDaNota;

        /// <summary>
        /// This field and NumeroInscricaoDaObra take 12 characters each, at positions 441 to 452
        /// and 453 to 464.
        /// </summary>
        [FieldFixedLength(12), FieldAlign(AlignMode.Left, ' ')]
        public string CadastroEspecificoDoInss;

        [FieldFixedLength(12), FieldAlign(AlignMode.Left, ' ')]
        public string NumeroInscricaoDaObra;

        /// <summary>
        /// Occupies positions 465 to 664. An empty string is written as 200 spaces.
        /// </summary>
        [FieldFixedLength(200), FieldAlign(AlignMode.Left, ' ')]
        public string CampoReservado;

        /// <summary>
        /// Occupies positions 665 to 1664, the end of the line.
        /// </summary>
        [FieldFixedLength(1000), FieldAlign(AlignMode.Left, ' ')]
        public string DiscriminacaoDosServicos;

        [FieldHidden]
        public string ChrFimdelinha = "\r\n";                   // Fim da linha (CR LF): o engine o escreve ao fim de cada registro

      
    }
}
