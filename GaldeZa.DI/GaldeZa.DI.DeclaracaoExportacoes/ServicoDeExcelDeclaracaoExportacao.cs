/*
 * Moves export declarations between DeclaracaoExportacao objects and an Excel workbook. Export
 * writes three sheets: the header rows, the item lines of the first declaration, and a help sheet
 * built from one ExcelExempleWrite. Import reads the workbook and finds the header and lines
 * sheets by name. It builds a declaration from the first header row, gathers conversion and length
 * problems in Errors, and throws them together. Only when no errors were gathered does it copy the
 * header fields and the merged items into the declaration given to InicializeImport.
 * InicializeImport must run first, because FillExportSap and GetItensToDocSap read the
 * _declaracaoExportDoc it sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GaldeZa.DI.Excel;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class ServicoDeExcelDeclaracaoExportacao
    {
        private readonly ExportadorParaExcel _exportadorExcel = new ExportadorParaExcel();
        private readonly ImportadorDeExcel _importadorExcel = new ImportadorDeExcel();
        /// <summary>
        /// Collects messages from the decimal and date conversions and from the length checks, and
        /// ThrowIfErrorsData reads it. This class only ever adds to it, so its entries last as long
        /// as the instance.
        /// </summary>
        private readonly List<string> Errors = new List<string>();
        /// <summary>
        /// Target of an import; set by InicializeImport and then overwritten field by field in
        /// FillExportSap.
        /// </summary>
        private DeclaracaoExportacao _declaracaoExportDoc;
        private readonly string NAME_PAGE_EXPORT = "Cabeçalho Exportação";
        private readonly string NAME_PAGE_LINES_EXPORT = "Linhas Exportação";
        private readonly string NAME_PAGE_DICT = "Exemplos de preenchimento";

        #region Metodos

        public void ExportDeclaracaoExcel(string diretorio, List<DeclaracaoExportacao> linhaExport)
        {
            // Only the first declaration's items reach the lines sheet; an empty list yields an
            // empty item list instead of a null.
            var itens = linhaExport.FirstOrDefault()?.Itens ?? new List<DeclaracaoExportacaoItens>();
            
            _exportadorExcel.AdicionarInformacoes(linhaExport, GetExport(), NAME_PAGE_EXPORT);
            _exportadorExcel.AdicionarInformacoes(itens, GetLinesExport(), NAME_PAGE_LINES_EXPORT);
            _exportadorExcel.AdicionarInformacoes(GetExempleItens(), GetLinesDict(), NAME_PAGE_DICT);

            _exportadorExcel.Exportar(diretorio, true);
        }

        public void InicializeImport(DeclaracaoExportacao declaracaoExport, string diretorio)
        {
            _declaracaoExportDoc = declaracaoExport;

            // Either table is null when its sheet name is absent, and the ?. turns that into a
            // null TableName, which triggers the template error below.
            var (declaracaoExcel, declaracaoLinhasExcel) = GetPageExportExcel(diretorio);

            if (declaracaoExcel?.TableName == null || declaracaoLinhasExcel?.TableName == null)
            {
                throw new Exception(ExcelExempleWrite.GetErrorPageNotFound());
            }
            
            // Runs only after both required sheets were found.
            GetDeclaracaoExport(declaracaoExcel, declaracaoLinhasExcel);
        }

        public (DataTable, DataTable) GetPageExportExcel(string diretorio)
        {
            var dataTables = ImportDeclaracaoExportExcel(diretorio);
            // Sheets are matched by exact name against the constants above, and the first match
            // wins.
            var declaracaoExcel = dataTables.FirstOrDefault(x=>x.TableName == NAME_PAGE_EXPORT);
            var declaracaoLinhasExcel = dataTables.FirstOrDefault(x=>x.TableName == NAME_PAGE_LINES_EXPORT);
            
            return (declaracaoExcel, declaracaoLinhasExcel);
        }

        public List<DataTable> ImportDeclaracaoExportExcel(string diretorio)
        {
            return _importadorExcel.LeituraDeArquivoExcel(diretorio, false);
        }

        private void GetDeclaracaoExport(DataTable declaracaoExcel, DataTable declaracaoLinhasExcel)
        {
            // Parsing comes first because the conversion helpers add to Errors. Validation then
            // adds the length errors and throws if Errors has any entries, so FillExportSap is
            // reached only when the list is still empty.
            var declaracao = SerializeDeclaracaoExportExcel(declaracaoExcel, declaracaoLinhasExcel);
           
            ValidateData(declaracao);
           
            FillExportSap(declaracao);
        }

        public void FillExportSap(DeclaracaoExportacao declaracao)
        {
            _declaracaoExportDoc.NumeroDeclaracao     = declaracao.NumeroDeclaracao;
            _declaracaoExportDoc.NumeroRegistro       = declaracao.NumeroRegistro;
            _declaracaoExportDoc.NumeroConhecimento   = declaracao.NumeroConhecimento;
            _declaracaoExportDoc.PaisDestino          = declaracao.PaisDestino;
            _declaracaoExportDoc.UFDestino            = declaracao.UFDestino;
            _declaracaoExportDoc.DataDeclaracao       = declaracao.DataDeclaracao;
            _declaracaoExportDoc.DataRegistro         = declaracao.DataRegistro;
            _declaracaoExportDoc.DataConhecimento     = declaracao.DataConhecimento;
            _declaracaoExportDoc.DataAverbacao        = declaracao.DataAverbacao;
            _declaracaoExportDoc.Local                = declaracao.Local;
            _declaracaoExportDoc.NaturezaId           = declaracao.NaturezaId;
            _declaracaoExportDoc.TipoConhecimentoId   = declaracao.TipoConhecimentoId;
            _declaracaoExportDoc.TipoDocumentoId      = declaracao.TipoDocumentoId;
            GetItensToDocSap(declaracao);
            _declaracaoExportDoc.Itens                = declaracao.Itens;
        }

        /// <summary>
        /// Builds one entry per item already on the target, in the target's order. Sheet lines are
        /// matched by ItemCode and LineNum, and the first match wins. For example, target items
        /// (A,0),(B,1) and sheet lines (A,0),(C,5) give [sheet A0, target B1]. C5 is dropped
        /// because no target item matches it.
        /// </summary>
        public void GetItensToDocSap(DeclaracaoExportacao declaracao)
        {
            var itensCorrigidos = new List<DeclaracaoExportacaoItens>();
            var itensDeclaracao = declaracao.Itens;
            foreach (DeclaracaoExportacaoItens itemSap in _declaracaoExportDoc.Itens)
            {
                var checkItem = itensDeclaracao.FirstOrDefault(x=>x.ItemCode == itemSap.ItemCode && x.LineNum == itemSap.LineNum);

                if (checkItem == null)
                {
                    // With no sheet match the existing item is kept, so the copy below just
                    // assigns the item's fields to itself.
                    checkItem = itemSap;
                }

                SerializeLinesSapToExport(itemSap, checkItem);
                itensCorrigidos.Add(checkItem);
            }

            declaracao.Itens = itensCorrigidos;
        }

        /// <summary>
        /// Carries the existing item's identifying and document fields onto the sheet item. The
        /// values parsed from the sheet (LineTotal, qExport, nDraw, nRE, chNFe) stay as read.
        /// </summary>
        private static void SerializeLinesSapToExport(DeclaracaoExportacaoItens item, DeclaracaoExportacaoItens declaracaoItem)
        {
            declaracaoItem.DocEntry     = item.DocEntry;
            declaracaoItem.ItemName     = item.ItemName;
            declaracaoItem.Model        = item.Model;
            declaracaoItem.SubStr       = item.SubStr;
            declaracaoItem.DocNum       = item.DocNum;
            declaracaoItem.Id           = item.Id;
            declaracaoItem.Serial       = item.Serial;
            declaracaoItem.SeqCode      = item.SeqCode;
            declaracaoItem.ObjType      = item.ObjType;
            declaracaoItem.DocDate      = item.DocDate;
            declaracaoItem.StateRecord  = item.StateRecord;
        }

        private void ValidateData(DeclaracaoExportacao declaracao)
        {
            ValidateDataExport(declaracao);
            
            ValidateFieldsExportLines(declaracao.Itens);
            
            ThrowIfErrorsData();
        }

        private void ThrowIfErrorsData()
        {
            if (!Errors.Any())
            {
                return;
            }

            // Grouping by text drops repeated messages but keeps the order in which each first
            // appeared. For example, three bad decimals yield one decimal message. The messages
            // are joined with no separator because each one already ends in a newline.
            throw new Exception(string.Join("", Errors.GroupBy(erro=>erro)
                                                        .Select(x=>x.FirstOrDefault())));
        }

        private List<DeclaracaoExportacaoItens> ImportLinesExport(DataTable lines)
        {
            var linesExport = new List<DeclaracaoExportacaoItens>();
            
            // Each data row of the lines sheet becomes one item, with no filtering of blank rows.
            foreach (var column in lines.AsEnumerable())
            {
                var exportItens = SerializeExportItens(column);
                
                linesExport.Add(exportItens);
            }

            return linesExport;
        }

        public DeclaracaoExportacao SerializeDeclaracaoExportExcel(DataTable exportExcel, DataTable exportLinesExcel)
        {
            // Columns are looked up by caption (FieldsDescription), the same captions GetExport
            // pairs with the property names. A caption that is not a column makes the DataRow
            // indexer throw ArgumentException. Every header row is mapped, and each mapping parses
            // the whole lines sheet again, which can add duplicate conversion messages.
            var exportExecution = exportExcel.AsEnumerable().Select(column=> new DeclaracaoExportacao
            {
                NumeroDeclaracao    = column[DeclaracaoExportacao.FieldsDescription.NumeroDeclaracao].To<string>(), 
                NumeroRegistro      = column[DeclaracaoExportacao.FieldsDescription.NumeroRegistro].To<string>(), 
                NumeroConhecimento  = column[DeclaracaoExportacao.FieldsDescription.NumeroConhecimento].To<string>(), 
                PaisDestino         = column[DeclaracaoExportacao.FieldsDescription.PaisDestino].To<string>(), 
                UFDestino           = column[DeclaracaoExportacao.FieldsDescription.UFDestino].To<string>(),
                DataDeclaracao      = ConvertValidateDateTime(column[DeclaracaoExportacao.FieldsDescription.DataDeclaracao]),
                DataRegistro        = ConvertValidateDateTime(column[DeclaracaoExportacao.FieldsDescription.DataRegistro]), 
                DataConhecimento    = ConvertValidateDateTime(column[DeclaracaoExportacao.FieldsDescription.DataConhecimento]),
                DataAverbacao       = ConvertValidateDateTime(column[DeclaracaoExportacao.FieldsDescription.DataAverbacao]),
                Local               = column[DeclaracaoExportacao.FieldsDescription.Local].To<string>(),
                NaturezaId          = column[DeclaracaoExportacao.FieldsDescription.NaturezaId].To<int>(),
                TipoConhecimentoId  = column[DeclaracaoExportacao.FieldsDescription.TipoConhecimentoId].To<int>(),
                TipoDocumentoId     = column[DeclaracaoExportacao.FieldsDescription.TipoDocumentoId].To<int>(),
                Itens               = ImportLinesExport(exportLinesExcel)
                
            }).ToList();

            // Only the first header row is used; an empty header sheet returns null.
            return exportExecution.FirstOrDefault();
        }

        public DeclaracaoExportacaoItens SerializeExportItens(DataRow column)
        {
            return new DeclaracaoExportacaoItens
            {
                LineNum     = column[DeclaracaoExportacaoItens.FieldsDescription.LineNum].To<int>(),
                ItemCode    = column[DeclaracaoExportacaoItens.FieldsDescription.ItemCode].To<string>(),
                LineTotal   = ConvertValidateDecimal(column[DeclaracaoExportacaoItens.FieldsDescription.LineTotal]),
                qExport     = ConvertValidateDecimal(column[DeclaracaoExportacaoItens.FieldsDescription.qExport]),
                nDraw       = column[DeclaracaoExportacaoItens.FieldsDescription.nDraw].To<string>(),
                nRE         = column[DeclaracaoExportacaoItens.FieldsDescription.nRE].To<string>(),
                chNFe       = column[DeclaracaoExportacaoItens.FieldsDescription.chNFe].To<string>()
            };
        }

        public void ValidateDataExport(DeclaracaoExportacao declaracao)
        {
            var configCampos = ObterConfigCamposExport();
            
            ValidateLenghFieldStrings(configCampos, declaracao);
        }

        public void ValidateFieldsExportLines(List<DeclaracaoExportacaoItens> declaracaoItens)
        {
            var configCampos = ObterConfigCamposExportLinhas();

            foreach (var item in declaracaoItens)
            {
                ValidateLenghFieldStrings(configCampos, item);
            }
        }

        /// <summary>
        /// Reads each named property of the object through GetProperty and skips it when the value
        /// is not a non-null string. A value longer than the limit adds a message, while one equal
        /// to the limit passes. For example, UFDestino "GOX" has length 3, which is over 2, so it
        /// adds "Campo UFDestino não pode ser maior que 2 caracteres".
        /// </summary>
        public void ValidateLenghFieldStrings(Dictionary<string, int> dictCampos, object declaracao)
        {
            foreach (var campo in dictCampos)
            {
                var valueField = declaracao.GetProperty(campo.Key) as string;

                if (valueField == null)
                {
                    continue;
                }

                var lenghfield = campo.Value;
                    
                if (valueField.Length <= lenghfield)
                {
                    continue;
                }
                        
                Errors.Add($"Campo {campo.Key} não pode ser maior que {campo.Value} caracteres\n");
            }
        }

        public decimal ConvertValidateDecimal(object value)
        {
            // pt-BR uses a comma as the decimal separator.
            var culture    = new CultureInfo("pt-BR");
            var valueField = value.To<string>();

            // An empty cell becomes zero without adding an error.
            if (string.IsNullOrEmpty(valueField))
            {
                return decimal.Zero;
            }

            // AllowDecimalPoint alone rejects a sign, whitespace and group separators. So
            // "10020,25" gives 10020.25, while "1.000,5" and "-5" fail, add the conversion message
            // and return zero.
            if (decimal.TryParse(valueField, NumberStyles.AllowDecimalPoint, culture.NumberFormat, out var valueConverted))
            {
                return valueConverted;
            }
            
            Errors.Add(ExcelExempleWrite.GetErrorConvertDecimal());
            
            return decimal.Zero;
        }

        public DateTime ConvertValidateDateTime(object date)
        {
            var culture      = new CultureInfo("pt-BR");
            // A DateTime cell is rendered as dd/MM/yyyy. A string cell passes through as its own
            // text, because strings ignore the format. A null or DBNull cell becomes an empty
            // string.
            var dateFormated = string.Format(culture, "{0:dd/MM/yyyy}", date);
            
            if (string.IsNullOrEmpty(dateFormated))
            {
                // A blank date cell yields the current time, with no error.
                return DateTime.Now;
            }

            // Parsing with pt-BR reads the day before the month, matching the dd/MM/yyyy text
            // built above. A failure adds a message and falls back to the current time.
            if (DateTime.TryParse(dateFormated, culture, DateTimeStyles.None, out var dateConveted))
            {
                return dateConveted;
            }
            
            Errors.Add(ExcelExempleWrite.GetErrorConvertDateTime());
            
            return DateTime.Now;
        }

        /// <summary>
        /// Maximum lengths for the header fields. Each key must equal a DeclaracaoExportacao
        /// property name, because ValidateLenghFieldStrings reads the property by that key.
        /// </summary>
        public Dictionary<string, int> ObterConfigCamposExport()
        {
            return new Dictionary<string, int>
            {
                {"NumeroDeclaracao", 14},
                {"NumeroRegistro", 14},
                {"NumeroConhecimento", 19},
                {"PaisDestino", 3},
                {"UFDestino", 2}
            };
        }

        /// <summary>
        /// Maximum lengths for the item fields, keyed by DeclaracaoExportacaoItens property names.
        /// </summary>
        public Dictionary<string, int> ObterConfigCamposExportLinhas()
        {
            return new Dictionary<string, int>
            {
                {"ItemCode", 50},
                {"nDraw", 20},
                {"nRE", 12},
                {"chNFe", 44}
            };
        }

        /// <summary>
        /// Pairs each header property name with its column caption. SerializeDeclaracaoExportExcel
        /// reads the import columns by the same captions, so a changed caption affects both
        /// directions. The UFDestino key is a literal and must keep matching the property name.
        /// </summary>
        public Dictionary<string, string> GetExport()
        {
            return new Dictionary<string, string>
            {
                [DeclaracaoExportacao.FieldsName.NumeroDeclaracao]  = DeclaracaoExportacao.FieldsDescription.NumeroDeclaracao,
                [DeclaracaoExportacao.FieldsName.NumeroRegistro]    = DeclaracaoExportacao.FieldsDescription.NumeroRegistro,
                [DeclaracaoExportacao.FieldsName.NumeroConhecimento]= DeclaracaoExportacao.FieldsDescription.NumeroConhecimento,
                [DeclaracaoExportacao.FieldsName.PaisDestino]       = DeclaracaoExportacao.FieldsDescription.PaisDestino,
                ["UFDestino"]       = DeclaracaoExportacao.FieldsDescription.UFDestino,
                [DeclaracaoExportacao.FieldsName.DataDeclaracao]    = DeclaracaoExportacao.FieldsDescription.DataDeclaracao,
                [DeclaracaoExportacao.FieldsName.DataRegistro]      = DeclaracaoExportacao.FieldsDescription.DataRegistro,
                [DeclaracaoExportacao.FieldsName.DataConhecimento]  = DeclaracaoExportacao.FieldsDescription.DataConhecimento,
                [DeclaracaoExportacao.FieldsName.DataAverbacao]     = DeclaracaoExportacao.FieldsDescription.DataAverbacao,
                [DeclaracaoExportacao.FieldsName.Local]             = DeclaracaoExportacao.FieldsDescription.Local,
                [DeclaracaoExportacao.FieldsName.NaturezaId]        = DeclaracaoExportacao.FieldsDescription.NaturezaId,
                [DeclaracaoExportacao.FieldsName.TipoConhecimentoId]= DeclaracaoExportacao.FieldsDescription.TipoConhecimentoId,
                [DeclaracaoExportacao.FieldsName.TipoDocumentoId]   = DeclaracaoExportacao.FieldsDescription.TipoDocumentoId
            };
        }

        /// <summary>
        /// Pairs each item property name with its caption, and SerializeExportItens reads the
        /// import columns by those captions.
        /// </summary>
        public Dictionary<string, string> GetLinesExport()
        {
            return new Dictionary<string, string>
            {
                [DeclaracaoExportacaoItens.FieldsName.LineNum]  = DeclaracaoExportacaoItens.FieldsDescription.LineNum,
                [DeclaracaoExportacaoItens.FieldsName.ItemCode] = DeclaracaoExportacaoItens.FieldsDescription.ItemCode,
                [DeclaracaoExportacaoItens.FieldsName.LineTotal]= DeclaracaoExportacaoItens.FieldsDescription.LineTotal,
                [DeclaracaoExportacaoItens.FieldsName.qExport]  = DeclaracaoExportacaoItens.FieldsDescription.qExport,
                [DeclaracaoExportacaoItens.FieldsName.nDraw]    = DeclaracaoExportacaoItens.FieldsDescription.nDraw,
                [DeclaracaoExportacaoItens.FieldsName.nRE]      = DeclaracaoExportacaoItens.FieldsDescription.nRE,
                [DeclaracaoExportacaoItens.FieldsName.chNFe]    = DeclaracaoExportacaoItens.FieldsDescription.chNFe
            };
        }

        /// <summary>
        /// Keys are ExcelExempleWrite property names, so each help-sheet column shows the guidance
        /// text filled in by its constructor.
        /// </summary>
        public Dictionary<string, string> GetLinesDict()
        {
            return new Dictionary<string, string>
            {
                [ExcelExempleWrite.FieldsName.TipoConhecimento] = ExcelExempleWrite.FieldsDescription.TipoConhecimento,
                [ExcelExempleWrite.FieldsName.Natureza]         = ExcelExempleWrite.FieldsDescription.Natureza,
                [ExcelExempleWrite.FieldsName.TipoDocumento]    = ExcelExempleWrite.FieldsDescription.TipoDocumento,
                [ExcelExempleWrite.FieldsName.Datas]            = ExcelExempleWrite.FieldsDescription.Datas,
                [ExcelExempleWrite.FieldsName.ValueAndQuantity] = ExcelExempleWrite.FieldsDescription.ValueAndQuantity,
                [ExcelExempleWrite.FieldsName.Country]          = ExcelExempleWrite.FieldsDescription.Country
            };
        }

        private List<ExcelExempleWrite> GetExempleItens()
        { 
            // The help sheet gets a single row, and the constructor fills in every text.
            return new List<ExcelExempleWrite> {new ExcelExempleWrite()};
        }

        #endregion
    }
    
    /// <summary>
    /// A single row of the help sheet. The constructor fills six string properties with fill-in
    /// guidance, and the static methods provide the messages the import service adds to its error
    /// list.
    /// </summary>
    internal sealed class ExcelExempleWrite
    {
        public ExcelExempleWrite()
        {
            WriteStringFields();
        }

        private void WriteStringFields()
        {
            Natureza         = GetStringTypeNatureza();
            TipoDocumento    = GetStringTypeDeclaracao();
            TipoConhecimento = GetStringTipoConhecimento();
            Datas            = GetStringFormatDate();
            ValueAndQuantity = GetStringFormatValues();
            Country          = GetStringFormatCountry();
        }

        /// <summary>
        /// Keys used by GetLinesDict; each must equal one of the properties below.
        /// </summary>
        public struct FieldsName
        {
            public static string Natureza = "Natureza";
            public static string TipoConhecimento = "TipoConhecimento";
            public static string TipoDocumento = "TipoDocumento";
            public static string Datas = "Datas";
            public static string ValueAndQuantity = "ValueAndQuantity";
            public static string Country = "Country";
        }
        
        /// <summary>
        /// Captions shown as column headers on the help sheet.
        /// </summary>
        public struct FieldsDescription
        {
            public static string Natureza = "Natureza";
            public static string TipoConhecimento = "Tipo Conhecimento";
            public static string TipoDocumento = "Tipo Documento";
            public static string Datas = "Datas em geral";
            public static string ValueAndQuantity = "Valores e quantidades";
            public static string Country = "Países e Estados";
        }

        public string Natureza { get; set; }
        public string TipoConhecimento { get; set; }
        public string TipoDocumento { get; set; }
        public string Datas { get; set; }
        public string ValueAndQuantity { get; set; }
        public string Country { get; set; }

        public static string GetStringFormatCountry()
        {
            // Verbatim strings keep their line breaks and leading spaces, so the cell text keeps
            // that layout.
            return @"
                     Países e estados são preenchidos usando suas SIGLAS, 
                     Exemplo Estados: GO / DF 
                     Exemplo Países: BR / EUA ";
        }
        
        private static string GetStringFormatValues()
        {
            return @"
                    Formato BR separando decimal por virgula apenas
                    Exemplos: 10020,25 , 0,2555 ou valores inteiros ";
        }

        public static string GetErrorConvertDecimal()
        {
            // Ends with a newline because ThrowIfErrorsData joins messages with no separator.
            return "O campo de valor ou quantidade está incorreto, deve ser informado apenas com virgula para separar os decimais EX: 10000,5\n";
        }

        public static string GetErrorConvertDateTime()
        {
            return "O campo de valor ou quantidade está incorreto, deve ser informado apenas com virgula para separar os decimais EX: 10000,5\n";
        }

        public static string GetErrorPageNotFound()
        {
            // Thrown directly by InicializeImport when a required sheet is missing, not collected
            // in Errors.
            return "O modelo Excel não está de acordo com o padrão disponibilizado\n";
        }

        private static string GetStringFormatDate()
        {
            return @"
                     Formato BR
                     Exemplo: dd/MM/yyyy";
        }

        public string GetStringTypeNatureza()
        {
            return @"
                     ID = 0 Descrição = 'Declaração de Exportação' 
                     ID = 1 Descrição = 'Declaração Simplificada de Exportação' 
                     ID = 2 Descrição = 'Declaração Única de Exportação' ";
        }

        public string GetStringTypeDeclaracao()
        {
            return @"
                     ID = 1 Descrição = 'Exportação Direta'
                     ID = 2 Descrição = 'Exportação Indireta'";
        }

        private string GetStringTipoConhecimento()
        {
            // The IDs listed here are not consecutive, and the listed values are the ones
            // TipoConhecimentoId is meant to take.
            return @"
                     ID = 1 Descrição = 'AWB'
                     ID = 2 Descrição = 'MAWB'
                     ID = 3 Descrição = 'HAWB'
                     ID = 4 Descrição = 'COMAT'
                     ID = 6 Descrição = 'R. EXPRESSAS'
                     ID = 7 Descrição = 'ETIQ. REXPRESSAS'
                     ID = 8 Descrição = 'HR. EXPRESSAS'
                     ID = 9 Descrição = 'AV7'
                     ID = 10 Descrição = 'BL'
                     ID = 11 Descrição = 'MBL'
                     ID = 12 Descrição = 'HBL'
                     ID = 13 Descrição = 'CRT'
                     ID = 14 Descrição = 'DSIC'
                     ID = 16 Descrição = 'COMAT BL'
                     ID = 17 Descrição = 'RWB'
                     ID = 18 Descrição = 'HRWB'
                     ID = 19 Descrição = 'TIF/DTA'
                     ID = 20 Descrição = 'CP2'
                     ID = 91 Descrição = 'NÃO IATA'
                     ID = 92 Descrição = 'MNAO IATA'
                     ID = 93 Descrição = 'HNAO IATA'
                     ID = 99 Descrição = 'OUTROS'";
        }
    }
}
