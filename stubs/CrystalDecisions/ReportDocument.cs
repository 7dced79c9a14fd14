// Substituto do Crystal Reports (CrystalDecisions). O Crystal é um renderizador e não está aqui: este
// ReportDocument guarda o arquivo .rpt carregado, os valores dos parâmetros que o arquivo declara (os
// nomes que estão escritos nele) e o logon do banco; a exportação em PDF entrega essas linhas ao
// substituto do FastReport, que escreve o PDF. Não lê as tabelas do .rpt nem manda nada à impressora.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat
    }

    public class NameValuePair2
    {
        public object Name { get; set; }
        public object Value { get; set; }
    }

    public class ConnectionInfo
    {
        public string UserID { get; set; }
        public string ServerName { get; set; }
        public string Password { get; set; }
        public string DatabaseName { get; set; }
        public bool AllowCustomConnection { get; set; }
        public List<NameValuePair2> LogonProperties { get; } = new List<NameValuePair2>();
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
    }

    public class ParameterField
    {
        public string Name { get; set; }
        public object CurrentValue { get; set; }
    }

    /// <summary>Os parâmetros do relatório: os nomes que o texto do .rpt carregado traz (em ASCII ou em UTF-16).</summary>
    public class ParameterFields : List<ParameterField>
    {
        internal string TextoDoRelatorio { get; set; } = string.Empty;

        public ParameterField Find(string name, string reportName)
        {
            var campo = this.FirstOrDefault(p => p.Name == name);
            if (campo == null && !string.IsNullOrEmpty(name) && TextoDoRelatorio.Contains(name))
                Add(campo = new ParameterField { Name = name });
            return campo;
        }
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Table
    {
        public TableLogOnInfo LogOnInfo { get; private set; } = new TableLogOnInfo();

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo) => LogOnInfo = logOnInfo;
    }

    public class Tables : List<Table>
    {
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    public class ReportDocument : IDisposable
    {
        private string _arquivo;
        private string _logon;

        public Database Database { get; } = new Database();
        public ParameterFields ParameterFields { get; } = new ParameterFields();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        public void Load(string filename)
        {
            _arquivo = filename;
            var bytes = File.ReadAllBytes(filename);
            ParameterFields.Clear();
            ParameterFields.TextoDoRelatorio = Encoding.GetEncoding(1252).GetString(bytes) + "\0" + Encoding.Unicode.GetString(bytes);
        }

        public void SetDatabaseLogon(string user, string password, string server, string database) => _logon = $"{user}@{server}/{database}";

        public void SetParameterValue(string name, object value) =>
            (ParameterFields.Find(name, "") ?? throw new ArgumentException($"O relatório não tem o parâmetro {name}.")).CurrentValue = value;

        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN) =>
            throw new NotSupportedException($"O Crystal Reports não está nesta máquina: não há como imprimir em [{PrintOptions.PrinterName}].");

        public Stream ExportToStream(ExportFormatType formatType)
        {
            var relatorio = new FastReport.Report();
            var linhas = new List<string> { Path.GetFileName(_arquivo), $"Banco: {_logon}" };
            linhas.AddRange(ParameterFields.Select(p => $"{p.Name} = {p.CurrentValue}"));
            relatorio.RegisterData(linhas, "Parametros");
            relatorio.GetDataSource("Parametros").Enabled = true;
            relatorio.Prepare();
            var pdf = new MemoryStream();
            new FastReport.Export.Pdf.PDFExport().Export(relatorio, pdf);
            pdf.Position = 0;
            return pdf;
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            using (var pdf = ExportToStream(formatType))
            using (var arquivo = File.Create(fileName))
                pdf.CopyTo(arquivo);
        }

        public void Close()
        {
        }

        public void Dispose() => Close();
    }
}

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>Sem o visualizador do Crystal: um controle vazio que guarda o relatório.</summary>
    public class CrystalReportViewer : System.Windows.Forms.Control
    {
        public object ReportSource { get; set; }

        public void PrintReport() =>
            throw new NotSupportedException("O Crystal Reports não está nesta máquina: não há como imprimir o relatório.");
    }
}
