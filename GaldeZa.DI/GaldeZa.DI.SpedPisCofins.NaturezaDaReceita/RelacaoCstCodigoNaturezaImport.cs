/*
 * Loads rows from an Excel sheet into RelcaoCstCodNatureza objects and keeps only those not
 * already stored. CarregarLinhasPlanilha reads the first table of the workbook. For each row it
 * reuses the stored record found by the row's Id or creates a new one, then copies each column
 * over, turning missing text into empty strings. It hands the list to RemoveDuplicate, which drops
 * rows matching a stored record on the compared fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Excel;

namespace GaldeZa.DI.SpedPisCofins.NaturezaDaReceita
{
    public class RelacaoCstCodigoNaturezaImport
    {
        public List<RelcaoCstCodNatureza> CarregarLinhasPlanilha(string fileName)
        {
            try
            {
                var importadorDeExcel = new ImportadorDeExcel();
                // Only the first table returned by the reader is used, and when there is none the
                // result is an empty list.
                var dataTable = importadorDeExcel.LeituraDeArquivoExcel(fileName, false).FirstOrDefault();

                var relLista = new List<RelcaoCstCodNatureza>();
                if (dataTable == null)
                    return relLista;

                foreach (DataRow row in dataTable.Rows)
                {
                    // A blank or non-numeric Id becomes 0 before the GetByKey lookup, and a null
                    // lookup result leads to a fresh object.
                    var rel = DBTaxOne.GetByKey<RelcaoCstCodNatureza>((int.TryParse(row.Field<string>("Id"), out var id) ? id : 0)) ?? DBTaxOne.CreateObject<RelcaoCstCodNatureza>();
                    // A non-numeric EntidadeId also becomes 0, so such rows are compared against
                    // stored records of entity 0.
                    rel.EntidadeId = int.TryParse(row.Field<string>("EntidadeId"), out var entidadeId) ? entidadeId : 0;
                    rel.ItemCode = row.Field<string>("ItemCode") ?? string.Empty;
                    rel.ItemName = row.Field<string>("ItemName") ?? string.Empty;
                    rel.CstCod = row.Field<string>("CstCod") ?? string.Empty;
                    rel.CstDesc = row.Field<string>("CstDesc") ?? string.Empty;
                    rel.CodigoNatureza = row.Field<string>("CodigoNatureza") ?? string.Empty;
                    rel.DescrNatureza = row.Field<string>("DescrNatureza") ?? string.Empty;
                    rel.Cfop = row.Field<string>("Cfop") ?? string.Empty;
                    rel.CodigoMunicipio = row.Field<string>("CodigoMunicipio") ?? string.Empty;
                    rel.CodigoIbgeMunicipio = row.Field<string>("CodigoIbgeMunicipio") ?? string.Empty;
                    rel.NomeMunicipio = row.Field<string>("NomeMunicipio") ?? string.Empty;
                    rel.ContaContabil = row.Field<string>("ContaContabil") ?? string.Empty;
                    rel.NCM = row.Field<string>("NCM") ?? string.Empty;
                    relLista.Add(rel);
                }

                // A row whose compared fields match a stored record is dropped even when columns
                // such as ItemName differ.
                return RemoveDuplicate(relLista);
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
        
        /// <summary>
        /// Loads every stored record once and tests each incoming row against that list. Rows
        /// repeated within the spreadsheet are not compared with each other, so all such copies
        /// pass.
        /// </summary>
        private List<RelcaoCstCodNatureza> RemoveDuplicate(List<RelcaoCstCodNatureza> ajusteList)
        {
            var ajusteListTemp = new List<RelcaoCstCodNatureza>();

            var todosCadastrados = DBTaxOne.GetAll<RelcaoCstCodNatureza>();

            foreach (var item in ajusteList)
            {
                // A match needs equal entity, item, CST, nature code, CFOP, IBGE municipality code
                // and municipality name, while descriptions, CodigoMunicipio, ContaContabil and
                // NCM are not compared.
                if (!todosCadastrados.Exists(x => x.EntidadeId == item.EntidadeId &&
                                                    x.ItemCode == item.ItemCode &&
                                                    x.CstCod == item.CstCod &&
                                                    x.CodigoNatureza == item.CodigoNatureza &&
                                                    x.Cfop == item.Cfop &&
                                                    x.CodigoIbgeMunicipio == item.CodigoIbgeMunicipio &&
                                                    x.CodigoIbgeMunicipio == item.CodigoIbgeMunicipio &&
                                                    x.NomeMunicipio == item.NomeMunicipio))
                {
                    ajusteListTemp.Add(item);
                }
            }

            return ajusteListTemp;
        }
    }
}
