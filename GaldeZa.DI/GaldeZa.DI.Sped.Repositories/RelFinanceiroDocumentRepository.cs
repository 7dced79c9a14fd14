/*
 * Runs the sp0029_RelFinanceiro procedure object for the given matrizConsolidadora, period and
 * template, then converts its result rows into RelFinanceiroDocument objects by column position.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.Script;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;

#endregion

namespace GaldeZa.DI.Sped.Repositories
{
    public class RelFinanceiroDocumentRepository : DataReaderRepositoryBase, IRelFinanceiroDocument
    {

        #region Methods

        public List<RelFinanceiroDocument> GetAll(int estabelecimento, int matrizConsolidadora,DateTime dataInicial, DateTime dataFinal, int templatId, bool somenteVisao, string computador = "")
        {
            var sp0029_RelFinanceiro = DBTaxOne.CreateObject<sp0029_RelFinanceiro>();
            sp0029_RelFinanceiro.MatrizConsolidadora = matrizConsolidadora;            
            // Entidade is always sent as 0; the estabelecimento argument is not passed to the
            // procedure.
            sp0029_RelFinanceiro.Entidade = 0;
            sp0029_RelFinanceiro.DataIni = dataInicial;
            sp0029_RelFinanceiro.DataFin = dataFinal;
            sp0029_RelFinanceiro.TemplateId = templatId;
            sp0029_RelFinanceiro.SomenteVisao = somenteVisao.To<int>();

            // Computador is only set when the argument differs from its default; null also differs
            // from the default, so a null argument is assigned.
            if (computador != "")
                sp0029_RelFinanceiro.Computador = computador;

            sp0029_RelFinanceiro.Execute();

            // Rows come straight from the procedure's Result table, not from a separate table
            // query.
            return GetByCurrentUser(sp0029_RelFinanceiro.Result.Rows);
        }

        /// <summary>
        /// Columns are read by index, so the result must keep this exact order of sixteen columns.
        /// Direct casts unbox and throw InvalidCastException on DBNull or a different column type,
        /// whereas columns 1 and 2 use ToString, which turns DBNull into an empty string.
        /// </summary>
        private static List<RelFinanceiroDocument> GetByCurrentUser(DataRowCollection dt)
        {
            var result = new List<RelFinanceiroDocument>();
            for (var i = 0; i < dt.Count; i++)
            {
                var info = new RelFinanceiroDocument
                {
                    CatId = (int)dt[i][0] 
                    ,CatCode = dt[i][1].ToString() 
                    ,Name = dt[i][2].ToString() 
                    ,Amount = (decimal)dt[i][3] 
                    ,Amount00 = (decimal)dt[i][4] 
                    ,Amount01 = (decimal)dt[i][5] 
                    ,Amount02 = (decimal)dt[i][6]
                    ,GroupMask = (int)dt[i][7] 
                    ,NatAccount = (string)dt[i][8]
                    ,Levels = (int)dt[i][9]
                    ,TemplateId = (int)dt[i][10]
                    ,Reversal = (string)dt[i][11]
                    ,Notes = (string)dt[i][12]
                    ,FatherNum = (int)dt[i][13] 
                    ,VisOrder = (int)dt[i][14]
                    ,Account = (string)dt[i][15]
                };
                result.Add(info);
            }
            return result;
        }
        #endregion
        
    }
}
