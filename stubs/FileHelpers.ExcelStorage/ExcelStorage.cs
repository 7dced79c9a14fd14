// Substituto do ExcelStorage do FileHelpers.ExcelStorage (FileHelpers.DataLink), que nenhum registro serve: lê as linhas
// da primeira folha da planilha com o EPPlus e converte cada uma no registro pelo próprio motor do FileHelpers.
using System;
using System.IO;
using System.Linq;
using OfficeOpenXml;

namespace FileHelpers.DataLink
{
    public class ExcelStorage
    {
        private readonly Type _tipoDoRegistro;

        public ExcelStorage(Type recordType)
        {
            _tipoDoRegistro = recordType;
        }

        /// <summary>A primeira linha e a primeira coluna dos dados (contadas a partir de 1).</summary>
        public int StartRow { get; set; } = 1;
        public int StartColumn { get; set; } = 1;
        public string FileName { get; set; }
        public bool OverrideFile { get; set; }

        /// <summary>Os registros das linhas, de StartRow até a primeira linha vazia, uma coluna por campo do registro.</summary>
        public object[] ExtractRecords()
        {
            var motor = new FileHelperEngine(_tipoDoRegistro);
            var separador = ((DelimitedRecordAttribute)Attribute.GetCustomAttribute(_tipoDoRegistro, typeof(DelimitedRecordAttribute)))?.Separator ?? "\t";
            var colunas = motor.Options.FieldCount;

            using (var pacote = new ExcelPackage(new FileInfo(FileName)))
            {
                var folha = pacote.Workbook.Worksheets.First();
                var linhas = new System.Collections.Generic.List<string>();
                for (var linha = StartRow; folha.Dimension != null && linha <= folha.Dimension.End.Row; linha++)
                {
                    var celulas = Enumerable.Range(StartColumn, colunas).Select(coluna => Texto(folha.Cells[linha, coluna].Value)).ToArray();
                    if (celulas.All(string.IsNullOrEmpty))
                        break;
                    linhas.Add(string.Join(separador, celulas));
                }

                var registros = motor.ReadString(string.Join(Environment.NewLine, linhas));
                var resultado = Array.CreateInstance(_tipoDoRegistro, registros.Length);
                Array.Copy(registros, resultado, registros.Length);
                return (object[])resultado;
            }
        }

        /// <summary>O texto da célula; as datas como ddMMyyyy, os números sem separador de milhar e com ponto decimal.</summary>
        private static string Texto(object valor)
        {
            switch (valor)
            {
                case null: return string.Empty;
                case DateTime data: return data.ToString("ddMMyyyy");
                case IFormattable numero: return numero.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                default: return valor.ToString();
            }
        }
    }
}
