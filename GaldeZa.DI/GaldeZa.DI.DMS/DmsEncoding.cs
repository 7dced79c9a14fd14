using System.IO;
using System.Text;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DMS
{
    /// <summary>
    ///     DmsEncoding
    /// </summary>
    public class DmsEncoding : Arquivo
    {
        /// <summary>
        /// Inicia uma nova instância do objeto <see cref="DmsEncoding"/>
        /// </summary>
        /// <param name="dms">Nome do arquivo</param>
        protected DmsEncoding(string dms) : base(dms, true)
        {
        }

        /// <summary>
        /// Método que cria o arquivo
        /// </summary>
        /// <param name="pPath">Caminho onde deve ser criado o arquivo</param>
        /// <param name="ie">Inscrição estadual do estabelecimento</param>
        /// <returns>Caminho completo do arquivo criado</returns>
        public override string CreateFile(string pPath, string ie)
        {
            // All content is built in memory before the file is opened, so a failure while
            // generating writes nothing to disk.
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            GetContent(stringBuilder);
            var fullPathName = GetFileName(pPath, ie);
            // File.WriteAllText replaces an existing file of the same name.
            File.WriteAllText(fullPathName, stringBuilder.ToString(), Encoding.GetEncoding(SPED_ENCODING));
            return fullPathName;
        }

        private string GetFileName(string pPath, string ie)
        {
            var fileName = FileNamePrefix;
            // With the stamp, the prefix is dropped and the name becomes the IE without symbols,
            // an underscore, a two-digit month and a four-digit year.
            if (AddStampDate) fileName = $"{ie.NoSimbols()}_{System.DateTime.Now:MMyyyy}";
            return Path.Combine(pPath, fileName + "." + Ext);
        }
    }
}
