using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using OfficeOpenXml;

namespace GaldeZa.DI.Excel
{
    /// <summary>
    /// Reads every sheet of a workbook into one DataTable per sheet. Row 1 holds the column headers
    /// and data starts at row 2. A file ending in ".csv" is split on ';' into a single sheet named
    /// "WorkSheet1".
    /// </summary>
    public class ImportadorDeExcel : IImportadorDeExcel
    {
        #region Constantes Privadas.
        
        /// <summary>
        /// First data row. Row 1 is kept for the headers.
        /// </summary>
        private const int LINHA_INICIO = 2;
        /// <summary>
        /// Also used as the header row index when headers are read, so changing it moves the header
        /// row as well.
        /// </summary>
        private const int COLUNA_INICIO = 1;
        #endregion

        /// <summary>
        ///     Realiza a leitura de uma planilha, e converte em uma DataTable.
        /// </summary>
        /// <param name="diretorio"></param> Diretório de onde o arquivo será lido.
        /// <param name="converteNuloEmZero"></param> Indica se a planilha possui números nulos que devem ser convertidos para Zero. (Opcional)
        /// <returns></returns>
        public List<DataTable> LeituraDeArquivoExcel(string diretorio, bool converteNuloEmZero = false)
        {
            var folhas = ObterNomeDasFolhas(diretorio);

            return ObterDadosDoArquivo(folhas, diretorio, converteNuloEmZero);
        }

        /// <summary>
        ///     Realiza a leitura dos dados do arquivo excel e transporta para uma data
        ///     table.
        /// </summary>
        /// <param name="folhas"></param> Quantidade total de folhas que o arquivo possui.
        /// <param name="diretorio"></param> Diretório de onde o arquivo será lido.
        /// <param name="converteNuloEmZero"></param> Indica se a planilha possui números nulos que devem ser convertidos para Zero. (Opcional)
        /// <returns></returns> 
        private List<DataTable> ObterDadosDoArquivo(List<string> folhas, string diretorio, bool converteNuloEmZero = false)
        {
            var dts = new List<DataTable>();

            foreach (var folha in folhas)
            {
                // The package is reopened for each sheet, so a csv file is read and parsed again
                // on every pass.
                using (var package = AbrirPacote(diretorio))
                {
                    ExcelWorksheet worksheet = package.Workbook.Worksheets[folha];
                    DataTable dataTable = new DataTable(worksheet.Name);

                    // A sheet with no cells adds no DataTable. The returned list can therefore be
                    // shorter than the sheet list, and its positions may not match sheet order.
                    if (worksheet.Dimension == null) continue;

                    bool cabecalho = true;
                    for (int linha = LINHA_INICIO; linha <= (worksheet.Dimension.End.Row); linha++)
                    {
                        // A row counts as empty when every cell inside the used range is null.
                        // Empty rows are skipped and create no columns.
                        var linhaVazia = true;
                        for (int coluna = COLUNA_INICIO; coluna <= worksheet.Dimension.End.Column; coluna++)
                        {
                            if (worksheet.Cells[linha, coluna].Value == null) continue;
                            linhaVazia = false;
                            break;
                        }

                        if (linhaVazia) continue;

                        var dataRow = dataTable.NewRow();
                        for (int coluna = COLUNA_INICIO; coluna <= worksheet.Dimension.End.Column; coluna++)
                        {
                            // The header is taken from row COLUNA_INICIO (row 1) of the same
                            // column. A null header value becomes an empty string.
                            var cabecalhoCelula = worksheet.Cells[COLUNA_INICIO, coluna] != null
                                ? worksheet.Cells[COLUNA_INICIO, coluna].Value == null
                                    ? String.Empty
                                    : worksheet.Cells[COLUNA_INICIO, coluna].Value.ToString()
                                : String.Empty;

                            // The first blank header ends the row. Columns to its right are
                            // ignored even when they hold data.
                            if (String.IsNullOrEmpty(cabecalhoCelula)) break;

                            var valorCelula = worksheet.Cells[linha, coluna].Value;

                            // Columns are created only from the first kept row. Because the header
                            // row is the same for every row, later rows reuse these columns. A
                            // repeated header gives one column, and the rightmost value wins.
                            if (cabecalho && !dataTable.Columns.Contains(cabecalhoCelula)) dataTable.Columns.Add(cabecalhoCelula);

                            // Applies only to null cells. Other values are stored as read.
                            if (converteNuloEmZero && valorCelula == null) valorCelula = 0;

                            dataRow[cabecalhoCelula] = valorCelula;
                        }

                        // No columns means the first header cell is blank. Reading stops for the
                        // sheet and an empty table is returned for it.
                        if (dataRow.ItemArray.Length == 0) break;

                        dataTable.Rows.Add(dataRow);
                        cabecalho = false;
                    }

                    dts.Add(dataTable);
                }
            }

            return dts;
        }

        /// <summary>
        ///     Busca o nome de quantas folhas o arquivo possui.
        /// </summary>
        /// <param name="diretorio"></param>
        /// <returns></returns>
        private List<string> ObterNomeDasFolhas(string diretorio)
        {
            var retorno = new List<string>();
            char pChar = ';';

            // The suffix check is case-sensitive, so ".CSV" is opened as a workbook package.
            if (diretorio.EndsWith(".csv"))
            {
                ExcelWorksheet csvWorkSheet = null;
                // This package is disposed right away. The load only parses the text, and only the
                // fixed sheet name is kept.
                using (var package = new ExcelPackage())
                {
                    csvWorkSheet = package.Workbook.Worksheets.Add("WorkSheet1");

                    retorno.Add(csvWorkSheet.Name);

                    ExcelTextFormat format = new ExcelTextFormat { Delimiter = pChar };
                    csvWorkSheet.Cells[1, 1].LoadFromText(File.ReadAllText(diretorio), format);
                }

                return retorno;
            }

            using (var package = new ExcelPackage(new FileInfo(diretorio)))
            {
                foreach (var worksheet in package.Workbook.Worksheets)
                {
                    retorno.Add(worksheet.Name);
                }

                return retorno;
            }
        }

        /// <summary>
        ///     Abre o arquivo como pacote excel, carregando o conteúdo quando for csv.
        /// </summary>
        /// <param name="diretorio"></param>
        /// <returns></returns>
        private ExcelPackage AbrirPacote(string diretorio)
        {
            // The caller owns the returned package and must dispose it.
            if (!diretorio.EndsWith(".csv")) return new ExcelPackage(new FileInfo(diretorio));

            var package = new ExcelPackage();
            var csvWorkSheet = package.Workbook.Worksheets.Add("WorkSheet1");
            csvWorkSheet.Cells[1, 1].LoadFromText(File.ReadAllText(diretorio), new ExcelTextFormat { Delimiter = ';' });
            return package;
        }
    }
}
