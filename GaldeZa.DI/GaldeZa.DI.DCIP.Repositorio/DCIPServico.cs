/*
 * Loads DCIP adjustment relations and DCIP periods from the database, keeping only the rows whose
 * EntidadeId equals the given id.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCIP.Dominio;
using Obberel.DI;

namespace GaldeZa.DI.DCIP.Repositorio
{
    public class DCIPServico
    {
        public List<RelacaoAjusteDCIPOutrosCreditos> ObterRelacaoAjusteDCIPOutrosCreditosPorEntidade(int entidadeId)
        {
            // An empty entity from CreateObject supplies the column metadata for the query.
            // FillCollection then runs the query and fills objects of the same type.
            var ajuste = DBGaldeZa.CreateObject<RelacaoAjusteDCIPOutrosCreditos>();
            var busca = new TableQuery(ajuste, false);
            busca.Where.Add(new QueryParam(ajuste.Collumns[RelacaoAjusteDCIPOutrosCreditos.FieldsName.EntidadeId], eCondition.Equals, entidadeId));

            return ajuste.FillCollection<RelacaoAjusteDCIPOutrosCreditos>(busca, null).ToList();
        }

        public List<DCIPPeriodo> ObterDCIPPeriodoPorEntidade(int entidadeId)
        {
            var periodos = DBGaldeZa.CreateObject<DCIPPeriodo>();
            var busca = new TableQuery(periodos, false);
            busca.Where.Add(new QueryParam(periodos.Collumns[DCIPPeriodo.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            // Periods are ordered by DataInicial, so callers receive them in start-date order.
            // Adjustment relations are returned without any ordering.
            busca.OrderBy.Add(new OrderBy(new QueryParam(periodos.Collumns[DCIPPeriodo.FieldsName.DataInicial])));

            return periodos.FillCollection<DCIPPeriodo>(busca, null).ToList();
        }
    }
}
