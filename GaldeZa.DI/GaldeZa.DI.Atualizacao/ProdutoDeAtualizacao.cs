using System;
using Obberel.DI;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Um produto cujas atualizações são descritas em um manifesto próprio.
    /// </summary>
    public sealed class ProdutoDeAtualizacao
    {
        // Pasta onde os manifestos são publicados.
        private const string PASTA_DO_BLOB = "https://arquivos.example/addons/atualizacoes/";

        private readonly Func<DataBaseAdapter> _banco;
        private readonly bool _ehOPadrao;

        public ProdutoDeAtualizacao(
            string nome,
            string nomeDeExibicao,
            string arquivoDoManifesto,
            string pastaLocal,
            string categoriaNoJira,
            Func<DataBaseAdapter> banco,
            bool ehOPadrao = false)
        {
            // Only banco is checked; the other arguments may be null.
            if (banco == null)
                throw new ArgumentNullException(nameof(banco));

            Nome = nome;
            NomeDeExibicao = nomeDeExibicao;
            ArquivoDoManifesto = arquivoDoManifesto;
            PastaLocal = pastaLocal;
            CategoriaNoJira = categoriaNoJira;
            _banco = banco;
            _ehOPadrao = ehOPadrao;
        }

        /// <summary>Identificador no manifesto.</summary>
        public string Nome { get; private set; }

        public string NomeDeExibicao { get; private set; }

        /// <summary>Nome do arquivo .json publicado no blob.</summary>
        public string ArquivoDoManifesto { get; private set; }

        public string PastaLocal { get; private set; }

        /// <summary>
        /// Label do chamado no JIRA.
        /// </summary>
        public string CategoriaNoJira { get; private set; }

        /// <summary>
        /// Obtém a conexão na hora, a cada leitura.
        /// </summary>
        public DataBaseAdapter Banco
        {
            // Every read calls the factory again, so two reads can return different connections.
            get { return _banco(); }
        }

        public string UrlPadraoDoManifesto
        {
            // Plain concatenation. The folder already ends with '/', so ArquivoDoManifesto must
            // not start with one.
            get { return PASTA_DO_BLOB + ArquivoDoManifesto; }
        }

        /// <summary>
        /// Sem <paramref name="produto"/> informado, corresponde apenas o produto padrão.
        /// </summary>
        public bool Corresponde(string produto)
        {
            // A blank argument means "the default product". Otherwise the argument is trimmed but
            // Nome is not, and case is ignored.
            if (string.IsNullOrWhiteSpace(produto))
                return _ehOPadrao;

            return string.Equals(produto.Trim(), Nome, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Nome;
        }
    }
}
