// Substituto pequeno do SLDocument do SpreadsheetLight (que nenhum registro serve), escrito a partir
// dos seus chamadores no produto (ExportadorParaExcel): uma pasta de trabalho que começa com a folha
// "Sheet1", escreve na folha escolhida e grava o .xlsx. O trabalho fica com o EPPlus (OfficeOpenXml).
using System;
using System.IO;
using OfficeOpenXml;

namespace SpreadsheetLight
{
    public class SLDocument
    {
        public const string DefaultFirstSheetName = "Sheet1";

        private readonly ExcelPackage _pacote = new ExcelPackage();
        private ExcelWorksheet _folhaAtual;

        public SLDocument()
        {
            _folhaAtual = _pacote.Workbook.Worksheets.Add(DefaultFirstSheetName);
        }

        /// <summary>Dá outro nome a uma folha; falso se ela não existe ou se o novo nome já está em uso.</summary>
        public bool RenameWorksheet(string nomeAtual, string novoNome)
        {
            var folha = _pacote.Workbook.Worksheets[nomeAtual];
            if (folha == null || _pacote.Workbook.Worksheets[novoNome] != null) return false;
            folha.Name = novoNome;
            return true;
        }

        /// <summary>Acrescenta uma folha e passa a escrever nela; falso se o nome já está em uso.</summary>
        public bool AddWorksheet(string nome)
        {
            if (_pacote.Workbook.Worksheets[nome] != null) return false;
            _folhaAtual = _pacote.Workbook.Worksheets.Add(nome);
            return true;
        }

        public bool SetCellValue(int linha, int coluna, string valor) => Definir(linha, coluna, valor);
        public bool SetCellValue(int linha, int coluna, decimal valor) => Definir(linha, coluna, valor);
        public bool SetCellValue(int linha, int coluna, int valor) => Definir(linha, coluna, valor);

        private bool Definir(int linha, int coluna, object valor)
        {
            if (linha < 1 || coluna < 1) return false;
            _folhaAtual.Cells[linha, coluna].Value = valor;
            return true;
        }

        /// <summary>Ajusta a largura das colunas do intervalo (índices a partir de 1) ao seu conteúdo.</summary>
        public void AutoFitColumn(int colunaInicial, int colunaFinal)
        {
            for (var coluna = Math.Max(1, colunaInicial); coluna <= colunaFinal; coluna++)
                _folhaAtual.Column(coluna).AutoFit();
        }

        /// <summary>Deixa a altura das linhas do intervalo (índices a partir de 1) seguir o seu conteúdo.</summary>
        public void AutoFitRow(int linhaInicial, int linhaFinal)
        {
            for (var linha = Math.Max(1, linhaInicial); linha <= linhaFinal; linha++)
                _folhaAtual.Row(linha).CustomHeight = false;
        }

        public void SaveAs(string caminho)
        {
            _pacote.SaveAs(new FileInfo(caminho));
        }
    }
}
