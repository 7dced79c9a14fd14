/*
 * Base for the fixed-width REST record classes: each subclass is its own FileHelpers record type,
 * fills its properties and appends itself as one line through an engine built for that type.
 */
using FileHelpers;
using System.IO;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo.Individual.Registros
{
    public abstract class ArquivoREST<T> : IArquivoREST
        where T : class
    {
        [FieldHidden]
        private FileHelperEngine<T> _engine;

        public ArquivoREST()
        {
            _engine = new FileHelperEngine<T>();
        }

        /// <summary>
        /// AppendToFile adds to any existing file, so a fresh output needs RemoverArquivoCasoExista
        /// first.
        /// </summary>
        protected void EscreverLinha(string file, T record) => _engine.AppendToFile(file, record);

        public object[] ObterDadosArquivo(string nomeArquivo)
        {
            object[] res = _engine.ReadFile(nomeArquivo);
            return res;
        }

        public string ObterNomeArquivo(string caminho, string nomeArquivo)
        {
            return Path.Combine(caminho, nomeArquivo ?? "");
        }

        public void RemoverArquivoCasoExista(string caminho)
        {
            if (File.Exists(caminho))
            {
                File.Delete(caminho);
            }
        }

        public abstract void Escrever(string nomeArquivo);
    }
}
