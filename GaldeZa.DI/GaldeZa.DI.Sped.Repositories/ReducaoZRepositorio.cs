/*
 * Reads Z-reduction records from the MovEcf table for an emission-date range, optionally limited
 * to a set of fiscal equipment ids. Both GetByPeriodo overloads build a TableQuery on MovEcf and
 * pass it to ObterResultadoDaQuery. That method holds the single row-to-ReducaoZ mapping both
 * overloads share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxOne.Tipos.Extentions;
using GaldeZa.DI.EstoqueNexsys.Extentions;
using GaldeZa.DI.ImpressoraFiscal;
using Obberel.DI;

namespace GaldeZa.DI.Sped.Repositories
{
    public class ReducaoZRepositorio : DataReaderRepositoryBase, IReducaoZRepository
    {
        public IEnumerable<ReducaoZ> GetByPeriodo(DateTime dataInicio, DateTime dateFim)
        {
            var movEcf = DBTaxOne.CreateObject<MovEcf>();

            var movEcfQuery = new TableQuery(movEcf, false);
            // The two-value QueryParam sets the lower and upper bound of the DataEmissao filter.
            movEcfQuery.Where.Add(new QueryParam(movEcf.Collumns[MovEcf.FieldsName.DataEmissao], dataInicio, dateFim));

            return ObterResultadoDaQuery(movEcfQuery);
        }

        public IEnumerable<ReducaoZ> GetByPeriodo(DateTime dataInicial, DateTime dataFinal, params int[] codigosDosEquipamentos)
        {
            // An empty equipment list returns an empty list at once, so no query with an empty IN
            // condition is built.
            if (!codigosDosEquipamentos.Any()) return new List<ReducaoZ>();

            var movEcf = DBTaxOne.CreateObject<MovEcf>();

            var movEcfQuery = new TableQuery(movEcf, false);
            movEcfQuery.Where.Add(new QueryParam(movEcf.Collumns[MovEcf.FieldsName.DataEmissao], dataInicial, dataFinal));
            // Keeps only rows whose ECF is one of the given equipment codes.
            movEcfQuery.Where.Add(new QueryParam(movEcf.Collumns[MovEcf.FieldsName.ECF], eCondition.cIn, codigosDosEquipamentos));

            return ObterResultadoDaQuery(movEcfQuery);
        }

        /// <summary>
        /// Every ReducaoZ is filled column by column. ContadorReducao comes from ContadorReducaoZ,
        /// and the COO and grand-total fields come from their matching initial and final columns.
        /// </summary>
        private IEnumerable<ReducaoZ> ObterResultadoDaQuery(TableQuery movEcfQuery)
        {
            return Query(movEcfQuery, c => new ReducaoZ
            {
                Codigo = c.Field<int>(MovEcf.FieldsName.ID),
                EquipamentoId = c.Field<int>(MovEcf.FieldsName.ECF),
                DataEmissao = c.Field<DateTime>(MovEcf.FieldsName.DataEmissao),
                CooReinicio = c.Field<int>(MovEcf.FieldsName.COOReinicio),
                ContadorReducao = c.Field<int>(MovEcf.FieldsName.ContadorReducaoZ),
                CooInicial = c.Field<int>(MovEcf.FieldsName.COOInicial),
                CooFinal = c.Field<int>(MovEcf.FieldsName.COOFinal),
                GranTotalInicial = c.Field<decimal>(MovEcf.FieldsName.GrandeTotalInicial),
                GranTotalFinal = c.Field<decimal>(MovEcf.FieldsName.GrandeTotalFinal),
                VendaBruta = c.Field<decimal>(MovEcf.FieldsName.VendaBruta),
                ValorCancelamento = c.Field<decimal>(MovEcf.FieldsName.Cancelamentos),
                ValorDesconto = c.Field<decimal>(MovEcf.FieldsName.Desconto),
                ValorAcrescimo = c.Field<decimal>(MovEcf.FieldsName.Acrescimos),
                ValorIsentos = c.Field<decimal>(MovEcf.FieldsName.Isentos),
                ValorIcmsSt = c.Field<decimal>(MovEcf.FieldsName.SubstituicaoTributaria),
                EcfOrigemImportacao = c.Field<int>(MovEcf.FieldsName.EcfOrigemImportacao)
            });
        }
    }
}
