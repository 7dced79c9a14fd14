/*
 * Finds one entity's contributor profile whose DateDuration is on or after
 * currentDate.FirstHour(). Rows are sorted ascending, so the earliest qualifying profile is
 * returned, or null when none qualifies.
 */
using System;
using System.Linq;
using GaldeZa.DI.SEFII;
using TaxOne.Tipos;

namespace GaldeZa.DI.SefII.Repositories
{
    internal class PerfilContribuiteRepository : IPerfilContribuinteRepository
    {
        public PerfilContribuinteSef GetByValidity(int entityId, DateTime currentDate)
        {
            var perfil = DBTaxOne.CreateObject<PerfilContribuinteSef>();
            var query = new Obberel.DI.TableQuery((perfil), false);

            query.Where.Add(new Obberel.DI.QueryParam((perfil.Collumns[PerfilContribuinteSef.FieldsName.EntityId]), entityId));
            // GreaterOrEqual keeps a profile whose DateDuration equals the boundary itself.
            query.Where.Add(new Obberel.DI.QueryParam((perfil.Collumns[PerfilContribuinteSef.FieldsName.DateDuration]),Obberel.DI.eCondition.GreaterOrEqual, currentDate.FirstHour()));

            query.OrderBy.Add(new Obberel.DI.OrderBy((new Obberel.DI.QueryParam(perfil.Collumns[PerfilContribuinteSef.FieldsName.DateDuration])), Obberel.DI.eOrder.Asc));
            
            return perfil.FillCollection<PerfilContribuinteSef>(query, null).FirstOrDefault();
        }
    }
}
