using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Arquivo de uma declaração: os blocos na ordem, escritos num arquivo de texto do diretório
    /// informado, com o nome pelo prefixo, o CNPJ ou CPF só com os dígitos e, se pedido, a data e hora da geração.
    /// </summary>
    public abstract class Arquivo : IArquivo
    {
        public const string SPED_ENCODING = "ISO-8859-1";

        protected Arquivo(string fileNamePrefix, bool addStampDate = false)
        {
            FileNamePrefix = fileNamePrefix;
            AddStampDate = addStampDate;
            Blocos = new List<IBlocoArquivo>();
            Registros = new List<IRegistro>();
            Ext = "txt";
        }

        public char Delimiter => '|';

        public char NewLine => '\n';

        public string FileNamePrefix { get; }

        public bool AddStampDate { get; set; }

        public IList<IBlocoArquivo> Blocos { get; set; }

        public string Ext { get; set; }

        public string TipoArquivo { get; set; }

        public IList<IRegistro> Registros { get; set; }

        /// <summary>A codificação do arquivo: ISO-8859-1, salvo onde a declaração pede outra (DES-IF em UTF-8).</summary>
        public Encoding Encoding { get; set; } = Encoding.GetEncoding(SPED_ENCODING);

        protected T AddBloco<T>(T bloco) where T : IBlocoArquivo
        {
            Blocos.Add(bloco);
            return bloco;
        }

        public virtual string CreateFile(string pPath, string cnpjOuCpf)
        {
            var fileName = GetFileName(pPath, cnpjOuCpf);

            using (var writer = new StreamWriter(fileName, false, Encoding))
                GetContent(new StringBuilderSpedWriter(writer));

            return fileName;
        }

        protected string GetFileName(string pPath, string cnpjOuCpf)
        {
            var nome = FileNamePrefix;

            if (!string.IsNullOrEmpty(cnpjOuCpf))
                nome += "_" + cnpjOuCpf.NoSimbols();

            if (AddStampDate)
                nome += "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            return Path.Combine(pPath, nome + "." + Ext);
        }

        protected void GetContent(IStringBuilder stringBuilder)
        {
            foreach (var bloco in Blocos)
                bloco.AppendBlock(stringBuilder);
        }
    }
}
