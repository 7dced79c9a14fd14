/*
 * Writes and reads Excel sheets for four Bloco M record types: M220, M620, M225 and M625. A normal
 * export gives the records and the type's column dictionary to the injected exporter on a worker
 * thread. A sample export builds one hard-coded record and writes a styled workbook with EPPlus
 * through GerarExemploEstilizado, without using the exporter. Import reads a file into DataTables
 * through the injected importer. The Mapear methods then turn one DataTable into typed records and
 * stamp each record with the parent ids the caller passes in. The header texts from each
 * ObterColunasExcel dictionary are also the column names the Mapear methods look for, so a sheet
 * read back must keep those headers.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Obberel.DI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using GaldeZa.DI.Excel;
using GaldeZa.DI.PisCofins.Exceptions.Serivices;

namespace GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoM
{
    public class ExcelServiceBlocoM : IExcelServiceBlocoM
    {
        /// <summary>
        /// Used only by the four plain export methods. The sample exports build their own
        /// ExcelPackage instead.
        /// </summary>
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServiceBlocoM(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        /// <summary>
        /// Adicionar registers the records under the "M220" sheet with their column map, and
        /// Exportar then writes the file. Both calls run together on a worker thread.
        /// </summary>
        public async Task ExportarPlanilhaM220Async(List<PisCofinsM220> registros, string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(registros, PisCofinsM220.ObterColunasExcel(), "M220");
                _exportador.Exportar(caminho, false);
            });
        }

        /// <summary>
        /// DataReferencia is set to today's date, so the sample changes with the day it is
        /// generated. The list is written through the styled writer, not through the exporter.
        /// </summary>
        public async Task ExportarPlanilhaExemploM220Async(string caminho)
        {
            var exemplo = new List<PisCofinsM220>
            {
                new PisCofinsM220
                {
                    IndTipoAjusteId = 1,
                    CodAjuste = 1,
                    ValorAjuste = 1000.00m,
                    NumProcesso = "NFe35240112345678000195550010000001231234567890",
                    DataReferencia = System.DateTime.Today,
                    DescricaoAjuste = "Descrição do ajuste de exemplo"
                }
            };

            // The sheet name "M220" matches the plain export, so the sample and real exports share
            // the same tab name and headers.
            await GerarExemploEstilizado(exemplo, PisCofinsM220.ObterColunasExcel(), "M220", caminho);
        }

        /// <summary>
        /// Same flow as the M220 export, using the M620 column dictionary and sheet name.
        /// </summary>
        public async Task ExportarPlanilhaM620Async(List<PisCofinsM620> registros, string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(registros, PisCofinsM620.ObterColunasExcel(), "M620");
                _exportador.Exportar(caminho, false);
            });
        }

        /// <summary>
        /// Builds the same sample values as M220, but typed as PisCofinsM620 so that the M620
        /// column set is used for headers and property lookup.
        /// </summary>
        public async Task ExportarPlanilhaExemploM620Async(string caminho)
        {
            var exemplo = new List<PisCofinsM620>
            {
                new PisCofinsM620
                {
                    IndTipoAjusteId = 1,
                    CodAjuste = 1,
                    ValorAjuste = 1000.00m,
                    NumProcesso = "NFe35240112345678000195550010000001231234567890",
                    DataReferencia = System.DateTime.Today,
                    DescricaoAjuste = "Descrição do ajuste de exemplo"
                }
            };

            await GerarExemploEstilizado(exemplo, PisCofinsM620.ObterColunasExcel(), "M620", caminho);
        }

        /// <summary>
        /// Same flow as the other plain exports, using the M225 column dictionary and sheet name.
        /// </summary>
        public async Task ExportarPlanilhaM225Async(List<PisCofinsM225> registros, string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(registros, PisCofinsM225.ObterColunasExcel(), "M225");
                _exportador.Exportar(caminho, false);
            });
        }

        /// <summary>
        /// The sample fills every column of M225 so that the styled writer shows a value under each
        /// header.
        /// </summary>
        public async Task ExportarPlanilhaExemploM225Async(string caminho)
        {
            var exemplo = new List<PisCofinsM225>
            {
                new PisCofinsM225
                {
                    DetalhamentoValorContribuicao = 1000.00m,
                    CSTPIS = "01",
                    DetalhamentoBaseCalculo = 20000.00m,
                    DetalhamentoAliquota = 1.65m,
                    DataOperacao = System.DateTime.Today,
                    Descricao = "NFe35240112345678000195550010000001231234567890",
                    ContaContabil = "1.1.1.01",
                    InformacaoComplementar = "Informação complementar de exemplo"
                }
            };

            await GerarExemploEstilizado(exemplo, PisCofinsM225.ObterColunasExcel(), "M225", caminho);
        }

        /// <summary>
        /// Same flow as the other plain exports, using the M625 column dictionary and sheet name.
        /// </summary>
        public async Task ExportarPlanilhaM625Async(List<PisCofinsM625> registros, string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(registros, PisCofinsM625.ObterColunasExcel(), "M625");
                _exportador.Exportar(caminho, false);
            });
        }

        /// <summary>
        /// Mirrors the M225 sample with the COFINS fields. CSTCOFINS replaces CSTPIS, and the rate
        /// differs.
        /// </summary>
        public async Task ExportarPlanilhaExemploM625Async(string caminho)
        {
            var exemplo = new List<PisCofinsM625>
            {
                new PisCofinsM625
                {
                    DetalhamentoValorContribuicao = 1000.00m,
                    CSTCOFINS = "01",
                    DetalhamentoBaseCalculo = 20000.00m,
                    DetalhamentoAliquota = 7.60m,
                    DataOperacao = System.DateTime.Today,
                    Descricao = "NFe35240112345678000195550010000001231234567890",
                    ContaContabil = "1.1.1.01",
                    InformacaoComplementar = "Informação complementar de exemplo"
                }
            };

            await GerarExemploEstilizado(exemplo, PisCofinsM625.ObterColunasExcel(), "M625", caminho);
        }

        /// <summary>
        /// Writes a two-row sheet. Row 1 holds the dictionary values as styled headers, and row 2
        /// holds the first example item, read by reflection using each dictionary key as a property
        /// name. Headers and data share the same column order because both loops walk the same
        /// dictionary. The whole job runs on a worker thread, and the package is disposed when it
        /// ends.
        /// </summary>
        private async Task GerarExemploEstilizado<T>(List<T> exemplo, Dictionary<string, string> colunas, string nomePagina, string caminho)
        {
            await Task.Run(() =>
            {
                using (var package = new ExcelPackage())
                {
                    var worksheet = package.Workbook.Worksheets.Add(nomePagina);
                    
                    // The header grey (217) is darker than the data-cell grey (242), which sets
                    // the header row apart.
                    var headerFill = Color.FromArgb(217, 217, 217);
                    var cellFill = Color.FromArgb(242, 242, 242);
                    // EPPlus cells are 1-based, so the first dictionary entry goes to column A.
                    var colIndex = 1;

                    // Estilizar cabeçalho
                    foreach (var coluna in colunas)
                    {
                        var headerCell = worksheet.Cells[1, colIndex];
                        headerCell.Value = coluna.Value;
                        headerCell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        headerCell.Style.Fill.BackgroundColor.SetColor(headerFill);
                        headerCell.Style.Font.Bold = true;
                        headerCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        headerCell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        headerCell.Style.WrapText = true;
                        headerCell.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                        colIndex++;
                    }

                    // Ajustar altura do cabeçalho
                    worksheet.Row(1).Height = 30;

                    // Estilizar dados de exemplo
                    if (exemplo != null && exemplo.Count > 0)
                    {
                        // Only the first item is used, so any further items in the list never
                        // appear in the sheet.
                        var dados = exemplo[0];
                        colIndex = 1;

                        foreach (var coluna in colunas)
                        {
                            var cell = worksheet.Cells[2, colIndex];
                            // If a key does not match a public instance property, prop is null, so
                            // valor is null. The cell is then left blank but still gets the fill
                            // and border.
                            var prop = typeof(T).GetProperty(coluna.Key, BindingFlags.Public | BindingFlags.Instance);
                            var valor = prop?.GetValue(dados);

                            // Formatar valor conforme o tipo
                            if (valor is System.DateTime date && date != default)
                            {
                                cell.Value = date.ToString("dd/MM/yyyy");
                            }
                            else if (valor is decimal dec)
                            {
                                cell.Value = dec;
                            }
                            else if (valor is int intVal)
                            {
                                cell.Value = intVal;
                            }
                            else if (valor != null)
                            {
                                cell.Value = valor.ToString();
                            }

                            cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            cell.Style.Fill.BackgroundColor.SetColor(cellFill);
                            cell.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                            colIndex++;
                        }
                    }

                    // Column widths are fitted after both rows are filled, so the widths account
                    // for the header and the sample values.
                    worksheet.Cells.AutoFitColumns();

                    // Garantir que o caminho tenha a extensão .xlsx
                    var caminhoFinal = caminho.EndsWith(".xlsx", System.StringComparison.OrdinalIgnoreCase) 
                        ? caminho 
                        : caminho + ".xlsx";

                    package.SaveAs(new FileInfo(caminhoFinal));
                }
            });
        }

        /// <summary>
        /// Returns every sheet the importer reads. Picking the right table and calling the matching
        /// Mapear method is left to the caller.
        /// </summary>
        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() => _importador.LeituraDeArquivoExcel(caminho, false));
        }

        /// <summary>
        /// Builds one M220 per DataTable row and stamps each with the caller's entity, document
        /// date, M210 parent and contribution code. A row that throws while being read is skipped
        /// and counted in linhasIgnoradas, and the rows that succeed are still returned.
        /// </summary>
        public List<PisCofinsM220> MapearM220(DataTable dt, int entidadeId, System.DateTime docDate, int pisCofinsM210Id, int codigoContribSocial, out int linhasIgnoradas)
        {
            var registros = new List<PisCofinsM220>();
            // Indexing this dictionary with a FieldsName key that is missing throws
            // KeyNotFoundException outside the row loop, so the whole call fails instead of
            // skipping rows.
            var colunas = PisCofinsM220.ObterColunasExcel();
            linhasIgnoradas = 0;

            // Column presence is checked once, by header text. A missing column leaves that
            // property at its default on every record instead of failing the row.
            var temIndTipoAjuste = dt.Columns.Contains(colunas[PisCofinsM220.FieldsName.IndTipoAjusteId]);
            var temCodAjuste = dt.Columns.Contains(colunas[PisCofinsM220.FieldsName.CodAjuste]);
            var temValorAjuste = dt.Columns.Contains(colunas[PisCofinsM220.FieldsName.ValorAjuste]);
            var temNumProcesso = dt.Columns.Contains(colunas[PisCofinsM220.FieldsName.NumProcesso]);
            var temDataReferencia = dt.Columns.Contains(colunas[PisCofinsM220.FieldsName.DataReferencia]);
            var temDescricao = dt.Columns.Contains(colunas[PisCofinsM220.FieldsName.DescricaoAjuste]);

            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    var registro = new PisCofinsM220
                    {
                        EntidadeId = entidadeId,
                        DocDate = docDate,
                        PisCofinsM210Id = pisCofinsM210Id,
                        CodigoContribSocial = codigoContribSocial
                    };

                    if (temIndTipoAjuste)
                    {
                        // Convert.ToInt32 rounds fractional numbers to the nearest even integer,
                        // so 2.5 becomes 2 and 3.5 becomes 4. An empty cell (DBNull), text that is
                        // not a number, or a value above int.MaxValue throws, and the row is then
                        // skipped.
                        registro.IndTipoAjusteId = System.Convert.ToInt32(row[colunas[PisCofinsM220.FieldsName.IndTipoAjusteId]]);
                    }

                    if (temCodAjuste)
                    {
                        registro.CodAjuste = System.Convert.ToInt32(row[colunas[PisCofinsM220.FieldsName.CodAjuste]]);
                    }

                    if (temValorAjuste)
                    {
                        // Convert.ToDecimal parses text with the current culture. Under pt-BR,
                        // "1.000,50" becomes 1000.50, and an empty cell throws, which skips the
                        // row.
                        registro.ValorAjuste = System.Convert.ToDecimal(row[colunas[PisCofinsM220.FieldsName.ValorAjuste]]);
                    }

                    if (temNumProcesso)
                    {
                        // An empty cell comes back as DBNull, whose ToString is an empty string,
                        // so blank cells give "" rather than null.
                        registro.NumProcesso = row[colunas[PisCofinsM220.FieldsName.NumProcesso]]?.ToString() ?? string.Empty;
                    }

                    if (temDescricao)
                    {
                        registro.DescricaoAjuste = row[colunas[PisCofinsM220.FieldsName.DescricaoAjuste]]?.ToString() ?? string.Empty;
                    }

                    if (temDataReferencia)
                    {
                        // A date that is empty or cannot be parsed leaves DataReferencia at its
                        // default and does not count as an ignored row. TryParse uses the current
                        // culture, so "31/12/2024" parses under pt-BR but not under en-US.
                        var strData = row[colunas[PisCofinsM220.FieldsName.DataReferencia]]?.ToString();
                        if (!string.IsNullOrEmpty(strData) && System.DateTime.TryParse(strData, out var data))
                        {
                            registro.DataReferencia = data;
                        }
                    }

                    registros.Add(registro);
                }
                catch
                {
                    linhasIgnoradas++;
                }
            }

            return registros;
        }

        /// <summary>
        /// Same rules as MapearM220, with M620 records stamped with their M610 parent instead of
        /// M210.
        /// </summary>
        public List<PisCofinsM620> MapearM620(DataTable dt, int entidadeId, System.DateTime docDate, int pisCofinsM610Id, int codigoContribSocial, out int linhasIgnoradas)
        {
            var registros = new List<PisCofinsM620>();
            var colunas = PisCofinsM620.ObterColunasExcel();
            linhasIgnoradas = 0;

            var temIndTipoAjuste = dt.Columns.Contains(colunas[PisCofinsM620.FieldsName.IndTipoAjusteId]);
            var temCodAjuste = dt.Columns.Contains(colunas[PisCofinsM620.FieldsName.CodAjuste]);
            var temValorAjuste = dt.Columns.Contains(colunas[PisCofinsM620.FieldsName.ValorAjuste]);
            var temNumProcesso = dt.Columns.Contains(colunas[PisCofinsM620.FieldsName.NumProcesso]);
            var temDataReferencia = dt.Columns.Contains(colunas[PisCofinsM620.FieldsName.DataReferencia]);
            var temDescricao = dt.Columns.Contains(colunas[PisCofinsM620.FieldsName.DescricaoAjuste]);

            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    // The four context fields come from the parameters, never from the sheet, so
                    // every record in one call shares them.
                    var registro = new PisCofinsM620
                    {
                        EntidadeId = entidadeId,
                        DocDate = docDate,
                        PisCofinsM610Id = pisCofinsM610Id,
                        CodigoContribSocial = codigoContribSocial
                    };

                    if (temIndTipoAjuste)
                    {
                        registro.IndTipoAjusteId = System.Convert.ToInt32(row[colunas[PisCofinsM620.FieldsName.IndTipoAjusteId]]);
                    }

                    if (temCodAjuste)
                    {
                        registro.CodAjuste = System.Convert.ToInt32(row[colunas[PisCofinsM620.FieldsName.CodAjuste]]);
                    }

                    if (temValorAjuste)
                    {
                        registro.ValorAjuste = System.Convert.ToDecimal(row[colunas[PisCofinsM620.FieldsName.ValorAjuste]]);
                    }

                    if (temNumProcesso)
                    {
                        registro.NumProcesso = row[colunas[PisCofinsM620.FieldsName.NumProcesso]]?.ToString() ?? string.Empty;
                    }

                    if (temDescricao)
                    {
                        registro.DescricaoAjuste = row[colunas[PisCofinsM620.FieldsName.DescricaoAjuste]]?.ToString() ?? string.Empty;
                    }

                    if (temDataReferencia)
                    {
                        var strData = row[colunas[PisCofinsM620.FieldsName.DataReferencia]]?.ToString();
                        if (!string.IsNullOrEmpty(strData) && System.DateTime.TryParse(strData, out var data))
                        {
                            registro.DataReferencia = data;
                        }
                    }

                    registros.Add(registro);
                }
                catch
                {
                    linhasIgnoradas++;
                }
            }

            return registros;
        }

        /// <summary>
        /// Builds one M225 detail per row under the given M220 parent. Only the parent id comes
        /// from the caller, and all other fields come from the sheet.
        /// </summary>
        public List<PisCofinsM225> MapearM225(DataTable dt, int pisCofinsM220Id, out int linhasIgnoradas)
        {
            var registros = new List<PisCofinsM225>();
            var colunas = PisCofinsM225.ObterColunasExcel();
            linhasIgnoradas = 0;

            var temDetalhamentoValorContribuicao = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.DetalhamentoValorContribuicao]);
            var temCSTPIS = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.CSTPIS]);
            var temDetalhamentoBaseCalculo = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.DetalhamentoBaseCalculo]);
            var temDetalhamentoAliquota = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.DetalhamentoAliquota]);
            var temDataOperacao = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.DataOperacao]);
            var temDescricao = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.Descricao]);
            var temContaContabil = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.ContaContabil]);
            var temInformacaoComplementar = dt.Columns.Contains(colunas[PisCofinsM225.FieldsName.InformacaoComplementar]);

            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    var registro = new PisCofinsM225
                    {
                        PisCofinsM220Id = pisCofinsM220Id
                    };

                    if (temDetalhamentoValorContribuicao)
                    {
                        // The three decimal fields follow the Convert.ToDecimal rules. A blank
                        // value or text that is not a number in any of them skips the whole row,
                        // even when the other cells are valid.
                        registro.DetalhamentoValorContribuicao = System.Convert.ToDecimal(row[colunas[PisCofinsM225.FieldsName.DetalhamentoValorContribuicao]]);
                    }

                    if (temCSTPIS)
                    {
                        // CSTPIS is kept as text, so a code such as "01" keeps its leading zero.
                        registro.CSTPIS = row[colunas[PisCofinsM225.FieldsName.CSTPIS]]?.ToString() ?? string.Empty;
                    }

                    if (temDetalhamentoBaseCalculo)
                    {
                        registro.DetalhamentoBaseCalculo = System.Convert.ToDecimal(row[colunas[PisCofinsM225.FieldsName.DetalhamentoBaseCalculo]]);
                    }

                    if (temDetalhamentoAliquota)
                    {
                        registro.DetalhamentoAliquota = System.Convert.ToDecimal(row[colunas[PisCofinsM225.FieldsName.DetalhamentoAliquota]]);
                    }

                    if (temDescricao)
                    {
                        registro.Descricao = row[colunas[PisCofinsM225.FieldsName.Descricao]]?.ToString() ?? string.Empty;
                    }

                    if (temContaContabil)
                    {
                        registro.ContaContabil = row[colunas[PisCofinsM225.FieldsName.ContaContabil]]?.ToString() ?? string.Empty;
                    }

                    if (temInformacaoComplementar)
                    {
                        registro.InformacaoComplementar = row[colunas[PisCofinsM225.FieldsName.InformacaoComplementar]]?.ToString() ?? string.Empty;
                    }

                    if (temDataOperacao)
                    {
                        // DataOperacao follows the same lenient rule as the M220 dates: a value
                        // that cannot be parsed stays at default and the row is kept.
                        var strData = row[colunas[PisCofinsM225.FieldsName.DataOperacao]]?.ToString();
                        if (!string.IsNullOrEmpty(strData) && System.DateTime.TryParse(strData, out var data))
                        {
                            registro.DataOperacao = data;
                        }
                    }

                    registros.Add(registro);
                }
                catch
                {
                    linhasIgnoradas++;
                }
            }

            return registros;
        }

        /// <summary>
        /// Same rules as MapearM225, for M625 COFINS details under the given M620 parent.
        /// </summary>
        public List<PisCofinsM625> MapearM625(DataTable dt, int pisCofinsM620Id, out int linhasIgnoradas)
        {
            var registros = new List<PisCofinsM625>();
            var colunas = PisCofinsM625.ObterColunasExcel();
            linhasIgnoradas = 0;

            var temDetalhamentoValorContribuicao = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.DetalhamentoValorContribuicao]);
            var temCSTCOFINS = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.CSTCOFINS]);
            var temDetalhamentoBaseCalculo = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.DetalhamentoBaseCalculo]);
            var temDetalhamentoAliquota = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.DetalhamentoAliquota]);
            var temDataOperacao = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.DataOperacao]);
            var temDescricao = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.Descricao]);
            var temContaContabil = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.ContaContabil]);
            var temInformacaoComplementar = dt.Columns.Contains(colunas[PisCofinsM625.FieldsName.InformacaoComplementar]);

            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    var registro = new PisCofinsM625
                    {
                        PisCofinsM620Id = pisCofinsM620Id
                    };

                    if (temDetalhamentoValorContribuicao)
                    {
                        registro.DetalhamentoValorContribuicao = System.Convert.ToDecimal(row[colunas[PisCofinsM625.FieldsName.DetalhamentoValorContribuicao]]);
                    }

                    if (temCSTCOFINS)
                    {
                        // CSTCOFINS is read as text, as CSTPIS is in M225, so leading zeros
                        // survive.
                        registro.CSTCOFINS = row[colunas[PisCofinsM625.FieldsName.CSTCOFINS]]?.ToString() ?? string.Empty;
                    }

                    if (temDetalhamentoBaseCalculo)
                    {
                        registro.DetalhamentoBaseCalculo = System.Convert.ToDecimal(row[colunas[PisCofinsM625.FieldsName.DetalhamentoBaseCalculo]]);
                    }

                    if (temDetalhamentoAliquota)
                    {
                        registro.DetalhamentoAliquota = System.Convert.ToDecimal(row[colunas[PisCofinsM625.FieldsName.DetalhamentoAliquota]]);
                    }

                    if (temDescricao)
                    {
                        registro.Descricao = row[colunas[PisCofinsM625.FieldsName.Descricao]]?.ToString() ?? string.Empty;
                    }

                    if (temContaContabil)
                    {
                        registro.ContaContabil = row[colunas[PisCofinsM625.FieldsName.ContaContabil]]?.ToString() ?? string.Empty;
                    }

                    if (temInformacaoComplementar)
                    {
                        registro.InformacaoComplementar = row[colunas[PisCofinsM625.FieldsName.InformacaoComplementar]]?.ToString() ?? string.Empty;
                    }

                    if (temDataOperacao)
                    {
                        var strData = row[colunas[PisCofinsM625.FieldsName.DataOperacao]]?.ToString();
                        if (!string.IsNullOrEmpty(strData) && System.DateTime.TryParse(strData, out var data))
                        {
                            registro.DataOperacao = data;
                        }
                    }

                    registros.Add(registro);
                }
                catch
                {
                    // Rows that fail are only counted, not identified, so the caller learns how
                    // many were lost but not which ones.
                    linhasIgnoradas++;
                }
            }

            return registros;
        }

    }
}
