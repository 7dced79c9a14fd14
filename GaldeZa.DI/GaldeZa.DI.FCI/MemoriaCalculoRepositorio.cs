/*
 * Loads and deletes MemoriaCalculoFCI rows for one parent item over a date range. The delete step
 * reuses the load query and removes every row it returns.
 */
using Obberel.DI;
using Obberel.DI.SqlDialects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.FCI
{
    public class MemoriaCalculoRepositorio
    {

public List<MemoriaCalculoFCI> ObterMemoriaCalculoAPartir(string itemCodePai, DateTime dataInicio, DateTime dataFim)
{
    try
    {
        var memoria = DBTaxOne.CreateObject<MemoriaCalculoFCI>();

        // Uses table alias T0. Distinct removes duplicate result rows.
        var query = new TableQuery(memoria, true, "T0")
        {
            Distinct = true
        };

        // The rows must match the exact parent code, and their Data must fall between dataInicio
        // and dataFim.
        query.Where.Add(new QueryParam(memoria.Collumns[MemoriaCalculoFCI.FieldsName.ItemCodePai], eCondition.Egual, itemCodePai));
        query.Where.Add(new QueryParam(memoria.Collumns[MemoriaCalculoFCI.FieldsName.Data], eCondition.Between, dataInicio, dataFim));


        var (sql, parameters) = SqlDialectFactory.Generator.GetSelectStatment(query);
        
        // FillCollection runs the query and materialises the matching rows.
        return memoria.FillCollection<MemoriaCalculoFCI>(query).ToList();

    }
    catch (Exception e)
    {
        throw e;
    }
}

        public void DeletarUltimoCalculoPeriodo(string itemCodePai, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                List<MemoriaCalculoFCI> listaMemoriaCalculo = ObterMemoriaCalculoAPartir(itemCodePai, dataInicio, dataFim);
                // Each row is marked eState.Delete and then removed, so every row for that item in
                // the period is deleted, not only the latest one.
                listaMemoriaCalculo.ForEach(c => {
                c.StateRecord = eState.Delete;});
                listaMemoriaCalculo.ForEach(c => {
                c.Remove();});
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
