/*
 * Returns every Bomba1350 whose EntidadeId equals the entity's ID, using a TableQuery with one
 * where clause. Their child lists are filled only by LoadFilhos, which this method does not call.
 */
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1350
{
    public class SpedFiscal1350Servico
    {
        public List<Bomba1350> ObterTodos(Entidade entidade)
        {
            var bomba1350 = DBTaxOne.CreateObject<Bomba1350>();

            var parametroConsulta = new TableQuery(bomba1350, false);

            parametroConsulta.Where.Add(new QueryParam(bomba1350.Collumns[Bomba1350.FieldsName.EntidadeId], entidade.ID));

            var result = bomba1350.FillCollection<Bomba1350>(parametroConsulta);

            return result;
        }
    }
}
