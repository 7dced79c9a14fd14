/*
 * Loads every MovDiariaDeCombustiveis1300 row for one entity whose closing date falls between two
 * dates, by building a table query over the columns of a template instance. Children are not
 * loaded, so callers needing per-tank data must call LoadFilhos on each result.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1300
{
    public class SpedFiscal1300Servico
    {
        public List<MovDiariaDeCombustiveis1300> ObterTodos(Entidade entidade, DateTime datainicio, DateTime datafim)
        {
            var entface = DBGaldeZa.CreateObject<MovDiariaDeCombustiveis1300>();
            var nfQuery = new Obberel.DI.TableQuery(entface, false);
            nfQuery.Where.Add(
                new Obberel.DI.QueryParam(entface.Collumns[MovDiariaDeCombustiveis1300.FieldsName.EntidadeId],
                    entidade.ID));
            nfQuery.Where.Add(
                new Obberel.DI.QueryParam(entface.Collumns[MovDiariaDeCombustiveis1300.FieldsName.DataFechamentoMov],
                    Obberel.DI.eCondition.eBetween,
                    datainicio, datafim));

            return entface.FillCollection<MovDiariaDeCombustiveis1300>(nfQuery, null);
        }
    }
}
