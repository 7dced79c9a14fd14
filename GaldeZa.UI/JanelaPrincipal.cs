/*
 * Lists every task from Tarefas.Todas and gathers the entity, period and output folder. On
 * Executar it runs the selected task's delegate with an Execucao and shows what came back: the
 * returned text, plus the contents of that file when it names one. If the task fails, the
 * exception is shown instead. Any startup connection error is shown in the result box when the
 * window opens.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GaldeZa.UI
{
    /// <summary>Janela principal dos três programas: as tarefas da biblioteca, a entidade, o período, a pasta de saída e o resultado.</summary>
    public class JanelaPrincipal : Form
    {
        private readonly ListBox _tarefas = new ListBox { Left = 10, Top = 30, Width = 300, Height = 330 };
        private readonly ComboBox _entidade = new ComboBox { Left = 420, Top = 30, Width = 350 };
        private readonly DateTimePicker _inicio = new DateTimePicker { Left = 420, Top = 65, Width = 160, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker _fim = new DateTimePicker { Left = 610, Top = 65, Width = 160, Format = DateTimePickerFormat.Short };
        private readonly TextBox _pasta = new TextBox { Left = 420, Top = 100, Width = 350 };
        private readonly Button _executar = new Button { Left = 420, Top = 135, Width = 150, Height = 30, Text = "Executar" };
        private readonly TextBox _resultado = new TextBox { Left = 320, Top = 180, Width = 450, Height = 180, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        public JanelaPrincipal(string titulo, string erroDeConexao)
        {
            Text = titulo;
            ClientSize = new Size(785, 375);
            var hoje = DateTime.Today;
            // The period defaults to the whole previous month. For any day in March this start is
            // 1 February.
            _inicio.Value = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(-1);
            // The first day of this month minus one day gives the last day of last month, such as
            // 28 or 29 February.
            _fim.Value = new DateTime(hoje.Year, hoje.Month, 1).AddDays(-1);
            _pasta.Text = Path.Combine(Path.GetTempPath(), "GaldeZa");
            Controls.Add(new Label { Left = 10, Top = 8, Width = 300, Text = "Tarefas" });
            Controls.Add(new Label { Left = 320, Top = 33, Width = 95, Text = "Entidade" });
            Controls.Add(new Label { Left = 320, Top = 68, Width = 95, Text = "Período" });
            Controls.Add(new Label { Left = 585, Top = 68, Width = 20, Text = "a" });
            Controls.Add(new Label { Left = 320, Top = 103, Width = 95, Text = "Pasta de saída" });
            Controls.AddRange(new Control[] { _tarefas, _entidade, _inicio, _fim, _pasta, _executar, _resultado });
            foreach (var tarefa in Tarefas.Todas)
                _tarefas.Items.Add(tarefa);
            // The first task is selected only when the list has items, so Executar normally has a
            // task to run.
            if (_tarefas.Items.Count > 0)
                _tarefas.SelectedIndex = 0;
            // A null error means the connection worked, so the box starts empty.
            _resultado.Text = erroDeConexao ?? string.Empty;
            _executar.Click += (s, e) => Executar();
        }

        private void Executar()
        {
            if (!(_tarefas.SelectedItem is Tarefa tarefa))
                return;
            try
            {
                // Many tasks read Pasta as an input file name. A value with an extension is left
                // alone, and only a value without one is created as a folder.
                if (!Path.HasExtension(_pasta.Text))
                    Directory.CreateDirectory(_pasta.Text);
                // The dates are cut to the day, dropping any time part, because the tasks compare
                // them against stored period dates with <= and >=.
                string arquivo = tarefa.Executar(new Execucao { Entidade = _entidade.Text, Inicio = _inicio.Value.Date, Fim = _fim.Value.Date, Pasta = _pasta.Text });
                // Some tasks return a message instead of a path. When no such file exists, only
                // that text is shown.
                _resultado.Text = arquivo + Environment.NewLine + Environment.NewLine + (File.Exists(arquivo) ? File.ReadAllText(arquivo) : string.Empty);
            }
            catch (Exception ex)
            {
                // The full exception, with its stack trace, goes to the box, so a failing task
                // leaves the window open.
                _resultado.Text = ex.ToString();
            }
        }
    }
}
