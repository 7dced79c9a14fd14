/*
 * Collects lists of objects, each with its own column map and sheet name, and writes them into one
 * .xlsx workbook through SpreadsheetLight. The Adicionar overloads and AdicionarInformacoes each
 * wrap a list and its columns in a fresh one-entry dictionary and add it to Folhas under the sheet
 * name. Exportar or ExportarComProgresso then walks Folhas and puts each list on its own
 * worksheet, with headers in row 1 and data from row 2, and then saves the workbook.
 * ExportarComProgresso also reports every written row to a BackgroundWorker and, when cancellation
 * is requested, stops before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Obberel.DI;
using SpreadsheetLight;
using GaldeZa.DI.StatusProgresso;
using TaxOne.Tipos;

namespace GaldeZa.DI.Excel
{
    public class ExportadorParaExcel : IExportadorExcel
    {
        #region Atributos Privados.

        /// <summary>
        /// Holds only the most recently added entry. Each add replaces it with a new one-entry
        /// dictionary, and Folhas keeps the earlier ones.
        /// </summary>
        private Dictionary<List<Object>, Dictionary<string, string>> LinhasEColunas;
        /// <summary>
        /// Keyed by the inner dictionary instance, so each add creates a distinct key even when two
        /// sheets share a name; the value is the sheet name.
        /// </summary>
        private Dictionary<Dictionary<List<Object>, Dictionary<string, string>>, string> Folhas;
        private const int LINHA_DO_CABECALHO = 1;
        private const int SEGUNDA_LINHA_DA_PAGINA = 2;
        private const int PRIMEIRA_COLUNA_DA_PAGINA = 1;

        private BackgroundWorker _backgroundWorker;
        private StatusProgressoBase _statusProgressoBase;
        /// <summary>
        /// Running count of rows written by ExportarComProgresso, used as the progress value.
        /// Nothing resets it, so it keeps counting across calls on the same instance.
        /// </summary>
        private int _total;
        #endregion

        #region Construtores.

        public ExportadorParaExcel()
        {
            Folhas = new Dictionary<Dictionary<List<Object>, Dictionary<string, string>>, string>();
        }
        #endregion
        
        /// <summary>
        ///     Adiciona informações para que seja exportadas para o excel.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="linhas"></param>
        /// <param name="colunas"></param>
        /// <param name="nomeDaPagina"></param>
        public void Adicionar<T>(List<T> linhas, Dictionary<string, string> colunas = null, string nomeDaPagina = null) where T : TableAdapter
        {
            // Copies the items into a new List<Object>, so adding to or removing from the caller's
            // list afterwards does not change what gets exported.
            var listaDeObjetos = new List<Object>();
            linhas.ForEach(c => { listaDeObjetos.Add(c); });

            // Without a name, the sheet is named after the type. Without columns, every public
            // property of T that TableAdapter itself does not declare becomes a column.
            nomeDaPagina = nomeDaPagina ?? ObterNomeDaPagina<T>();
            colunas = colunas ?? ObterColunasCasoNaoInformado<T>();

            LinhasEColunas = new Dictionary<List<Object>, Dictionary<string, string>>();
            LinhasEColunas.Add(listaDeObjetos, colunas);
            Folhas.Add(LinhasEColunas, nomeDaPagina);
        }

        /// <summary>
        /// Unlike the generic overload, this stores the caller's list itself, so items added to it
        /// before export are written too; no defaults are applied for columns or name.
        /// </summary>
        public void Adicionar(List<object> linhas, Dictionary<string, string> colunas, string nomeDaPagina)
        {
            LinhasEColunas = new Dictionary<List<Object>, Dictionary<string, string>>();
            LinhasEColunas.Add(linhas, colunas);
            Folhas.Add(LinhasEColunas, nomeDaPagina);
        }

        /// <summary>
        /// Keys and headers are both the property name. For EntidadeInscricaoSimplificada this
        /// gives Id, EntidadeId, UF and InscricaoSimplificada, unless TableAdapter also has a
        /// property with one of those names.
        /// </summary>
        private Dictionary<string, string> ObterColunasCasoNaoInformado<T>() where T : TableAdapter
        {
            var colunas = new Dictionary<string, string>();
            var propriedadesDaClasse = typeof(T).GetProperties().ToList();
            var propriedadesDaClassePai = typeof(TableAdapter).GetProperties().ToList();

            propriedadesDaClasse
                .Where(c => !propriedadesDaClassePai.Any(x => c.Name == x.Name))
                .ToList()
                .ForEach(c => { colunas.Add(c.Name, c.Name); });
            return colunas;
        }

        private string ObterNomeDaPagina<T>() where T : TableAdapter
        {
            return typeof(T).Name;
        }

        /// <summary>Gera o arquivo excel no caminho dado; a biblioteca não mostra mensagem (exibirMsg é da tela).</summary>
        public void Exportar(bool exibirMsg, string pCaminhoNomeDoArquivo) => Exportar(pCaminhoNomeDoArquivo);

        /// <summary>
        ///     Gera o Arquivo excel.
        /// </summary>
        /// <param name="diretorio"></param>
        /// <param name="autoFitColumnRow"></param>
        public void Exportar(string diretorio, Boolean autoFitColumnRow = false)
        {
            var slDocument = new SLDocument();

            // Stays false while the first entry of Folhas is handled, so that entry writes into
            // the renamed default first sheet. Every later entry gets a new sheet from
            // AddWorksheet.
            var primeiraExecucao = false;
            foreach (var folha in Folhas)
            {
                var linhasEColunas = folha.Key;
                var nomeDaPagina = folha.Value;

                foreach (var linhaEcoluna in linhasEColunas)
                {
                    slDocument.RenameWorksheet(SLDocument.DefaultFirstSheetName, nomeDaPagina);

                    if (primeiraExecucao) slDocument.AddWorksheet(nomeDaPagina);

                    var cabecalhos = linhaEcoluna.Value;
                    var listaDeObjetos = linhaEcoluna.Key;

                    GerarCabecalhosELinhas(slDocument, cabecalhos, listaDeObjetos);
                }

                // Autofit runs once per entry of Folhas, after its rows are written, over the
                // fixed index range 0 to 20 for both columns and rows.
                if (autoFitColumnRow)
                {
                    slDocument.AutoFitColumn(0, 20);
                    slDocument.AutoFitRow(0, 20);
                }

                primeiraExecucao = true;
            }

            // The extension is always appended: "Relatorio" is saved as "Relatorio.xlsx", while a
            // name that already ends in .xlsx gets a second one.
            slDocument.SaveAs(diretorio + ".xlsx");
        }

        /// <summary>
        ///     Gera os cabeçalhos e as linhas da excel.
        /// </summary>
        /// <param name="slDocument"></param>
        /// <param name="cabecalhos"></param>
        /// <param name="listaDeObjetos"></param>
        private void GerarCabecalhosELinhas(SLDocument slDocument, Dictionary<string, string> cabecalhos, List<Object> listaDeObjetos)
        {
            var linhaExcel = SEGUNDA_LINHA_DA_PAGINA;

            // An empty list still produces the header row plus a blank row 2; the loop below then
            // has nothing to do.
            if (!listaDeObjetos.Any()) GerarDocumentoVazio(slDocument, cabecalhos, linhaExcel);

            foreach (var objeto in listaDeObjetos)
            {
                var coluna = PRIMEIRA_COLUNA_DA_PAGINA;
                foreach (var cabecalho in cabecalhos)
                {
                    // The header row is rewritten for every object, so for a non-empty list this
                    // loop is what fills row 1.
                    slDocument.SetCellValue(LINHA_DO_CABECALHO, coluna, cabecalho.Value);

                    // If the object's type has no property named by the key, the assignment
                    // expression evaluates to String.Empty. For example, a "Total" column on an
                    // object without a Total property gives an empty cell instead of an error.
                    var propridade = objeto.GetType().GetProperty(cabecalho.Key) != null
                        ? objeto.GetProperty(cabecalho.Key)
                        : ((IDictionary<String, Object>) new ExpandoObject())[cabecalho.Key] = String.Empty;

                    DefinirValorDaCelula(slDocument, propridade, linhaExcel, coluna);
                    coluna++;
                }
                linhaExcel++;
            }
        }

        /// <summary>
        ///     Define o valor de acordo com o tipo de variável.
        /// </summary>
        /// <param name="slDocument"></param>
        /// <param name="propridade"></param>
        /// <param name="linhaExcel"></param>
        /// <param name="coluna"></param>
        private void DefinirValorDaCelula(SLDocument slDocument, object propridade, int linhaExcel, int coluna)
        {
            // A null value writes an empty string, so the cell is still set and the columns stay
            // aligned.
            if (propridade == null)
            {
                slDocument.SetCellValue(linhaExcel, coluna, String.Empty);
                return;
            }

            var tipo = propridade.GetType();
            // These are exact type checks. Only decimal and Int32 are stored as numbers; long,
            // double or float fall through to ToString and are stored as text. A DateTime becomes
            // dd/MM/yyyy text with no time part, and a bool is written as the word Sim or Não.
            if (tipo == typeof(decimal))
                slDocument.SetCellValue(linhaExcel, coluna, Convert.ToDecimal(propridade));
            else if (tipo == typeof(Int32))
                slDocument.SetCellValue(linhaExcel, coluna, Convert.ToInt32(propridade));
            else if (tipo == typeof(DateTime))
                slDocument.SetCellValue(linhaExcel, coluna, ((DateTime) propridade).ToString("dd/MM/yyyy"));
            else if (tipo == typeof(bool))
                slDocument.SetCellValue(linhaExcel, coluna, (bool) propridade ? "Sim" : "Não");
            else
                slDocument.SetCellValue(linhaExcel, coluna, propridade.ToString());
        }

        /// <summary>
        ///     Caso o valor da lista seja vazio, o documento é criado com os cabeçalhos.
        /// </summary>
        /// <param name="slDocument"></param>
        /// <param name="cabecalhos"></param>
        /// <param name="linhaExcel"></param>
        private static void GerarDocumentoVazio(SLDocument slDocument, Dictionary<string, string> cabecalhos, int linhaExcel)
        {
            var coluna = PRIMEIRA_COLUNA_DA_PAGINA;
            foreach (var cabecalho in cabecalhos)
            {
                slDocument.SetCellValue(LINHA_DO_CABECALHO, coluna, cabecalho.Value);
                slDocument.SetCellValue(linhaExcel, coluna, String.Empty);
                coluna++;
            }
        }

        /// <summary>
        ///     Novo Método para adicionar as informações em planilhas.
        /// </summary>
        public void AdicionarInformacoes<T>(List<T> linhas, Dictionary<string, string> colunas, string nomeDaPagina)
        {
            // Works like the generic Adicionar but without the TableAdapter constraint or the
            // defaults, so any type is accepted and the caller must always supply colunas and
            // nomeDaPagina.
            var listaDeObjetos = new List<Object>();
            linhas.ForEach(c => { listaDeObjetos.Add(c); });

            LinhasEColunas = new Dictionary<List<Object>, Dictionary<string, string>>();
            LinhasEColunas.Add(listaDeObjetos, colunas);
            Folhas.Add(LinhasEColunas, nomeDaPagina);
        }

        /// <summary>
        ///     Novo método apra exportar a planilha com o progresso.
        /// </summary>
        /// <param name="diretorio"></param>
        /// <param name="backgroundWorker"></param>
        /// <param name="statusProgressoBase"></param>
        public void ExportarComProgresso(string diretorio, BackgroundWorker backgroundWorker, StatusProgressoBase statusProgressoBase)
        {
            // Kept in fields because GerarCabecalhosELinhasComProgresso and ReportarProgresso read
            // them from there rather than taking them as parameters.
            _backgroundWorker = backgroundWorker;
            _statusProgressoBase = statusProgressoBase;
            var slDocument = new SLDocument();

            var primeiraExecucao = false;
            foreach (var folha in Folhas)
            {
                var linhasEColunas = folha.Key;
                var nomeDaPagina = folha.Value;

                foreach (var linhaEcoluna in linhasEColunas)
                {
                    slDocument.RenameWorksheet(SLDocument.DefaultFirstSheetName, nomeDaPagina);

                    if (primeiraExecucao) slDocument.AddWorksheet(nomeDaPagina);

                    var cabecalhos = linhaEcoluna.Value;
                    var listaDeObjetos = linhaEcoluna.Key;

                    GerarCabecalhosELinhasComProgresso(slDocument, cabecalhos, listaDeObjetos);

                    // On cancellation this returns before SaveAs, so no file is written. A cancel
                    // seen inside a sheet's row loop also ends up here once that method returns.
                    if (_backgroundWorker.CancellationPending) return;
                }
                primeiraExecucao = true;
            }
            
            ReportarProgresso(_total, "Arquivo Excel", "Salvando Arquivo Excel.");
            slDocument.SaveAs(diretorio + ".xlsx");
        }

        /// <summary>
        ///     Método para gerar os cabecalhos com o progresso.
        /// </summary>
        /// <param name="slDocument"></param>
        /// <param name="cabecalhos"></param>
        /// <param name="listaDeObjetos"></param>
        private void GerarCabecalhosELinhasComProgresso(SLDocument slDocument, Dictionary<string, string> cabecalhos, List<Object> listaDeObjetos)
        {
            // Follows GerarCabecalhosELinhas, except that every key is read straight through
            // GetProperty without the ExpandoObject branch, and progress is reported after each
            // row.
            int linhaExcel = SEGUNDA_LINHA_DA_PAGINA;

            if (!listaDeObjetos.Any()) GerarDocumentoVazio(slDocument, cabecalhos, linhaExcel);

            foreach (var objeto in listaDeObjetos)
            {
                int coluna = PRIMEIRA_COLUNA_DA_PAGINA;
                foreach (var cabecalho in cabecalhos)
                {
                    slDocument.SetCellValue(LINHA_DO_CABECALHO, coluna, cabecalho.Value);

                    var propridade = objeto.GetProperty(cabecalho.Key);

                    DefinirValorDaCelula(slDocument, propridade, linhaExcel, coluna);
                    coluna++;
                }
                linhaExcel++;
                // Pre-increment, so the first row reported on a fresh instance is 1. Rows from
                // earlier sheets and earlier exports keep adding to the same count.
                ReportarProgresso(++_total, "Arquivo Excel", "Gerando informações no excel.");
                
                // Checked after each row, so cancellation takes effect within one row instead of
                // waiting for the whole sheet.
                if (_backgroundWorker.CancellationPending) return;
            }
        }

        /// <summary>
        /// Método da classe para reportar o progresso.
        /// </summary>
        /// <param name="progressoAtual"></param>
        /// <param name="legendaCorrente"></param>
        /// <param name="mensagemProgreso"></param>
        /// <param name="progressoTotal"></param>
        private void ReportarProgresso(int progressoAtual, string legendaCorrente, string mensagemProgreso, int progressoTotal = 0)
        {
            // Changes the shared status object in place and passes that same instance as the user
            // state of every report.
            _statusProgressoBase.LegendaCorrente = legendaCorrente;
            _statusProgressoBase.MensagemProgresso = mensagemProgreso;
            // A progressoTotal of 0, which is the default and the value every shown call uses,
            // keeps the existing TotalProgresso.
            _statusProgressoBase.TotalProgresso = progressoTotal != 0 ? progressoTotal : _statusProgressoBase.TotalProgresso;
            // BackgroundWorker.ReportProgress throws InvalidOperationException unless the worker
            // was set to report progress.
            _backgroundWorker.ReportProgress(progressoAtual, _statusProgressoBase);
        }
    }
}
