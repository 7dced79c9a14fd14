/*
 * Writes the 4.9.4 table: for each item in one IN86Apuracao collection, it copies the update date,
 * a code and a description into this object and writes it as a line through EscreverLinha.
 */
using FileHelpers;
using System;
using GaldeZa.DI.IN86.Arquivo;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_9_ArquivosAuxiliares
{
    [DelimitedRecord("")]
    public class RArquivo_4_9_4_TabelaNaturezaOperacao : ArquivoIN86<RArquivo_4_9_4_TabelaNaturezaOperacao>
    {
        /// <summary>
        /// Hidden from the layout; it is the collection source for Escrever.
        /// </summary>
        [FieldHidden]
        private IN86Apuracao _iN86Apuracao;

        public RArquivo_4_9_4_TabelaNaturezaOperacao()
        {
        }

        public RArquivo_4_9_4_TabelaNaturezaOperacao(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDeAtualizacao { get; set; }

        [FieldConverter(typeof(StringConverter), 6)]
        public string CodigoNaturezaDaOperacao { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]
        public string Descricao { get; set; }


        /// <summary>
        /// One line per item. The instance is reused, so all three columns are reassigned on each
        /// pass.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _iN86Apuracao.Arquivos_4_9_4_TabelaNaturezaOperacao)
            {
                DataDeAtualizacao = item.DataDeAtualizacao;
                CodigoNaturezaDaOperacao = item.CodigoNaturezaDaOperacao;
                Descricao = item.Descricao;
                this.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
