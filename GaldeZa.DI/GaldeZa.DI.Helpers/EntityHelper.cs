/*
 * Narrows the Entidade records a user may see in a company database. An entity flagged
 * naoListarEntidadeBaseNaoLogada is hidden when its CompanyDb differs from the given one. In a
 * multi-branch database, as reported by BaseMultiBranch, it is also hidden when none of the user's
 * assignments from GeUserAssignment matches its BusinessPlaceId. GetQueryChooseEntity expresses
 * the result as NotEqual ID conditions on a query, while the GetEntities overloads filter a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using GaldeZa.DI.Entidades;
namespace GaldeZa.DI.Helpers
{
    public static class EntityHelper
    {
        public static TableQuery GetQueryChooseEntity(this TableQuery query, string companyDb, string userName)
        {
            // Existing conditions are cleared first, so the query carries only the ID exclusions
            // added below.
            query.Where.Clear();
            List<Entidade> entities = DBTaxOne.GetAll<Entidade>();

            if (BaseMultiBranch(companyDb) == false)
            {
                foreach (Entidade item in entities)
                {
                    if (item.naoListarEntidadeBaseNaoLogada && item.CompanyDb != companyDb)
                    {
                        query.Where.Add(new QueryParam(Entidade.FieldsName.ID, System.Data.DbType.Int32, item.ID, Obberel.DI.eCondition.NotEqual));
                    }
                }

                return query;
            }

            var userList = GeUserAssignment(companyDb, userName);

            foreach (Entidade entity in entities)
            {
                // An empty assignment list makes Exists false, so here every flagged entity is
                // excluded.
                if ((entity.naoListarEntidadeBaseNaoLogada && !userList.Exists(c => c.BPLId == entity.BusinessPlaceId)) || (entity.naoListarEntidadeBaseNaoLogada && entity.CompanyDb != companyDb))
                {
                    query.Where.Add(new QueryParam(Entidade.FieldsName.ID, System.Data.DbType.Int32, entity.ID, Obberel.DI.eCondition.NotEqual));
                }
            }

            return query;
        }
        public static List<Entidade> GetEntities(this List<Entidade> entities, string companyDb, string userName)
        {
            // When either value is null or empty, no filtering happens and the same list instance
            // is returned.
            if (string.IsNullOrEmpty(companyDb) || string.IsNullOrEmpty(userName))
            {
                return entities;
            }

            if (BaseMultiBranch(companyDb) == false)
            {
                return GetEntities(entities, companyDb);
            }

            return GetEntitiesForUser(entities, companyDb, userName);
        }
        /// <summary>
        /// Builds a new list in input order and leaves the passed list unchanged.
        /// </summary>
        public static List<Entidade> GetEntities(List<Entidade> entities, string companyDb)
        {
            List<Entidade> entidades = new List<Entidade>();
            foreach (Entidade item in entities)
            {
                if (item.naoListarEntidadeBaseNaoLogada && item.CompanyDb != companyDb)
                {
                    continue;
                }

                entidades.Add(item);
            }

            return entidades;
        }
        static List<Entidade> GetEntitiesForUser(List<Entidade> entities, string companyDb, string userName)
        {
            var userList = GeUserAssignment(companyDb, userName);

            // Without any branch assignment it falls back to the company-only rule, but runs that
            // rule as a fresh FillCollection query, so the result comes from stored records rather
            // than from the passed list.
            if (!userList.Any())
            {
                Entidade entidade = DBTaxOne.CreateObject<Entidade>();
                TableQuery query = new TableQuery(entidade, false);
                foreach (Entidade item in entities)
                {
                    if (item.naoListarEntidadeBaseNaoLogada && item.CompanyDb != companyDb)
                    {
                        query.Where.Add(new QueryParam(Entidade.FieldsName.ID, System.Data.DbType.Int32, item.ID, Obberel.DI.eCondition.NotEqual));
                    }
                }

                return entidade.FillCollection<Entidade>(query);
            }
            else
            {
                List<Entidade> lstEntities = new List<Entidade>();
                foreach (Entidade entity in entities)
                {
                    if (entity.naoListarEntidadeBaseNaoLogada && !entity.CompanyDb.Equals(companyDb))
                    {
                        continue;
                    }

                    if (entity.naoListarEntidadeBaseNaoLogada && !userList.Exists((UserBranchAssignment c) => c.BPLId == entity.BusinessPlaceId))
                    {
                        continue;
                    }

                    // Skips a later entity whose ID is already in the result, so each ID appears
                    // at most once.
                    if (lstEntities.Exists((Entidade c) => c.ID == entity.ID))
                    {
                        continue;
                    }

                    lstEntities.Add(entity);
                }

                return lstEntities;
            }
        }

        static List<UserBranchAssignment> GeUserAssignment(string companyDb, string userName)
        {
            UserBranchAssignment userAssignment = new UserBranchAssignment(companyDb);
            TableQuery query = new TableQuery(userAssignment, false);
            // Selects the assignments whose UserCode equals userName.
            query.Where.Add(new QueryParam(userAssignment.Collumns[UserBranchAssignment.FieldsName.UserCode], userName));

            return userAssignment.FillCollection<UserBranchAssignment>(query);
        }
        static bool BaseMultiBranch(string companyDb)
        {
            // True only when the administration record's MltpBrnchs is eYes_Yes.
            return B1Helper.GetAdministration(companyDb).MltpBrnchs == Obberel.DI.B1.eYesNo.eYes_Yes;
        }
    }
}
