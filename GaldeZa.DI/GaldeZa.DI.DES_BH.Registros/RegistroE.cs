/*
 * Describes one pipe-delimited line read or written with FileHelpers, where each public field, in
 * declaration order, maps to the next column between '|' separators. Dates use FileHelpers' date
 * converter with explicit formats, and the money and rate columns use DecimalConverter.
 * SituacaoDocumento is read as an integer, and every other column stays as text. Columns such as
 * TipoNegocio and SimplesNacional share names with the lookup classes but are plain strings here.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES_BH.Converters;

namespace GaldeZa.DI.DES_BH.Registros
{
    /// <summary>
    /// Field order is column order, so inserting, removing or reordering a field shifts every later
    /// column. The number of fields must also match the number of columns on each line.
    /// </summary>
    [DelimitedRecord("|")]

    public class RegistroE
    {
        public string         TipoDoRegistro;

        /// <summary>
        /// Expects the day, month and four-digit year as eight digits with no separators; text in
        /// any other shape fails conversion.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime       DataDeEmissao;

        public string         CodTribMunicipio;
        public string         CodSubitem;
        public string         ModeloDocumento;
        public string         SerieDocumento;
        public string         SubserieDocumento;
        public string         TipoNegocio;
        public string         ExigibilidadeISS;
        public string         LocalIncidencia;        
        public string         RegimeTributacao;
        public string         TipoRecolhimentoISS;
        public string         NumeroDocumento;
        public string         NumeroFinal;

        /// <summary>
        /// Parsed by the custom DecimalConverter rather than FileHelpers' built-in decimal
        /// handling.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal        ValorBruto;

        [FieldConverter(typeof(DecimalConverter))]
        public decimal        ValorServico;

        [FieldConverter(typeof(DecimalConverter))]
        public decimal        Aliquota;

        public int            SituacaoDocumento;
        public string         SimplesNacional;
        public string         InscricaoMunicipal;
        public string         CNPJ;
        public string         CPF;
        public string         Nome;
        public string         Logradouro;
        public string         NumeroImovel;
        public string         Complemento;
        public string         Bairro;
        public string         Cidade;
        public string         Pais;
        public string         CEP;
        public string         Telefone;
        public string         Email;
        public string         InscricaoMunicipalTerceiro;
        public string         CNPJTerceiro;
        public string         CPFTerceiro;
        public string         NomeTerceiro;
        public string         LogradouroTerceiro;
        public string         NumeroTerceiro;
        public string         ComplementoTerceiro;
        public string         BairroTerceiro;
        public string         CidadeTerceiro;
        public string         PaisTerceiro;
        public string         CEPTerceiro;
        public string         TelefoneTerceiro;
        public string         EmailTerceiro;
        public string         LocalPrestacao;
        public string         PaisPrestacao;
        public string         DescricaoEvento;

        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime       DataEvento;

        /// <summary>
        /// Holds only a month and a year; because the pattern has no day, parsing yields the first
        /// day of that month, so after a read DataCompetencia always has day 1.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "MMyyyy")]
        public DateTime       DataCompetencia;

        /// <summary>
        /// Nullable, so a line whose cancellation column is empty can still be read with no
        /// cancellation date.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime?       DataCancelamento;

        public string         MotivoCancelamento;
        public string         OutroMotivoCancelamento;
        public string         NumeroNotaSubstituida;
    }
}
