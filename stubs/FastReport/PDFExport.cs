// Substituto do FastReport .NET (exportação em PDF): escreve um PDF simples, em texto, com as
// linhas que Report.Prepare montou. Não é o desenho do layout .frx, que só o FastReport faz.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FastReport.Export
{
    public abstract class ExportBase
    {
        /// <summary>
        /// Kept but never acted on in this stub, unlike FastReport, which opens the exported file
        /// when it is true.
        /// </summary>
        public bool OpenAfterExport { get; set; }

        public void Export(Report report, string fileName)
        {
            using (var arquivo = File.Create(fileName))
                Export(report, arquivo);
        }

        public abstract void Export(Report report, Stream stream);

        public void Clear()
        {
        }
    }
}

namespace FastReport.Export.Pdf
{
    public class PDFExport : ExportBase
    {
        private const int LinhasPorPagina = 60;

        public override void Export(Report report, Stream stream)
        {
            var texto = Encoding.GetEncoding(1252);
            // Every 60 lines of the prepared text become one page of 8-point Courier, unlike
            // FastReport, which draws the pages laid out by the .frx. For example, 130 lines give
            // three pages.
            var paginas = report.Paginas.Select((l, i) => new { l, i }).GroupBy(x => x.i / LinhasPorPagina, x => x.l).ToList();
            var objetos = new List<byte[]>();
            int primeiraPagina = 4;
            var filhas = string.Join(" ", Enumerable.Range(0, System.Math.Max(1, paginas.Count)).Select(i => $"{primeiraPagina + 2 * i} 0 R"));
            objetos.Add(texto.GetBytes("<< /Type /Catalog /Pages 2 0 R >>"));
            objetos.Add(texto.GetBytes($"<< /Type /Pages /Kids [{filhas}] /Count {System.Math.Max(1, paginas.Count)} >>"));
            objetos.Add(texto.GetBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"));
            foreach (var pagina in paginas.Count == 0 ? new List<IEnumerable<string>> { new string[0] } : paginas.Cast<IEnumerable<string>>().ToList())
            {
                var conteudo = new StringBuilder("BT /F1 8 Tf 30 810 Td 12 TL\n");
                foreach (var linha in pagina)
                    conteudo.Append('(').Append(linha.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
                conteudo.Append("ET");
                var fluxo = texto.GetBytes(conteudo.ToString());
                objetos.Add(texto.GetBytes($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objetos.Count + 2} 0 R >>"));
                objetos.Add(texto.GetBytes($"<< /Length {fluxo.Length} >>\nstream\n").Concat(fluxo).Concat(texto.GetBytes("\nendstream")).ToArray());
            }

            var saida = new MemoryStream();
            void Escrever(string s) { var b = texto.GetBytes(s); saida.Write(b, 0, b.Length); }
            Escrever("%PDF-1.4\n");
            var posicoes = new List<long>();
            for (int i = 0; i < objetos.Count; i++)
            {
                posicoes.Add(saida.Position);
                Escrever($"{i + 1} 0 obj\n");
                saida.Write(objetos[i], 0, objetos[i].Length);
                Escrever("\nendobj\n");
            }
            var xref = saida.Position;
            Escrever($"xref\n0 {objetos.Count + 1}\n0000000000 65535 f \n");
            foreach (var p in posicoes)
                Escrever($"{p:D10} 00000 n \n");
            Escrever($"trailer\n<< /Size {objetos.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            saida.Position = 0;
            saida.CopyTo(stream);
        }
    }
}
