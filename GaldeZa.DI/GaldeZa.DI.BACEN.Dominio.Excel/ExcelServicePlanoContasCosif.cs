/*
 * Writes a sample spreadsheet of the standard COSIF chart of accounts and reads such spreadsheets
 * back as DataTables, running the synchronous exporter and importer inside Task.Run. Unlike the
 * other two Excel services, the export goes through the exporter's Adicionar method. It passes
 * PlanoContasCosifPadrao entities with that type's own column map and table name, and then
 * Exportar writes the file with no message.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GaldeZa.DI.Excel;

namespace GaldeZa.DI.BACEN.Dominio.Excel
{
    public class ExcelServicePlanoContasCosif : IExcelServicePlanoContasCosif
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServicePlanoContasCosif(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        public async Task ExportarPlanilhaExemploAsync(string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(CriarDadosExemploSuspensoes(), PlanoContasCosifPadrao.ObterColunasExcel(), PlanoContasCosifPadrao.Definition.TableName);
                _exportador.Exportar(exibirMsg: false, pCaminhoNomeDoArquivo: caminho);
            });
        }

        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() =>
            {
                var list = _importador.LeituraDeArquivoExcel(caminho, false);
                return list;
            });
        }

      
        /// <summary>
        /// Returns two rows: the top-level one has Nivel "1" and a null ContaPai, and the second
        /// has Nivel "2" and a parent code. Levels are strings here, not numbers.
        /// </summary>
        private List<PlanoContasCosifPadrao> CriarDadosExemploSuspensoes()
        {
            return new List<PlanoContasCosifPadrao>
            {
                new PlanoContasCosifPadrao
                {
                    ContaContabil = "1.1.0.00.00-6",
                    DescricaoContaContabil = "Disponibilidades Exemplo",
                    Nivel = "1",
                    ContaPai = null
                },
                 new PlanoContasCosifPadrao
                {
                    ContaContabil = "11100009",
                    DescricaoContaContabil = "Caixa Exemplo",
                    Nivel = "2",
                    ContaPai = "11000006"
                }
            };
        }


    }
}
