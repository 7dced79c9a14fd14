/*
 * Declares inventory item access: reading items by id, and building InventarioFiscalItem objects
 * either from raw Excel DataRowCollection rows or from items already read from the sheet. It also
 * updates an item's taxes either through a tax code determination or through a given tax code.
 */
using System.Collections.Generic;
using System.Data;
using LinqToDB;
using Obberel.DI.B1.SalesTaxCode;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.Utility.Extensions;

namespace GaldeZa.DI.Sped
{
    public interface IInventarioFiscalItemRepository
    {
        List<InventarioFiscalItem> GetById(int pId);

        /// <summary>
        /// Takes the company database name and untyped Excel rows.
        /// </summary>
        IEnumerable<InventarioFiscalItem> ObterInventarioFiscalDasLinhasExcel(string companyDb, DataRowCollection linhasExcel);
        /// <summary>
        /// Takes items already shaped as InventarioFiscalItem instead of DataRows.
        /// </summary>
        IEnumerable<InventarioFiscalItem> ObterInventarioItensDasLinhasExcel(string companyDb, IEnumerable<InventarioFiscalItem> linhasDoExcel);
        
        /// <summary>
        /// Takes a TaxCodeDetermination along with usage and partner, besides the item and entity.
        /// </summary>
        void AtualizarImpostosComDeterminacaoDeCodigo(TaxCodeDetermination taxCodeDetermination, int utilizacao, string parceiro, InventarioFiscalItem inventario, Entidade entidade);

        /// <summary>
        /// Takes the tax code as a string, with no determination object.
        /// </summary>
        void AtualizarItensDoInventario(string taxCode, InventarioFiscalItem inventario, Entidade entidade);
    }
}
