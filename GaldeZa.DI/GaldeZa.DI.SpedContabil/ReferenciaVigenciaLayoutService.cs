/*
 * Reads a spreadsheet of referential account mappings into PlanoContaReferenciaVigencia objects.
 * Each row is mapped through ReferenciaVigenciaLayout, Referencia goes into Account and Codigo
 * into CtaCodRef, and only rows with a non-empty Referencia are kept.
 */
using System;
using System.Collections.Generic;
using FileHelpers.DataLink;
using GaldeZa.DI.PlanoContasReferencias;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Leitura do arquivo de importação do Plano de Conta Referencial
    /// </summary>
    public class ReferenciaVigenciaLayoutService
    {
        /// <summary>
        /// Linha inicial da planilha
        /// </summary>
        private const int LinhaInicio = 2;
        /// <summary>
        /// Coluna inicial da planilha
        /// </summary>
        private const int ColunaInicio = 1;

        /// <summary>
        /// Lê as referências da planilha informada
        /// </summary>
        public List<PlanoContaReferenciaVigencia> ReadFromExcelFile(string fileName)
        {
            try
            {
                // Reading starts at row 2 and column 1, so row 1 is not imported; columns map to
                // the layout fields in order: Codigo, Nome, Referencia.
                var engine = new ExcelStorage(typeof(ReferenciaVigenciaLayout))
                {
                    StartRow = LinhaInicio,
                    StartColumn = ColunaInicio,
                    FileName = fileName,
                    OverrideFile = true
                };

                var items = (ReferenciaVigenciaLayout[])engine.ExtractRecords();
                var listAll = new List<PlanoContaReferenciaVigencia>();

                foreach (var referenciaVigenciaLayout in items)
                {
                    var planoReferencia = DBTaxOne.CreateObject<PlanoContaReferenciaVigencia>();
                    planoReferencia.Account = referenciaVigenciaLayout.Referencia ?? string.Empty;
                    planoReferencia.CtaCodRef = referenciaVigenciaLayout.Codigo;

                    // A row with a blank or missing Referencia, such as code 1.01 with an empty
                    // third column, is dropped even though it has a code.
                    if (!string.IsNullOrEmpty(planoReferencia.Account))
                    {
                        listAll.Add(planoReferencia);
                    }
                }

                return listAll;
            }
            catch (Exception e)
            {
                // Any exception, including one raised while building the objects, is rethrown with
                // this message plus the original text, keeping the original as InnerException.
                throw new Exception("O arquivo de importação é inválido, não foi possível carregar as linhas. \n " + e.Message , e);
            }
        }
    }
}
