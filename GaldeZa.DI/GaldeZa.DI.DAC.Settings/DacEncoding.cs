/*
 * Writes the DAC text file: the content gathered into a Sped string builder gets CRLF line
 * endings, is saved as UTF-8 without a byte-order mark, and the written path is returned.
 */
using System;
using System.IO;
using System.Text;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Settings
{
    public class DacEncoding : Arquivo
    {
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            var sb = new StringBuilderSped(new StringBuilder());
            GetContent(sb);
            var filePath = Path.Combine(pPath, cnpjOrCpf);
            var fileName = GetFileName(filePath);
            // Existing CRLF pairs are removed first, then each bare LF becomes CRLF, so A\r\nB\nC
            // ends up as AB\r\nC.
            var bufferText = sb.ToString().Replace("\r\n", string.Empty);
            bufferText = bufferText.Replace("\n", "\r\n");

            File.WriteAllText(fileName, bufferText, new UTF8Encoding(false));
            return fileName;
        }

        private string GetFileName(string pPath)
        {
            var arquivo = pPath;

            if (AddStampDate)
            {
                arquivo = $"{arquivo}";
            }

            return Path.Combine(pPath, $"{arquivo}.DAC");
        }

        protected DacEncoding(string arquivo) : base(arquivo, true)
        {
        }
    }
}
