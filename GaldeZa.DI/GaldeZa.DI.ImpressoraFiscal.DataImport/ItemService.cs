/*
 * Maps a business partner's catalog numbers to item records. ObterItemDoCatalogo expands the
 * requested codes through GetItemCodesMarged and looks them up in the OSCN table for one card
 * code, using HANA or SQL Server syntax. It then rejects catalog numbers linked to more than one
 * item and loads the matching items in one IN query through GetByItemFildName. The result is keyed
 * by catalog number, and each value is the list of items found for the linked item code, or an
 * empty list.
 */
using FileHelpers;
using Obberel.DI;
using Obberel.DI.B1.Itens;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TaxOne.Tipos;
using Item = Obberel.DI.B1.Itens.Item;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport
{
    public class ItemService
    {
        public const int SUBSTITUTE_MAX_LENGTH = 50;
        public Dictionary<string, List<Item>> ObterItemDoCatalogo(string pCompanyDb, string cardCode, bool naoProcurarProdutoInativo, params string[] itemCode)
        {
            // Each code is kept as given, and codes that parse as integers are also added in
            // integer form, so "007" yields "007" and "7" and either spelling can match a catalog
            // entry.
            var query = GetItemCodesMarged(itemCode, SUBSTITUTE_MAX_LENGTH);


            // With no usable codes, no query is run and an empty dictionary is returned.
            if (query.IsEmpty())
                return new Dictionary<string, List<Item>>();

            // Single quotes are doubled before quoting, so a code O'B becomes 'O''B' in the IN
            // list.
            var wherestrin = string.Join(",", query.Select(c => "'" + c.Replace("'", "''") + "'").ToArray());
            var cardCodeSql = cardCode?.Replace("'", "''");

            var sql = Connection.Instance.IsHana
                ? $@"Select ""ItemCode"", ""Substitute"" From ""{pCompanyDb}"".""OSCN"" T0  Where T0.""CardCode"" = '{cardCodeSql}' And T0.""Substitute"" In ({wherestrin})"
                : $@"Select ItemCode, Substitute From [{pCompanyDb}]..OSCN T0 with(nolock) Where T0.CardCode = '{cardCodeSql}' And T0.Substitute In ({wherestrin})";

            var catalogItems = Connection.Instance.SqlServerQuery(sql).AsEnumerable();
            // This runs before ToDictionary on the next line, which would otherwise fail on a
            // duplicate Substitute key without naming the catalog number or partner.
            ValidateCatalogIems(catalogItems, cardCode);
            var itemCodes = catalogItems.ToDictionary(d => d["Substitute"] as string, c => c["ItemCode"] as string);

            // Lookup is by ItemCode, so the grouped result is keyed by item code and matches the
            // values of itemCodes.
            var itens = GetByItemFildName(pCompanyDb, Item.FieldsName.ItemCode, naoProcurarProdutoInativo, itemCodes.Values.ToArray());
            return itemCodes
                .ToDictionary(c => c.Key,
                    d =>
                    {
                        // A catalog entry whose item was not loaded, for example because inactive
                        // items are filtered out, still appears with an empty list.
                        return itens.TryGetValue(d.Value, out var itensPAdrao) ? itensPAdrao : new List<Item>();
                    });
        }


        /// <summary>
        /// A maxLenth of -1 leaves codes untouched. Blank results are dropped, and duplicates are
        /// not removed: "5" appears twice, once as given and once in integer form.
        /// </summary>
        private static string[] GetItemCodesMarged(string[] itemCodes, int maxLenth = -1)
        {
            Func<string, string> getMaxLentgh = itemCode =>
                maxLenth == -1 ? itemCode : itemCode.MaxLength(maxLenth);

            var substitutes = itemCodes.Select(getMaxLentgh).Where(c => !string.IsNullOrWhiteSpace(c));

            var integerItemCodes = itemCodes.Select(itemCode =>
            {
                if (!int.TryParse(itemCode, out var intValue))
                    return null;

                return getMaxLentgh(intValue.ToString());
            }).Where(c => !string.IsNullOrWhiteSpace(c));

            return substitutes.Concat(integerItemCodes).ToArray();
        }

        private void ValidateCatalogIems(EnumerableRowCollection<System.Data.DataRow> catalogItems, string cardCode)
        {
            List<string> addedItems = new List<string>();
            foreach (var catalogItem in catalogItems)
            {
                if (!addedItems.Contains(catalogItem["Substitute"]))
                    addedItems.Add(catalogItem["Substitute"].To<string>());
                else
                    throw new Exception($"O Nº de catálogo [{catalogItem["Substitute"]}] foi informado para mais de um item para o parceiro [{cardCode}]\n Acesse a aba Número de catálogo de parceiro de negócios para corrigir!");
            }
        }

        /// <summary>
        /// Returns an empty dictionary without querying when no values are given. Rows are grouped
        /// by the value of fieldName, so several rows that share a value end up in one list.
        /// </summary>
        private static Dictionary<string, List<Item>> GetByItemFildName(string companyDb, string fieldName, bool naoProcurarProdutoInativo, params string[] values)
        {
            if (values.IsEmpty())
                return new Dictionary<string, List<Item>>();

            var item = new Item(companyDb);
            var query = new TableQuery(item, false);
            query.Where.Add(new QueryParam(item.Collumns[fieldName], eCondition.IN, values));
            // When set, only rows whose validFor column holds the yes value are returned.
            if (naoProcurarProdutoInativo)
            {
                query.Where.Add(new QueryParam(item.Collumns["validFor"], Obberel.DI.B1.YesNoClass.ToYesNoString(Obberel.DI.B1.eYesNo.Y)));
            }


            return item
                .FillCollection<Item>(query)
                .GroupBy(c => c.Collumns[fieldName].GetString())
                .ToDictionary(c => c.Key, d => d.ToList());
        }
    }
}
