/*
 * Writes the assembled registers to disk as UTF-8 text and normalises line breaks along the way.
 */
using System;
using System.IO;
using System.Text;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA.Settings
{
    public class DmaEncoding : Arquivo
    {
        protected DmaEncoding(string arquivo) : base(arquivo, true)
        {
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            GetContent(stringBuilder);
            var fileNameComplete = GetFileName(pPath);
            // Strips every Environment.NewLine, then turns each remaining "\n" into one. On
            // Windows, the text "A\r\nB\nC" becomes "AB\nC" and then "AB\r\nC".
            var strArquivo = stringBuilder.ToString().Replace(Environment.NewLine, string.Empty);
            strArquivo = strArquivo.Replace("\n", Environment.NewLine);
            // UTF8Encoding(false) writes no byte-order mark.
            File.WriteAllText(fileNameComplete, strArquivo, new UTF8Encoding(false));
            return fileNameComplete;
        }

        private string GetFileName(string pPath)
        {
            var fileName = FileNamePrefix;

            if (AddStampDate)
                fileName = string.Format("{0}", fileName);

            return Path.Combine(pPath, string.Format("{0}.{1}", fileName, Ext));
        }
    }
}
