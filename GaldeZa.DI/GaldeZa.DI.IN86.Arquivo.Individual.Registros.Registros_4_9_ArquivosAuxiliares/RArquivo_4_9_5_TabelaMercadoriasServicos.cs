/*
 * Writes the 4.9.5 table: for each item in one IN86Apuracao collection, it copies the update date,
 * product code and description into this object and writes it as a line through EscreverLinha.
 */
using FileHelpers;
using System;
using GaldeZa.DI.IN86.Arquivo;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_9_ArquivosAuxiliares
{
    [DelimitedRecord("")]
    public class RArquivo_4_9_5_TabelaMercadoriasServicos : ArquivoIN86<RArquivo_4_9_5_TabelaMercadoriasServicos>
    {
        [FieldHidden]
        private IN86Apuracao _iN86Apuracao;

        public RArquivo_4_9_5_TabelaMercadoriasServicos()
        {
        }

        public RArquivo_4_9_5_TabelaMercadoriasServicos(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDeAtualizacao { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]
        public string CodigoDoProduto { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]
        public string Descricao { get; set; }

        /// <summary>
        /// Iterates the source in order and writes nothing when it is empty. This needs the
        /// IN86Apuracao constructor, since the parameterless one leaves the source null.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _iN86Apuracao.Arquivos_4_9_5_TabelaMercadoriasServicos)
            {
                DataDeAtualizacao = item.DataDeAtualizacao;
                CodigoDoProduto = item.CodigoDoProduto;
                Descricao = item.Descricao;
                this.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
