/*
 * Produces a sample spreadsheet linking COSIF accounts to SAP accounts, and reads such
 * spreadsheets back as DataTables. Both methods run the synchronous exporter or importer inside
 * Task.Run. The export adds the rows, the column map from
 * VinculoPlanoContasExcel.ObterColunasExcel and the sheet name NomeAba, then writes the file to
 * the given path without showing a message. VinculoPlanoContasExcel holds the row shape together
 * with the constants that name its columns and headers.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GaldeZa.DI.Excel;

namespace GaldeZa.DI.BACEN.Dominio.Excel
{
    public class ExcelServiceMapeamentoPlanoContas : IExcelServiceMapeamentoPlanoContas
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServiceMapeamentoPlanoContas(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }
        public async Task ExportarPlanilhaExemploAsync(string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.AdicionarInformacoes(CriarDadosExemplo(), VinculoPlanoContasExcel.ObterColunasExcel(), VinculoPlanoContasExcel.NomeAba);
                _exportador.Exportar(exibirMsg: false, pCaminhoNomeDoArquivo: caminho);
            });
        }
        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() =>
            {
                // Returns the importer's tables as read, with no column check here.
                var list = _importador.LeituraDeArquivoExcel(caminho, false);
                return list;
            });
        }

        /// <summary>
        /// The last two rows share COSIF code "1.1.1.00.00-3" but point to different SAP codes, so
        /// the sample shows one COSIF account linked to more than one SAP account.
        /// </summary>
        private List<VinculoPlanoContasExcel> CriarDadosExemplo()
        {
            return new List<VinculoPlanoContasExcel>
            {
                 new VinculoPlanoContasExcel
                {
                    CodigoContaCosif = "1.1.0.00.00-6",
                    DescricaoContaCosif = "ATIVO CIRCULANTE",
                    CodigoContaSAP = "1.01.01.001",

                },

                new VinculoPlanoContasExcel
                {
                    CodigoContaCosif = "1.1.1.00.00-3",
                    DescricaoContaCosif = "DISPONIBILIDADES",
                    CodigoContaSAP = "1.01.01.002",
                },
                 new VinculoPlanoContasExcel
                {
                    CodigoContaCosif = "1.1.1.00.00-3",
                    DescricaoContaCosif = "DISPONIBILIDADES",
                    CodigoContaSAP = "1.01.01.003",
                }
            };
        }
    }

    public class VinculoPlanoContasExcel
    {
        /// <summary>
        /// Each Field constant equals the name of the property it labels, and each Description
        /// constant is the matching header text.
        /// </summary>
        public const string CodigoContaCosifField = "CodigoContaCosif";
        public const string DescricaoContaCosifField = "DescricaoContaCosif";
        public const string CodigoContaSAPField = "CodigoContaSAP";

        public const string CodigoContaCosifDescription = "Código Conta COSIF";
        public const string DescricaoContaCosifDescription = "Descrição Conta COSIF";
        public const string CodigoContaSAPDescription = "Código Conta SAP";

        public const string NomeAba = "VinculosPlanoContas";

        public string CodigoContaCosif { get; set; }
        public string DescricaoContaCosif { get; set; }
        public string CodigoContaSAP { get; set; }

        /// <summary>
        /// Pairs each Field constant with its Description constant. Renaming a property without
        /// also changing its Field constant would leave the map naming a property that no longer
        /// exists.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>()
            {
                { CodigoContaCosifField, CodigoContaCosifDescription },
                { DescricaoContaCosifField, DescricaoContaCosifDescription },
                {
                    CodigoContaSAPField,CodigoContaSAPDescription
                }
            };
        }
    }
}
