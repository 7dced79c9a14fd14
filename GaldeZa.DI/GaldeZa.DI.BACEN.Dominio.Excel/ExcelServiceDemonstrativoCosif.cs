/*
 * Exports and imports COSIF statement account spreadsheets through an injected exporter and
 * importer. Each public method wraps the synchronous library calls in Task.Run so that callers can
 * await them on the thread pool. Exports call AdicionarInformacoes first, passing the rows, a
 * column map and ContaDemonstrativoCosif's table name. They then call Exportar to write to the
 * given path with no message. Imports return the importer's list of DataTables with no mapping to
 * account objects here, and ContaDemonstrativoCosifExcel is the flat row type used for both
 * exports.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GaldeZa.DI.Excel;

namespace GaldeZa.DI.BACEN.Dominio.Excel
{
    public class ExcelServiceDemonstrativoCosif : IExcelServiceDemonstrativoCosif
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServiceDemonstrativoCosif(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        public async Task ExportarPlanilhaExemploAsync(string caminho)
        {
            await Task.Run(() =>
            {
                // The sample export takes its columns from
                // ContaDemonstrativoCosif.ObterColunasExcel. The real export instead uses
                // ContaDemonstrativoCosifExcel.ObterColunasExcelExportacao.
                _exportador.AdicionarInformacoes(CriarDadosExemplo(), ContaDemonstrativoCosif.ObterColunasExcel(), ContaDemonstrativoCosif.Definition.TableName);
                _exportador.Exportar(exibirMsg: false, pCaminhoNomeDoArquivo: caminho);
            });
        }

        public async Task ExportarPlanilhaAsync(string caminho, List<ContaDemonstrativoCosifExcel> contas)
        {
            await Task.Run(() =>
            {
                _exportador.AdicionarInformacoes(contas, ContaDemonstrativoCosifExcel.ObterColunasExcelExportacao(), ContaDemonstrativoCosif.Definition.TableName);
                _exportador.Exportar(exibirMsg: false, pCaminhoNomeDoArquivo: caminho);
            });
        }

        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() =>
            {
                // The second argument is passed as false, as in the other import methods in this
                // namespace.
                var list = _importador.LeituraDeArquivoExcel(caminho, false);
                return list;
            });
        }

        /// <summary>
        /// Returns two linked rows: the second has Nivel 2 and CodigoContaPai "11", which matches
        /// the first row's CodigoConta, while the first has an empty parent. The COSIF codes appear
        /// once punctuated and once as bare digits, and IdNota and DescNotaExplicativa are left
        /// null.
        /// </summary>
        private List<ContaDemonstrativoCosifExcel> CriarDadosExemplo()
        {
            return new List<ContaDemonstrativoCosifExcel>
            {
                new ContaDemonstrativoCosifExcel
                {
                    CodigoConta = "11",
                    DescricaoConta = "ATIVO",
                    Nivel = 1,
                    IDConta = 1,
                    CodigoContaPai = "",
                    CodigoIdReferencia = "",
                    CodigoContaCosif = "1.1.0.00.00-6"
                },
                new ContaDemonstrativoCosifExcel
                {
                    CodigoConta = "12",
                    DescricaoConta = "ATIVO REALIZÁVEL",
                    Nivel = 2,
                    IDConta = 2,
                    CodigoContaPai = "11",
                    CodigoIdReferencia = "",
                    CodigoContaCosif = "11100009"
                }
            };
        }
     
    }
    public class ContaDemonstrativoCosifExcel
    {
        public string CodigoConta { get; set; }

        public string DescricaoConta { get; set; }

        public int Nivel { get; set; }

        public int IDConta { get; set; }

        public string CodigoContaPai { get; set; }

        public string CodigoIdReferencia { get; set; }

        public string IdNota { get; set; }

        public string DescNotaExplicativa { get; set; }

        public string CodigoContaCosif { get; set; }

        /// <summary>
        /// Keys are property names of this class and values are the header text. CodigoContaPai is
        /// labelled with the ContaPaiId description, and the COSIF code header is a literal.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcelExportacao()
        {
            return new Dictionary<string, string>()
            {
                { "CodigoConta", ContaDemonstrativoCosif.FieldsDescription.CodigoConta },
                { "DescricaoConta", ContaDemonstrativoCosif.FieldsDescription.DescricaoConta },
                { "Nivel", ContaDemonstrativoCosif.FieldsDescription.Nivel },
                { "CodigoContaPai", ContaDemonstrativoCosif.FieldsDescription.ContaPaiId },
                { "IDConta", ContaDemonstrativoCosif.FieldsDescription.IDConta },
                { "CodigoIdReferencia", ContaDemonstrativoCosif.FieldsDescription.IdReferencia },
                { "IdNota", ContaDemonstrativoCosif.FieldsDescription.IdNota },
                { "DescNotaExplicativa", ContaDemonstrativoCosif.FieldsDescription.DescNotaExplicativa },
                { "CodigoContaCosif", "Código Conta COSIF" }
            };
        }
    }
}
