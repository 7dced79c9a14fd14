/*
 * Describes one fixed-width line, as FileHelpers lays it out, for a service taken from a provider
 * resident in the country. Fields follow declaration order and each is padded to its width, giving
 * 426 characters per line. Fields without an alignment attribute are left-aligned and padded with
 * spaces; the marked ones are right-aligned and filled with zeros. EscrituracaoDesJundiai fills
 * one instance per source row and writes it beside the foreign-provider layout.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES.DES_Santana_SP.Arquivo;

namespace GaldeZa.DI.DES.DesJundiai.Arquivo.Registros.TomadorLayoutInterface
{
    [FixedLengthRecord]
    public class TomadoDePrestadorResidentePaisComNota
    {
        [FieldFixedLength(1)]
        public string Registro { get; set; }

        /// <summary>
        /// Right-aligned with zeros, so 123 is written as 0000000123.
        /// </summary>
        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NumeroNotaFiscalInicial { get; set; }

        [FieldFixedLength(10)]
        public string SerieNotaFiscal { get; set; }

        /// <summary>
        /// The dd/MM/yyyy pattern yields exactly ten characters, which matches the width.
        /// </summary>
        [FieldFixedLength(10)]
        [FieldConverter(ConverterKind.Date, "dd/MM/yyyy")]
        public DateTime DataEmissaoNotaFiscal { get; set; }

        [FieldFixedLength(1)]
        public int TipoNotaFiscal { get; set; }

        /// <summary>
        /// The amount text comes from MoneyConverter and is then zero-filled on the left up to
        /// twelve characters.
        /// </summary>
        [FieldFixedLength(12)]
        [FieldConverter(typeof (MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorNotaFiscal { get; set; }

        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Right, ' ')]
        public string ServicoPrestado { get; set; }

        [FieldFixedLength(1)]
        public int Prestador { get; set; }

        [FieldFixedLength(1)]
        public string PrestadorEstabelcidoNoMunicipio { get; set; }

        [FieldFixedLength(100)]
        public string RazaoSocialPrestador { get; set; }

        [FieldFixedLength(10)]
        public string InscricaoMunicipalPrestador { get; set; }

        [FieldFixedLength(2)]
        public string InscricaoMunicipal { get; set; }

        /// <summary>
        /// An eleven-digit value such as 12345678901 gets three leading zeros to reach 14
        /// characters: 00012345678901.
        /// </summary>
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public string CnpjOuCpfPrestador { get; set; }

        [FieldFixedLength(1)]
        public string PrestadorIsentoInscricaoEstadual { get; set; }

        [FieldFixedLength(15)]
        public string InscricaoEstadualPrestador { get; set; }

        [FieldFixedLength(8)]
        public string CepLogradouroPrestador { get; set; }

        [FieldFixedLength(5)]
        public string TipoLogradouroPrestador { get; set; }

        [FieldFixedLength(5)]
        public string TituloLogradouroPrestador { get; set; }

        [FieldFixedLength(50)]
        public string LogradouroPrestador { get; set; }

        [FieldFixedLength(40)]
        public string ComplementoLogradouroPrestador { get; set; }

        [FieldFixedLength(10)]
        public string NumeroLogradouroPrestador { get; set; }

        [FieldFixedLength(50)]
        public string BairroLogradourodoPrestador { get; set; }

        [FieldFixedLength(2)]
        public string EstadoLoradouroPrestador { get; set; }

        [FieldFixedLength(50)]
        public string CidadeLogradouro { get; set; }

        [FieldFixedLength(1)]
        public string LocalPrestacaoServico { get; set; }

        [FieldFixedLength(1)]
        public string PrestadorOptante { get; set; }

        /// <summary>
        /// There is no alignment attribute, so the number is left-aligned and space-padded within
        /// six characters.
        /// </summary>
        [FieldFixedLength(6)]
        public int AliquotaSimplesNacional { get; set; }
    }
}
