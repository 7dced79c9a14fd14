// Substituto do FastReport .NET. O FastReport é um renderizador e não está aqui: este Report guarda o
// layout (.frx) que o produto carrega e os dados que ele registra, "prepara" o relatório como linhas
// de texto (cada fonte de dados habilitada e as suas linhas) e as entrega à exportação em PDF.
// Não desenha o layout nem manda nada à impressora; a pré-visualização abre o PDF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    public enum PrintMode
    {
        Default
    }

    public class PrintSettings
    {
        public string Printer { get; set; }
        public PrintMode PrintMode { get; set; }
        public bool ShowDialog { get; set; }
        public bool PrintToFile { get; set; }
        public string PrintToFileName { get; set; }
    }

    /// <summary>Base dos objetos de um relatório: cada um sabe a que relatório pertence.</summary>
    public abstract class Base
    {
        public Report Report => this as Report;
    }

    public class Report : Base, IDisposable
    {
        private readonly List<DataSourceBase> _fontes = new List<DataSourceBase>();
        private byte[] _layout = new byte[0];

        public PrintSettings PrintSettings { get; } = new PrintSettings();

        /// <summary>As linhas do relatório preparado.</summary>
        internal List<string> Paginas { get; } = new List<string>();

        public void Load(Stream stream)
        {
            stream.Position = 0;
            using (var copia = new MemoryStream())
            {
                stream.CopyTo(copia);
                _layout = copia.ToArray();
            }
        }

        public void RegisterData(IEnumerable data, string name)
        {
            _fontes.RemoveAll(f => f.Name == name);
            _fontes.Add(new DataSourceBase(name, data));
        }

        public DataSourceBase GetDataSource(string alias) => _fontes.FirstOrDefault(f => f.Name == alias);

        public bool Prepare() => Prepare(false);

        public bool Prepare(bool append)
        {
            if (!append)
                Paginas.Clear();
            foreach (var fonte in _fontes.Where(f => f.Enabled))
            {
                Paginas.Add($"[{fonte.Name}]");
                foreach (var linha in fonte.Data.Cast<object>())
                    Paginas.Add(Descrever(linha));
            }
            return true;
        }

        /// <summary>Grava o layout carregado (o .frx), como o FastReport grava o relatório.</summary>
        public void Save(string fileName) => File.WriteAllBytes(fileName, _layout);

        public void Export(ExportBase export, string fileName) => export.Export(this, fileName);

        public void Print()
        {
            if (!PrintSettings.PrintToFile)
                throw new NotSupportedException("O FastReport não está nesta máquina: só a impressão para arquivo (PDF) é feita.");
            new Export.Pdf.PDFExport().Export(this, PrintSettings.PrintToFileName);
        }

        public void PrintPrepared(PrinterSettings printerSettings) =>
            throw new NotSupportedException($"O FastReport não está nesta máquina: não há como imprimir em [{printerSettings?.PrinterName}].");

        /// <summary>Sem a pré-visualização do FastReport: abre o PDF do relatório preparado no visualizador do sistema; numa máquina
        /// sem visualizador, o PDF fica na pasta temporária.</summary>
        public void Show()
        {
            var pdf = Path.Combine(Path.GetTempPath(), $"Relatorio{DateTime.Now:yyyyMMddHHmmssfff}.pdf");
            new Export.Pdf.PDFExport().Export(this, pdf);
            try { Process.Start(new ProcessStartInfo(pdf) { UseShellExecute = true }); }
            catch (System.ComponentModel.Win32Exception) { }
        }

        public void Clear()
        {
            _fontes.Clear();
            Paginas.Clear();
        }

        public void Dispose() => Clear();

        private static string Descrever(object linha)
        {
            if (linha == null || linha is string || linha.GetType().IsPrimitive || linha is decimal || linha is DateTime)
                return Convert.ToString(linha);
            return string.Join("; ", linha.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => $"{p.Name}: {p.GetValue(linha, null)}"));
        }
    }
}

namespace FastReport.Data
{
    public class DataSourceBase
    {
        internal DataSourceBase(string name, IEnumerable data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }
        public bool Enabled { get; set; }
        internal IEnumerable Data { get; }
    }
}
