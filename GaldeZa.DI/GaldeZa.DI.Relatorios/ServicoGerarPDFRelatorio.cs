/*
 * Turns a FastReport layout plus named data collections into a PDF by printing through the
 * "Microsoft Print to PDF" printer straight to a file, then opens the result with the shell. If no
 * target path is given, a save dialog asks for one, and cancelling ends the export quietly. The
 * printer check runs before the cursor changes or the report loads, so a missing printer throws
 * with nothing else altered.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using FastReport;

namespace GaldeZa.DI.Relatorios
{
    public class ServicoGerarPDFRelatorio
    {
        private const string ImpressoraPdf = "Microsoft Print to PDF";

        /// <summary>
        /// Returns the chosen path, or null when the dialog closes with anything other than OK;
        /// ExportarParaPdf treats null as a cancel.
        /// </summary>
        public string SolicitarCaminhoPdf(string nomeArquivoPadrao = "Relatorio.pdf")
        {
            using (var saveDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveDialog.Filter = "Arquivos PDF (*.pdf)|*.pdf";
                saveDialog.FileName = nomeArquivoPadrao;

                if (saveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }

                return saveDialog.FileName;
            }
        }

        /// <summary>
        /// Each dictionary key is the data-source name the layout expects, and its value is the
        /// collection registered under that name.
        /// </summary>
        public void ExportarParaPdf(MemoryStream layoutFrx, Dictionary<string, IEnumerable> dadosDoRelatorio,
            string caminhoPdf = null, string nomeArquivoPadrao = "Relatorio.pdf")
        {
            string pdfPath = caminhoPdf;
            if (string.IsNullOrEmpty(pdfPath))
            {
                pdfPath = SolicitarCaminhoPdf(nomeArquivoPadrao);
                if (string.IsNullOrEmpty(pdfPath))
                {
                    return;
                }
            }

            ValidarImpressoraDisponivel();

            var cursorAtual = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                using (var arquivoRelatorio = new Report())
                {
                    arquivoRelatorio.Load(layoutFrx);

                    foreach (var dado in dadosDoRelatorio)
                    {
                        // A null collection is replaced with string.Empty so RegisterData never
                        // receives null.
                        arquivoRelatorio.RegisterData(dado.Value ?? string.Empty, dado.Key);

                    }

                    // Enables each source in a second pass, after all sources are registered, so
                    // every GetDataSource lookup runs against the complete set of registered
                    // names.
                    foreach (var dado in dadosDoRelatorio)
                    {
                        var datasource = arquivoRelatorio.GetDataSource(dado.Key);
                        datasource.Enabled = true;
                    }

                    arquivoRelatorio.Prepare();

                    arquivoRelatorio.PrintSettings.Printer = ImpressoraPdf;
                    arquivoRelatorio.PrintSettings.PrintMode = PrintMode.Default;
                    arquivoRelatorio.PrintSettings.ShowDialog = false;
                    arquivoRelatorio.PrintSettings.PrintToFile = true;
                    arquivoRelatorio.PrintSettings.PrintToFileName = pdfPath;
                    // PrintToFile with ShowDialog off sends output from the PDF printer to pdfPath
                    // without asking the user.
                    arquivoRelatorio.Print();
                }
            }
            finally
            {
                // Restores the previous cursor even when loading or printing throws.
                System.Windows.Forms.Cursor.Current = cursorAtual;
            }

            // The file is opened only if the print actually produced it at pdfPath.
            if (File.Exists(pdfPath))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(pdfPath) { UseShellExecute = true });
            }
        }

        /// <summary>
        /// Compares installed printer names without regard to case and throws
        /// InvalidOperationException when the PDF printer is missing.
        /// </summary>
        private static void ValidarImpressoraDisponivel()
        {
            var impressoraExiste = PrinterSettings.InstalledPrinters
                .Cast<string>()
                .Any(p => string.Equals(p, ImpressoraPdf, System.StringComparison.OrdinalIgnoreCase));

            if (!impressoraExiste)
            {
                throw new System.InvalidOperationException(
                    "Não é possível gerar o relatório, \"Microsoft Print to PDF\" não está instalada neste ambiente. ");
            }
        }


    }
}
