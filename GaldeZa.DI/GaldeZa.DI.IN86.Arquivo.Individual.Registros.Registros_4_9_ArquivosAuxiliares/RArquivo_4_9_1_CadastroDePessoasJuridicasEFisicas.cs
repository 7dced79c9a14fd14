/*
 * Writes the 4.9.1 participant register. For each item in one IN86Apuracao collection, it copies
 * the update date, identifiers, name and address fields into this object, then writes the object
 * as a line through EscreverLinha. The string widths passed to the converters fix each column's
 * size, and columns appear in property declaration order.
 */
using FileHelpers;
using System;
using GaldeZa.DI.IN86.Arquivo;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_9_ArquivosAuxiliares
{
    [DelimitedRecord("")]
    public class RArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas : ArquivoIN86<RArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas>
    {
        /// <summary>
        /// Hidden from the FileHelpers layout and set only by the IN86Apuracao constructor.
        /// </summary>
        [FieldHidden]
        private IN86Apuracao _iN86Apuracao;

        public RArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas()
        {
        }

        /// <summary>
        /// Needed before Escrever, which enumerates the collection held by this argument.
        /// </summary>
        public RArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDeAtualizacao { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CodigoDoParticipante { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjCpf { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string InscricaoEstadual { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string InscricaoMunicipal { get; set; }

        [FieldConverter(typeof(StringConverter), 70)]
        public string NomeOuRazaoSocial { get; set; }

        [FieldConverter(typeof(StringConverter), 60)]
        public string Endereco { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]
        public string Bairro { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]
        public string Municipio { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string UnidadeDaFederacao { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]
        public string Pais { get; set; }

        [FieldConverter(typeof(StringConverter), 8)]
        public string Cep { get; set; }

        /// <summary>
        /// Writes one line per registered participant in enumeration order. An empty collection
        /// leaves the file untouched by this method.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _iN86Apuracao.Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas)
            {
                DataDeAtualizacao = item.DataDeAtualizacao;
                CodigoDoParticipante = item.CodigoDoParticipante;
                CnpjCpf = item.CnpjCpf;
                InscricaoEstadual = item.InscricaoEstadual;
                InscricaoMunicipal = item.InscricaoMunicipal;
                NomeOuRazaoSocial = item.NomeOuRazaoSocial;
                Endereco = item.Endereco;
                Bairro = item.Bairro;
                Municipio = item.Municipio;
                UnidadeDaFederacao = item.UnidadeDaFederacao;
                Pais = item.Pais;
                Cep = item.Cep;
                // Every one of the twelve columns is reassigned above, so no value carries over
                // from the previous participant.
                this.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
