/*
 * Loads the fiscal printer items that belong to a set of reduction ids, skipping items whose
 * Situacao is '02'. ObterPor builds the SQL text from the ids. ObterResultadoDaQuery passes that
 * text to the inherited Query method, together with a mapper that turns each data reader row into
 * a MovEcfItem. An empty id list returns an empty list without touching the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Fiscal;
using GaldeZa.DI.ImpressoraFiscal;

namespace GaldeZa.DI.Sped.Repositories
{
    public class ItensDaReducaoRepositorio : DataReaderRepositoryBase, IItensDaReducaoRepositorio
    {        
        public IEnumerable<MovEcfItem> ObterPor(params int[] codigosDaReducao)
        {
            // With no ids, the IN list below would come out as "In ()", which is not valid SQL, so
            // an empty list is returned instead. Passing a null array makes Any throw an
            // ArgumentNullException before any query text is built.
            if(codigosDaReducao.Any() == false)
            {
                return new List<MovEcfItem>();
            }

            // The ids are plain ints, so only digits and minus signs go into the text. For
            // example, ObterPor(3, 7) produces "... \"MovEcfId\" In (3,7)". Table and column names
            // are double-quoted, so they are matched exactly as written.
            var query = "Select * From \"MovEcfItem\" Where \"Situacao\"!='02' and \"MovEcfId\" In (" +  string.Join(",", codigosDaReducao.Select(c=>c.ToString()).ToArray()) + ")";

            return ObterResultadoDaQuery(query);
        }

        private IEnumerable<MovEcfItem> ObterResultadoDaQuery(string query)
        {
            // The mapper is built again for each query. No value is passed for the third argument.
            return Query<MovEcfItem>(query, ConversorDoMovEcfItem(), null);
        }

        /// <summary>
        /// Each property is read from the column named by the matching MovEcfItem.FieldsName
        /// constant, with the type given to Field. The select uses *, so a column that is renamed
        /// or retyped in MovEcfItem must also be changed in this list. Money, rate and quantity
        /// columns are read as decimal, and Isento and Substituicao are read as bool.
        /// </summary>
        private static System.Func<IDataReader, MovEcfItem> ConversorDoMovEcfItem()
        {
            return c => new MovEcfItem
            {
                Id = c.Field<int>(MovEcfItem.FieldsName.Id),
                MovEcfId = c.Field<int>(MovEcfItem.FieldsName.MovEcfId),
                CupomFiscal = c.Field<int>(MovEcfItem.FieldsName.CupomFiscal),
                ItemCode = c.Field<string>(MovEcfItem.FieldsName.ItemCode),
                Quantidade = c.Field<decimal>(MovEcfItem.FieldsName.Quantidade),
                DataEmissao = c.Field<DateTime>(MovEcfItem.FieldsName.DataEmissao),
                PrecoItem = c.Field<decimal>(MovEcfItem.FieldsName.PrecoItem),
                Unidade = c.Field<string>(MovEcfItem.FieldsName.Unidade),
                CstIcms = c.Field<string>(MovEcfItem.FieldsName.CstIcms),
                Cfop = c.Field<string>(MovEcfItem.FieldsName.Cfop),
                CodigoImposto = c.Field<string>(MovEcfItem.FieldsName.CodigoImposto),
                AliqIcms = c.Field<decimal>(MovEcfItem.FieldsName.AliqIcms),
                AliqPis = c.Field<decimal>(MovEcfItem.FieldsName.AliqPis),
                ValorPis = c.Field<decimal>(MovEcfItem.FieldsName.ValorPis),
                AliqCofins = c.Field<decimal>(MovEcfItem.FieldsName.AliqCofins),
                ValorCofins = c.Field<decimal>(MovEcfItem.FieldsName.ValorCofins),
                BaseIcms = c.Field<decimal>(MovEcfItem.FieldsName.BaseIcms),
                ValorIcms = c.Field<decimal>(MovEcfItem.FieldsName.ValorIcms),
                ValorIcmsOriginal = c.Field<decimal>(MovEcfItem.FieldsName.ValorIcmsOriginal),
                ValorIcmsDiferenca = c.Field<decimal>(MovEcfItem.FieldsName.ValorIcmsDiferenca),
                Modelo = c.Field<string>(MovEcfItem.FieldsName.Modelo),
                Situacao = c.Field<string>(MovEcfItem.FieldsName.Situacao),
                CpfCnpj = c.Field<string>(MovEcfItem.FieldsName.CpfCnpj),
                Nome = c.Field<string>(MovEcfItem.FieldsName.Nome),
                ValorDesconto = c.Field<decimal>(MovEcfItem.FieldsName.ValorDesconto),
                ValorIcmsSt = c.Field<decimal>(MovEcfItem.FieldsName.ValorIcmsSt),
                ValorAcrescimos = c.Field<decimal>(MovEcfItem.FieldsName.ValorAcrescimos),
                Isento = c.Field<bool>(MovEcfItem.FieldsName.Isento),
                Substituicao = c.Field<bool>(MovEcfItem.FieldsName.Substituicao),
                ObjTypeId = c.Field<int>(MovEcfItem.FieldsName.ObjTypeId),
                DocEntry = c.Field<int>(MovEcfItem.FieldsName.DocEntry),
                CstCofins = c.Field<string>(MovEcfItem.FieldsName.CstCofins),
                CstPis = c.Field<string>(MovEcfItem.FieldsName.CstPis),
                CodigoTotalizador = c.Field<string>(MovEcfItem.FieldsName.CodigoTotalizador),
                ChaveAcesso = c.Field<string>(MovEcfItem.FieldsName.ChaveAcesso),
                Incoterms = c.Field<string>(MovEcfItem.FieldsName.Incoterms),
                Serie = c.Field<string>(MovEcfItem.FieldsName.Serie)
            };
        }
    }
}
