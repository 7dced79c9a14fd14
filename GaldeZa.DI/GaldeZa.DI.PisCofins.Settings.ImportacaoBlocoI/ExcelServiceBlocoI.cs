using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Obberel.DI;
using GaldeZa.DI.Excel;
using GaldeZa.DI.PisCofins.Exceptions.Serivices;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI
{
    public class ExcelServiceBlocoI : IExcelServiceBlocoI
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServiceBlocoI(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        public async Task ExportarPlaninlhaExcel(List<PisCofinsReceitaBlocoI> receitas, string caminhho)
        {
            await Task.Run(() =>
            {
                // The sheet name "Receitas" is the exact TableName that
                // TabelasBlocoIService.ImportarPlanilha looks for, so a file exported here can be
                // imported again.
                _exportador.Adicionar(receitas, PisCofinsReceitaBlocoI.ObterColunasExcel(), "Receitas");

                _exportador.Exportar(caminhho, false);
            });
        }

        public async Task ExportarPlanilhaExemploAsync(string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(CriarDadosExemploSuspensoes(), PisCofinsReceitaBlocoI.ObterColunasExcel(),
                    "Receitas");
                _exportador.Exportar(caminho, false);
            });
        }

        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() => _importador.LeituraDeArquivoExcel(caminho, false));
        }

        /// <summary>
        /// The sample holds exactly one record with fixed values, so the exported file shows the
        /// column layout with one filled row.
        /// </summary>
        private List<PisCofinsReceitaBlocoI> CriarDadosExemploSuspensoes()
        {
            return new List<PisCofinsReceitaBlocoI>
            {
                new PisCofinsReceitaBlocoI
                {
                    Id = 1,
                    Codigo = "DEXEMPLO",
                    Descricao = "Entidade Exemplo",
                    DataInicio = new System.DateTime(2024, 1, 1),
                    DataFim = new System.DateTime(2024, 12, 31),
                    Registro = "I200",
                    NumeroCampo = 04
                }
            };
        }
    }
}
