using System.Data;
using System.IO;
using System.Text;

namespace GaldeZa.DI.Script
{
    /// <summary>Grava o arquivo que uma procedure devolve: uma linha do arquivo por linha do resultado, da coluna do conteúdo.</summary>
    public static class StreamWrite
    {
        public static bool SaveFile(DataTable resultado, string colunaConteudo, string arquivo)
        {
            using (var escritor = new StreamWriter(arquivo, false, Encoding.GetEncoding("iso-8859-1")))
                foreach (DataRow linha in resultado.Rows)
                    escritor.WriteLine(linha[colunaConteudo]);
            return true;
        }
    }
}
