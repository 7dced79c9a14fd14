/*
 * Loads a report file embedded in this assembly as a manifest resource and returns its bytes in a
 * new MemoryStream positioned at the start.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using FastReport;
using FileHelpers;
using Obberel.Framework;

namespace GaldeZa.DI.Relatorios
{
    public class RelatorioServico
    {
        /// <summary>
        /// Matches resource names by substring, so exactly one resource name may contain the given
        /// text. For example, "Livro" matching both "X.Livro.frx" and "X.LivroSaidas.frx" throws
        /// the count error, and no match throws the not-found error.
        /// </summary>
        public MemoryStream ObterArquivoRelatorio(string nomeDoArquivo)
        {
            var nomeArquivo = Assembly.GetExecutingAssembly().GetManifestResourceNames()
                .Where(c => c.Contains(nomeDoArquivo)).ToList();

            if (!nomeArquivo.Any())
            {
                throw new Exception("Não foi encontrado arquivo com o nome [" + nomeDoArquivo + "]");
            }

            if (nomeArquivo.Count > 1)
            {
                throw new Exception($"Foi encontrado {nomeArquivo.Count} arquivos de recurso com o nome [{nomeDoArquivo}]");
            }

            var stream = Assembly
                .GetExecutingAssembly()
                .GetManifestResourceStream(nomeArquivo[0].ToString(CultureInfo.InvariantCulture));

            var br = new BinaryReader(stream);
            // Reads the whole resource into memory, so the returned stream is independent of the
            // resource stream and can be read from position zero.
            var memoria = new MemoryStream(br.ReadBytes(stream.Length.To<int>()));

            return memoria;
        }
    }
}
