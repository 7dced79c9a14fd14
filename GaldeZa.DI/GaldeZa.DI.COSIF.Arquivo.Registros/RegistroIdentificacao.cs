/*
 * Lays out a fixed-width record that starts with #A1 and uses an empty delimiter. FileHelpers
 * writes its fields in declaration order, each sized by its converter, so 3+4+8+14+6+1+35 gives 71
 * characters. Escrever copies values from the parameters into the fields and then writes the line.
 */
using FileHelpers;
using System;
using TaxOne.Tipos;
using GaldeZa.DI.COSIF.Arquivo.Registros.Converter;
using GaldeZa.DI.COSIF.Dominio;

namespace GaldeZa.DI.COSIF.Arquivo.Registros
{
    [DelimitedRecord("")]
    public class RegistroIdentificacao : RegistroBacenCOSIF<RegistroIdentificacao>, IRegistroCosif
    {
        public RegistroIdentificacao(ParametrosBacenCOSIF parametros)
        {
            _parametros = parametros;
        }
        /// <summary>
        /// Escrever needs parameters, and only the other constructor supplies them.
        /// </summary>
        public RegistroIdentificacao() { }

        [FieldHidden]
        private ParametrosBacenCOSIF _parametros;

        [FieldConverter(typeof(StringConverter), 3)]
        public string IdentificacaoRegistro { get; set; } = "#A1";

        [FieldConverter(typeof(IntConverter), 4)]
        public int CodigoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 8)]
        public string Cnpj_id_bacen { get; set; }

        /// <summary>
        /// The fillers are never assigned, so StringConverter writes them as spaces.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 14)]
        public string Filler1 { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataBaseDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string TipoRemessa { get; set; }

        [FieldConverter(typeof(StringConverter), 35)]
        public string Filler2 { get; set; }

        public override void Escrever(string nomeArquivo)
        {
            CodigoDocumento = _parametros.ObterTipoRegistro();
            Cnpj_id_bacen = _parametros.CosifApuracao.CNPJ.NoSimbols();
            DataBaseDocumento = _parametros.CosifApuracao.DataFinal;
            TipoRemessa = _parametros.CosifApuracao.TipoRemessa;
            // This runs after the assignments because the line is built from the current property
            // values.
            EscreverLinha(nomeArquivo, this);
        }
    }
}
