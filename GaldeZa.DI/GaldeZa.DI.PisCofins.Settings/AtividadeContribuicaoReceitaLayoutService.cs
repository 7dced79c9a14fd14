/*
 * Reads activity-code rows from an Excel sheet through FileHelpers' ExcelStorage and maps each row
 * into a CodigoAtividadeContribuicaoReceitaBruta created by DBTaxOne, filling empty cells with
 * defaults. ReadFromExcelFile runs first. Its list is then passed to
 * SaveExcelImportedByTableCodAtivCodReceitaBruta, which marks every item for insertion and saves
 * them all in one call.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using TaxOne.Tipos;
    using FileHelpers;
    using FileHelpers.DataLink;
    using Obberel.DI;
    using System;
    using System.Collections.Generic;

    public class AtividadeContribuicaoReceitaLayoutService
    {
        /// <summary>
        /// Data is read from the third sheet row and the first column on, so the rows above it are
        /// never parsed.
        /// </summary>
        private const int LinhaInicio = 3;
        private const int ColunaInicio = 1;
        public List<CodigoAtividadeContribuicaoReceitaBruta> ReadFromExcelFile(string fileName)
        {
            try
            {
                var engine = new ExcelStorage(typeof(AtividadeContribuicaoReceitaLayout));
                engine.StartRow = LinhaInicio;
                engine.StartColumn = ColunaInicio;
                engine.FileName = fileName;
                engine.OverrideFile = true;

                // The cast relies on ExcelStorage having been built for
                // AtividadeContribuicaoReceitaLayout; any read or parse failure falls through to
                // the catch below.
                var result = (AtividadeContribuicaoReceitaLayout[])engine.ExtractRecords();
                var returnList = new List<CodigoAtividadeContribuicaoReceitaBruta>();

                foreach (var line in result)
                {
                    var codigoAtividade = DBTaxOne.CreateObject<CodigoAtividadeContribuicaoReceitaBruta>();

                    codigoAtividade.Codigo = line.Codigo.OnlyNumbers();
                    codigoAtividade.Descricao = line.Descricao;
                    codigoAtividade.Ncm = line.Ncm == null ? string.Empty : line.Ncm.OnlyNumbers();
                    // Dots are turned into commas before conversion, so "1.65" is passed on as
                    // "1,65"; a missing rate becomes zero.
                    codigoAtividade.Aliquota = line.Aliquota == null ? 0.00M : line.Aliquota.Replace(".",",").To<decimal>();
                    // A DateTime.MinValue cell counts as empty: the start date defaults to 1 Jan
                    // 2010 and, on the next line, the end date to 31 Dec 2100.
                    codigoAtividade.DataInicio = line.DataInicio == DateTime.MinValue ? new DateTime(2010,01,01) :  line.DataInicio.To<DateTime>();
                    codigoAtividade.DataFim = line.DataFim == DateTime.MinValue ? new DateTime(2100,12,31) : line.DataFim.To<DateTime>();

                    // Only the first row for each cleaned Codigo is kept; later rows with the same
                    // code are dropped without notice.
                    if(!returnList.Exists(c => c.Codigo == codigoAtividade.Codigo))
                    {
                        returnList.Add(codigoAtividade);
                    }
                }

                return returnList;
            }
            catch (Exception ex)
            {

                // Any failure is rethrown with the original exception attached and its message
                // appended after a line break.
                throw new Exception($"O arquivo de importação é inválido, não foi possível carregar as linhas. \n {ex.Message}", ex);
            }

        }

        public void SaveExcelImportedByTableCodAtivCodReceitaBruta(List<CodigoAtividadeContribuicaoReceitaBruta> codReceitas)
        {
            // Every item is forced to geInsert whatever state it had, so SaveLines treats each one
            // as a new row.
            codReceitas.ForEach(c => c.StateRecord = eState.geInsert);

            DBTaxOne.SaveLines(codReceitas);
        }
    }
}
