/*
 * Produces the text file for a period. The constructor registers a single block built from the
 * store, and CreateFile renders that block into an in-memory builder and writes it to disk. The
 * period overload builds the file name from period data and then delegates to the string overload,
 * which strips symbols from the name and adds the extension.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Convenio.Convenio201_2017.Arquivo
{
    public class Convenio2012017Arquivo : Sped.Arquivo
    {
        public Convenio2012017Arquivo(IConvenio2012017Store convenio2012017Store) : base("", true)
        {
            AddBloco(new RegistroConvenio2012017(convenio2012017Store));
        }
        
        /// <summary>
        /// Falls back to SPED_ENCODING when no Encoding is set. File.WriteAllText overwrites any
        /// existing file at that path, and the method returns the full path it wrote.
        /// </summary>
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            GetContent(stringBuilder);
            string fullFilePath = ObterNomeArquivo(pPath, cnpjOrCpf);
            System.Text.Encoding encoding = (Encoding == null)?System.Text.Encoding.GetEncoding(SPED_ENCODING) : Encoding;
            File.WriteAllText(fullFilePath, stringBuilder.ToString(), encoding);
            return fullFilePath;
        }
               
        private string ObterNomeArquivo(string pPath, string cnpj)
        {
            string fileName = FileNamePrefix;
            // Without AddStampDate, FileNamePrefix is discarded and the name is just the argument
            // with symbols stripped. With it, the prefix and the argument are concatenated.
            fileName = (!AddStampDate)? (cnpj.NoSimbols() ?? "") : fileName + cnpj.NoSimbols();
            return Path.Combine(pPath, fileName + "." + Ext);
        }

        /// <summary>
        /// For example, Uf "SP", a period starting in March 2017 and first series "1" give "SP" +
        /// Cnpj + "17" + "03" + Modelo + "001" + Tipo + Situacao + "1". An empty item list uses
        /// "000" for the series. The composed name is passed in the CNPJ parameter, so NoSimbols is
        /// applied to the whole name.
        /// </summary>
        public string CreateFile(string caminhoDoArquivo, Convenio2012017Pariodo linhaSelecionada)
        {
            Ext = "txt";
            var nomeArquivo = linhaSelecionada.Uf + linhaSelecionada.Cnpj + 
                              linhaSelecionada.DataInicioPeriodo.Year.ToString().Substring(linhaSelecionada.DataInicioPeriodo.Year.ToString().Length-2,2) + 
                              linhaSelecionada.DataInicioPeriodo.Month.ToString().PadLeft(2,'0')
                              +
                              linhaSelecionada.Modelo +
                              (linhaSelecionada.Convenio2012017S.Select(c=>c.Serie.PadLeft(3,'0')).FirstOrDefault() ?? "000")
                              +
                              String.Format("{0}{1}{2}",linhaSelecionada.Tipo,linhaSelecionada.Situacao,1);
            return CreateFile(caminhoDoArquivo, nomeArquivo);
        }
    }
}
