/*
 * Finds the SettingEntityEnv that applies to a company database, and throws when no environment
 * row exists at all. GetCompany tries, in order: the business-place id when multi-branch is
 * enabled, a document sequence code, the project code when any entity of that database has one,
 * and finally the database alone. Every path ends with a SettingEntityEnv read by entity id. The
 * lookups that expect exactly one match throw with a Portuguese message when they find none or
 * several.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1.Version;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;

namespace GaldeZa.DI.Nfse
{
    public class SettingService
    {
        public SettingEntityEnv GetCompany(string pCompanyDb, int seqCode, string prjCode, int bplId)
        {
            CheckSetting();

            // When multi-branch is enabled, the sequence code and project code are never
            // consulted.
            if (SboVersion.IsMultFilialEnabled(pCompanyDb))
            {
                return GetByBusinessPlace(pCompanyDb, bplId);
            }

            // Sequence codes 1, -1 and -2 skip the sequence lookup. For example, seqCode 5 goes to
            // GetCompanyBySeqCode, while seqCode 1 falls through to the project or database
            // lookup.
            if (seqCode != 1 && seqCode != -1 && seqCode != -2) return GetCompanyBySeqCode(pCompanyDb, seqCode);

            if (IsMultiFilialByPrjCode(pCompanyDb))
            {
                return GetByPrjCode(pCompanyDb, prjCode);
            }

            return GetByCompanyDb(pCompanyDb);
        }

        public SettingEntityEnv GetByCompanyDb(string pCompanyDb)
        {
            var companies = DBTaxOne
                .GetAll<Entidade>(new KeyValuePair<string, object>(Entidade.FieldsName.CompanyDb, pCompanyDb))
                .ToList();

            if (companies.IsEmpty())
            {
                throw new Exception(
                    $"Não foi encontrado empresa cadastrada com o banco de dados [{pCompanyDb}]");
            }

            // Several entities can share one database, and only the first one returned is used.
            return GetByEntityId(companies.FirstOrDefault().ID);
        }


        private SettingEntityEnv GetByPrjCode(string pCompanyDb, string prjCode)
        {
            var companies = DBTaxOne
                .GetAll<Entidade>(new KeyValuePair<string, object>(Entidade.FieldsName.CompanyDb, pCompanyDb))
                .ToList().Where(c => c.PrjCode == prjCode)
                .ToList();

            if (companies.IsEmpty())
            {
                throw new Exception($"Não encontrada empresa no banco de dados [{pCompanyDb}] com o projeto [{prjCode}]");
            }

            if (companies.Count > 1)
            {
                throw new Exception($"Foi encontrada mais de uma empresas com o banco de dados [{pCompanyDb}] e com o projeto [{prjCode}]");
            }

            return GetByEntityId(companies.Single().ID);
        }


        private bool IsMultiFilialByPrjCode(string pCompanyDb)
        {
            // Returns true as soon as one entity of the database has a non-empty project code. A
            // single coded entity therefore makes every later call for that database need a
            // matching project.
            return DBTaxOne
                .GetAll<Entidade>(new KeyValuePair<string, object>(Entidade.FieldsName.CompanyDb, pCompanyDb))
                .ToList().Any(c => !string.IsNullOrEmpty(c.PrjCode));

        }

        private SettingEntityEnv GetByBusinessPlace(string pCompanyDb, int bplId)
        {
            var companies = DBTaxOne
                .GetAll<Entidade>(new KeyValuePair<string, object>(Entidade.FieldsName.CompanyDb, pCompanyDb))
                .ToList().Where(c => c.BusinessPlaceId == bplId).ToList();

            if (companies.IsEmpty())
            {
                throw new Exception($"Não encontrada empresa no banco de dados [{pCompanyDb}] com a Id Multi-Filial [{bplId}]");
            }

            if (companies.Count > 1)
            {
                throw new Exception($"Foi encontrada mais de uma empresa com o banco de dados [{pCompanyDb}] e com a Id Multi-Filial [{bplId}]");
            }

            return GetByEntityId(companies.Single().ID);
        }

        private SettingEntityEnv GetCompanyBySeqCode(string pCompanyDb, int pSeqCode)
        {
            var companies = DBTaxOne.GetAll<Entidade>(new KeyValuePair<string, object>(Entidade.FieldsName.CompanyDb, pCompanyDb));

            SettingEntityEnv environment = null;
            // Every entity is checked. When more than one has the sequence code, the environment
            // of the last one returned is kept.
            foreach (var company in companies)
            {
                var settingCompanySeqCode =
                    DBTaxOne.GetAll<SettingEntitySeqCodeInv>(
                        new KeyValuePair<string, object>(SettingEntitySeqCodeInv.FieldsName.EntityId, company.ID),
                        new KeyValuePair<string, object>(SettingEntitySeqCodeInv.FieldsName.SeqCode, pSeqCode));

                if (settingCompanySeqCode.Any())
                {
                    // Environments are keyed by the entity's ID.
                    environment = DBTaxOne.GetByKey<SettingEntityEnv>(company.ID);
                }
            }

            if (environment is null)
            {
                throw new Exception($"Não encontrada empresa com o banco de dados [{pCompanyDb}] e sequência de documento [{pSeqCode}]");
            }

            return environment;
        }

        private void CheckSetting()
        {
            if (!Exists()) throw new Exception("Não encontrada configurações");
        }

        /// <summary>
        /// Reads all environment rows only to test that at least one exists.
        /// </summary>
        private bool Exists()
        {
            return DBTaxOne.GetAll<SettingEntityEnv>().Any();
        }

        private SettingEntityEnv GetByEntityId(int pEntityId)
        {
            // Returns whatever GetByKey gives. A key with no row is not checked here.
            return DBTaxOne.GetByKey<SettingEntityEnv>(pEntityId);
        }
    }
}
