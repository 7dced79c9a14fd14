/*
 * Maps one pipe-delimited line through FileHelpers, taking columns in field declaration order.
 * Both dates use the ddMMyyyy pattern, the money and rate columns use DecimalConverter, and all
 * remaining columns, DataEvento included, stay as text. Its layout resembles RegistroE's but has
 * different columns in a different order, so lines of one layout do not line up with the other's
 * fields.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES_BH.Converters;

namespace GaldeZa.DI.DES_BH.Registros
{
    [DelimitedRecord("|")]
    public class RegistroR
    {
        public string            TipoRegistro;

        /// <summary>
        /// Nullable, so an empty payment-date column can be read as no date, whereas DataEmissao
        /// below is a plain DateTime.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime?         DataPagamento;

        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime          DataEmissao;
    
        public string            ModeloDocumento;
        public string            SerieDocumento;
        public string            SubserieDocumento;
        public string            SituacaoEspecialResp;
        public string            MotivoNaoRetencao;
        public string            LocalIncidencia;
        public string            TipoRecolhimento; 
        public string            NumeroDocumento;
        
        /// <summary>
        /// ValorBruto, ValorServico and Aliquota all pass through DecimalConverter.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal           ValorBruto;

        [FieldConverter(typeof(DecimalConverter))]
        public decimal           ValorServico;

        [FieldConverter(typeof(DecimalConverter))]
        public decimal           Aliquota;

        public string            SimplesNacional;
        public string            InscricaoMunicipal;
        public string            CNPJ;
        public string            CPF;
        public string            NomePrestador;
        public string            Logradouro;
        public string            Numero;
        public string            Complemento;
        public string            Bairro;
        public string            Cidade;
        public string            Pais;
        public string            CEP;
        public string            Telefone;
        public string            Email;
        public string            InscricaoMunicipalTomador;
        public string            CNPJTomador;
        public string            CPFTomador;
        public string            NomeTomador;
        public string            LogradouroTomador;
        public string            NumeroTomador;
        public string            ComplementoTomador;
        public string            BairroTomador;
        public string            CidadeTomador;
        public string            PaisTomador;
        public string            CEPTomador;
        public string            TelefoneTomador;
        public string            EmailTomador;
        public string            LocalPrestacao;
        public string            PaisPrestacao;
        public string            DescricaoEvento;        
        /// <summary>
        /// Kept as a raw string, unlike RegistroE's DataEvento, so no date format is checked on
        /// read and the value is passed on exactly as it appears in the column.
        /// </summary>
        public string            DataEvento;
    }
}
