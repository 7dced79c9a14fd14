/*
 * Loads one resource embedded in the executing assembly, picked by a substring of its manifest
 * name, and returns its bytes as a new in-memory stream.
 */
using System.IO;
using System.Reflection;
using Obberel.Framework;
using System;
using System.Globalization;
using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes.Relatorios
{
    public class RelatorioServico
    {
        public MemoryStream ObterArquivoRelatorio(string nomeDoArquivo) {
            // Matching uses Contains, so a partial name selects any resource whose full manifest
            // name includes it.
            var arquivoGravado = Assembly.GetExecutingAssembly().GetManifestResourceNames()
                .Where(c => c.Contains(nomeDoArquivo)).ToList();

            if (!arquivoGravado.Any())
                throw new Exception($"Não foi encontrado arquivo com o nome [{nomeDoArquivo}]");
            if (arquivoGravado.Count > 1)
                throw new Exception($"Foi encontrado {arquivoGravado.Count} arquivos de recurso com o nome [{nomeDoArquivo}]");

            var resourcesStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                arquivoGravado[0].ToString(CultureInfo.InvariantCulture));

            // The whole resource is read in one ReadBytes call sized by its Length, so the
            // returned stream holds a copy positioned at zero.
            var arquivo = new MemoryStream(new BinaryReader(resourcesStream).ReadBytes(resourcesStream.Length.To<int>()));

            return arquivo;
        }
    }
}
