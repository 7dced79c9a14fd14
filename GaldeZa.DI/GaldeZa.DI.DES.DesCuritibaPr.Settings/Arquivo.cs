/*
 * Keeps an ordered list of blocks, renders them into one text buffer and writes the buffer to
 * disk. Subclasses register their blocks with AddBloco in their constructors. CreateFile runs
 * GetContent, which appends each block in list order and then a final line break. It then builds
 * the path with GetFileName, writes the text as UTF-8 and returns the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public class Arquivo : IArquivo
    {
        protected const string SPED_ENCODING = "UTF-8";
        public IList<IBlocoArquivo> Blocos { get; set; }

        public char Delimiter
        {
            get { return '|'; }
        }

        public char NewLine
        {
            get { return '\n'; }
        }
        public string FileNamePrefix { get; }
        public bool AddStampDate { get; set; }
        public string Ext { get; set; }

        protected Arquivo(string preffix, bool addStampDate = true)
        {
            FileNamePrefix = preffix;
            AddStampDate = addStampDate;
            Blocos = new List<IBlocoArquivo>();
            Ext = "txt";
        }

        public virtual string CreateFile(string pPath, string cnpjOrCpf)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            GetContent(stringBuilder);
            var fullPathFileName = GetFileName(pPath, cnpjOrCpf);
            File.WriteAllText(fullPathFileName, stringBuilder.ToString(), Encoding.GetEncoding(SPED_ENCODING));
            return fullPathFileName;
        }

        protected string GetFileName(string pPath, string cnpj)
        {
            var fileName = FileNamePrefix;
            fileName = !AddStampDate ? cnpj.NoSimbols() ?? "" : $"{fileName}_{cnpj.NoSimbols()}_{DateTime.Now:yyyyMMdd_HHmmss}";
            // Ext is appended after a dot, so it is set without one.
            return Path.Combine(pPath, fileName + "." + Ext);
        }

        public void GetContent(IStringBuilder sb)
        {
            foreach (var bloco in Blocos)
            {
                bloco.AppendBlock(sb);
            }

            sb.AppendLine();
        }

        protected T AddBloco<T>(T bloco)
            where T : IBlocoArquivo
        {
            this.Blocos.Add(bloco);
            return bloco;
        }

        /// <summary>
        /// The constructor does not set TipoArquivo or Registros, so both stay null until assigned.
        /// </summary>
        public string TipoArquivo { get; set; }
        public IList<IRegistro> Registros { get; set; }
    }
}
