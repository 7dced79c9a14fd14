/*
 * Defines the type-4 line of the version 28 NFTS file as a FileHelpers fixed-length record, whose
 * columns in declaration order sum to 1440 characters. Unlike the V24 records, it has no tomador
 * block, NFTS number or cancellation fields, and it puts the record type first. Most numeric
 * values are strings, right-aligned with zero fill. The class has no access modifier, so only code
 * in its own assembly can use it.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao28
{
    [FixedLengthRecord]
    class EnvioV28T4V001
    {
        /// <summary>
        /// As the first column, this field makes every written line start with "4" unless the
        /// caller changes the value.
        /// </summary>
        [FieldFixedLength(1)]
        public int TipoDeRegistro = 4;


        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string SerieDocumento;


        /// <summary>
        /// The field is an int, right-aligned with zero fill: 42 is written as "000000000042".
        /// </summary>
        [FieldFixedLength(12)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NumeroDocumento;


        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataPrestacaoServico;


        [FieldFixedLength(2)]
        [FieldAlign(AlignMode.Right, '0')]
        public string TipoDocumento = "02";


        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string SituacaoNFTS;


        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string TributacaoDoServico;


        /// <summary>
        /// The value is zero-filled on the left, so "150000" is written as "000000000150000".
        /// Because the field is a string, any decimal formatting must already be applied by the
        /// caller.
        /// </summary>
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string ValoresDosServicos;


        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string ValorDasDeducoes;


        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Left, ' ')]
        public int TipoDeNFTS = 1;


        [FieldFixedLength(5)]
        [FieldAlign(AlignMode.Right, '0')]
        public string CodigoDoServicoTomadoOuIntermediado;


        [FieldFixedLength(4)]
        [FieldAlign(AlignMode.Right, ' ')]
        public string CodigoDoSubitemDaLista;


        [FieldFixedLength(4)]
        [FieldAlign(AlignMode.Right, '0')]
        public string Aliquota;


        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '2')]
        public string ISSRetido;


        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public string IndicadorCPFouCNPJdoPrestador;


        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public string CPFouCNPJdoPrestador;


        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Right, ' ')]
        public string InscricaoMunicipalDoPrestador;


        [FieldFixedLength(75)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NomeRazaoSocialDoPrestador;


        [FieldFixedLength(3)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string TipoDoEnderecoDoPrestador;


        [FieldFixedLength(50)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EnderecoDoPrestador;


        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NumeroDoEnderecoDoPrestador;


        [FieldFixedLength(30)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string ComplementoDoEnderecoDoPrestador;


        [FieldFixedLength(30)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string BairroDoPrestador;


        [FieldFixedLength(50)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string CidadeDoPrestador;


        [FieldFixedLength(2)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string UFdoPrestador;


        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Right, ' ')]
        public string CEPdoPrestador;


        [FieldFixedLength(75)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string EmailDoPrestador;


        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public string RegimeDeTributacao;


        /// <summary>
        /// Unlike the DateTime columns, this date is a plain string. The caller supplies the eight
        /// characters, and nothing converts them; shorter text is space-filled on the right.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string DataDePagamentoDaNota;


        /// <summary>
        /// This is the last written column and fills positions 441 to 1440.
        /// </summary>
        [FieldFixedLength(1000)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string DiscriminacaoDosServicos = "/n";

        /// <summary>
        /// FieldHidden keeps this field out of both reading and writing, so it adds nothing to the
        /// 1440-character width.
        /// </summary>
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";

    }
}
