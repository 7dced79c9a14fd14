/*
 * Writes grouped objects to a one-sheet Excel workbook with EPPlus. It writes a bold orange header
 * row, then for each group a bold summary row with the group key and the sum of the elements'
 * "ValorPago" property, one row per element, and finally a grand total. Columns come from a
 * dictionary that maps property names to header titles, or from all public properties of the
 * element type when none is given. Cell values are read by reflection, so a column key that
 * matches no property gives empty cells. Progress is reported through a shared singleton around
 * the header and row passes.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using GaldeZa.DI.SpedFiscal.Utils;
using static OfficeOpenXml.ExcelErrorValue;

namespace GaldeZa.DI.Helpers.ExportadorDeExcel
{
    public class ExportarDeExcelGenerico
    {

        public void ExportarAgrupado<TKey, TElement>(
       List<IGrouping<TKey, TElement>> grupos,
       string diretorio, string nomeDaPagina = null,
       Dictionary<string, string> colunas = null)
        {
            ProgressoUtilsSingleton.Instance.IniciarStatusProgresso("Iniciando a Exportação.."
              , "Inciando... Aguarde....", 0);

            using (var excel = new ExcelPackage())
            {
                if (string.IsNullOrEmpty(nomeDaPagina))
                    nomeDaPagina = typeof(TElement).Name;


                var pagina = excel.Workbook.Worksheets.Add(nomeDaPagina);

                if (colunas == null)
                    colunas = ObterColunas(typeof(TElement));

                // Row 1 holds the header, and the increment below moves data to row 2. For
                // example, two groups of three elements fill rows 2–9 and put the total on row 10.
                int linhaAtual = 1;

                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Dmed", "Iniciando a criação das colunas",
                                                               0, 0);
                PreencherCabecalho(pagina, colunas);

                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Dmed", "Finalizado a criação das colunas",
                                                               0, 0);

                linhaAtual++;

                decimal totalGeral = 0;

                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Dmed", "Iniciando criação das linhas",
                                                               0, 0);

                foreach (var grupo in grupos)
                {
                    // A group's total is the sum of "ValorPago" read by reflection. A missing
                    // property or a null value counts as 0, and a value Convert.ToDecimal cannot
                    // handle throws.
                    decimal totalGrupo = grupo.Sum(e =>
                    {

                        var propriedade = typeof(TElement).GetProperty("ValorPago")?.GetValue(e);


                        if (propriedade == null)
                            return 0m;


                        return Convert.ToDecimal(propriedade);
                    });

                    // The C format uses the current culture's currency symbol and separators.
                    pagina.Cells[linhaAtual, 1].Value = $"CPF: {grupo.Key} Valor Pago {totalGrupo:C}";
                    pagina.Cells[linhaAtual, 1].Style.Font.Bold = true;

                    totalGeral += totalGrupo;

                    linhaAtual++;

                    foreach (var elemento in grupo)
                    {
                        PreencherLinha(pagina, linhaAtual, elemento, colunas);
                        linhaAtual++;
                    }
                }
                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Dmed", "Finalizado a criação das linhas",
                                                               0, 0);

                // The grand total goes in column 2 of the row after the last element row.
                pagina.Cells[linhaAtual, 2].Value = $"{totalGeral:C}";
                pagina.Cells[linhaAtual, 1].Style.Font.Bold = true;

                // The path is taken without an extension, and ".xlsx" is appended.
                excel.SaveAs(new FileInfo(diretorio + ".xlsx"));
            }
        }


        private void PreencherLinha<TElement>(ExcelWorksheet pagina, int linha, TElement elemento, Dictionary<string, string> colunas)
        {
            int coluna = 1;

            // Cells follow the dictionary's key order, which is also the order the header uses, so
            // values line up under their titles.
            foreach (var coluna_ in colunas.Keys)
            {
                var valor = typeof(TElement).GetProperty(coluna_)?.GetValue(elemento);

                // Null values, including keys that match no property, are written as empty
                // strings.
                pagina.Cells[linha, coluna].Value = valor ?? string.Empty;
                coluna++;
            }
        }

        private void PreencherCabecalho(ExcelWorksheet pagina, Dictionary<string, string> colunas)
        {
            int linha = 1;
            int colunaIndex = 1;

            foreach (var coluna in colunas)
            {
                using (var cell = pagina.Cells[linha, colunaIndex])
                {
                    cell.Value = coluna.Value;
                    cell.Style.Font.Bold = true;
                    cell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    cell.Style.Fill.BackgroundColor.SetColor(Color.Orange);
                    cell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    // Fitting runs on the header cell before any data exists, so the width comes
                    // from the title only.
                    cell.AutoFitColumns();
                }
                colunaIndex++;
            }
        }

        private Dictionary<string, string> ObterColunas(Type type)
        {
            var dicionario = new Dictionary<string, string>();

            var propriedades = type.GetProperties();


            foreach (var propriedade in propriedades)
            {
                // Each property's name serves as both key and header title.
                dicionario.Add(propriedade.Name, propriedade.Name);
            }
            return dicionario;

        }
    }
}
