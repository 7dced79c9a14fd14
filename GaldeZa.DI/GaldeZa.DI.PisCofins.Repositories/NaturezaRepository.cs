/*
 * Loads Natureza records for a set of establishments. It first reads each Entidade's ID and
 * CompanyDb, then runs one query over the OUSG table of every company database and maps the rows.
 * Both reads share one TransManager transaction, which is completed only after the results are
 * built.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1.Usages;
using Obberel.DI.SqlDialects;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.PisCofins.Repositories
{


    public class NaturezaRepository : DataReaderRepositoryBase, INaturezaRepository
    {

        /// <summary>
        /// Cuidado, Usage quer dizer a descrição da Natureza de Receita (tabela SAP OUSG)
        /// </summary>
        public List<Natureza> GetAll(params int[] estabelecimento)
        {
            using (var trans = TransManager.GetTrans("default", false))
            {
                var estabelecimentos = ObterEntidadeECmpanyDb(estabelecimento);

                var ret = ObterNaturezas(estabelecimentos);

                // This is reached only if both queries succeed; an exception skips it and leaves
                // the using block.
                trans.Complete();

                return ret;
            }
        }

        private List<Natureza> ObterNaturezas(EntidadeEEmpresa[] estabelecimentos)
        {
            // Each establishment gets its own SELECT that adds its EntidadeId as a constant
            // column, so equal OUSG IDs from different companies stay apart. For example, IDs 3
            // and 7 give two SELECTs joined below.
            var queries = estabelecimentos.Select(x => $@"SELECT ""ID"", ""Usage"", {x.EntidadeId} As ""EstabelecimentoId""" +
$@" From {SqlDialectFactory.Generator.MakeFullTableName(x.CompanyDb, "OUSG")}");

            // UNION ALL keeps every row, with no removal of duplicates.
            var sql = string.Join(" UNION ALL ", queries);

            return QueryOptionmized(sql,
                    (x, campo) => new Natureza()
                    {
                        Codigo = x.FieldInt32(Usage.FieldsName.ID, ref campo),
                        Descricao = x.FieldString(Usage.FieldsName.Usage, ref campo),
                        EstabecimentoId = x.FieldInt32("EstabelecimentoId", ref campo)
                    });
        }

        private EntidadeEEmpresa[] ObterEntidadeECmpanyDb(int[] estabelecimentos)
        {
            var entidade = DBGaldeZa.CreateObject<Entidade>();
            var query = new TableQuery(entidade, false, "T0");
            query.Fields.Add(entidade.Collumns[Entidade.FieldsName.ID]);
            query.Fields.Add(entidade.Collumns[Entidade.FieldsName.CompanyDb]);

            // Requested IDs with no matching Entidade row produce no SELECT.
            query.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.ID], eCondition.In, estabelecimentos));

            return QueryOptionmized(query,
                  (x, campo) => new EntidadeEEmpresa()
                  {
                      EntidadeId = x.FieldInt32(Entidade.FieldsName.ID, ref campo),
                      CompanyDb = x.FieldString(Entidade.FieldsName.CompanyDb, ref campo)
                  }
                );
        }

        /// <summary>
        /// Pairs an entity ID with the company database holding its OUSG table.
        /// </summary>
        private class EntidadeEEmpresa
        {
            public int EntidadeId { get; set; }
            public string CompanyDb { get; set; }
        }
    }
}
