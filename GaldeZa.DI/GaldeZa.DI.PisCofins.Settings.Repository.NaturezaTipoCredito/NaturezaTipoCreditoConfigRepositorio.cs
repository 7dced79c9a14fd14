/*
 * Looks up NaturezaTipoCreditoConfig rows through DBTaxOne, always filtered by entity. The list
 * methods split the configurations into rows with no Registro, rows with a Registro, and rows with
 * both credit-adjustment CFOP and CST filled in. The single-record lookups take the first match.
 * When nothing is found they return an object that is not null: either the template that built the
 * query or a new instance. ObterNaturezaTipoCreditosPorRegistro adds shared filters first and then
 * branches on the register: F100 narrows the rows in memory, F120 adds an asset-group filter, and
 * other registers take the first row from the database.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;

namespace GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito
{
    public class NaturezaTipoCreditoConfigRepositorio
    {
        /// <summary>
        /// Returns only the rows whose Registro is null.
        /// ObterNaturezaTipoCreditosRegistroPorEntidadeId returns the rest.
        /// </summary>
        public List<NaturezaTipoCreditoConfig> ObterNaturezaTipoCreditosPorEntidadeId(int entidadeId)
        {
            var naturezaTipoCreditoConfig = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            var tableQuery = new TableQuery(naturezaTipoCreditoConfig);
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Registro], eCondition.IsNull));

            return naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).ToList();
        }

        public List<NaturezaTipoCreditoConfig> ObterNaturezaTipoCreditosRegistroPorEntidadeId(int entidadeId)
        {
            var naturezaTipoCreditoConfig = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            var tableQuery = new TableQuery(naturezaTipoCreditoConfig);
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Registro], eCondition.IsNotNull));

            return naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).ToList();
        }
        /// <summary>
        /// A row is returned only when both CfopAjusteCredito and CstAjusteCredito are non-null.
        /// </summary>
        public List<NaturezaTipoCreditoConfig> ObterNaturezaTipoCreditosDeAjuste(int entidadeId)
        {
            var naturezaTipoCreditoConfig = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            var tableQuery = new TableQuery(naturezaTipoCreditoConfig);
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.CfopAjusteCredito], eCondition.IsNotNull));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.CstAjusteCredito], eCondition.IsNotNull));

            return naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).ToList();
        }

        /// <summary>
        /// Matches on entity, CST, CFOP, utilization and both rates, and only among rows with no
        /// Registro.
        /// </summary>
        public NaturezaTipoCreditoConfig ObterNaturezaTipoCreditosPor(string cst, string cfop, string utilizacao, int entidadeId, decimal aliqPis, decimal aliqCofins)
        {
            var naturezaTipoCreditoConfig = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            var tableQuery = new TableQuery(naturezaTipoCreditoConfig);

            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Cst], eCondition.Equals, cst));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Cfop], eCondition.Equals, cfop));

            // A caller value of "0" is compared as "-1". So utilizacao "0" finds rows stored with
            // Utilizacao -1, and never rows stored with 0.
            if (utilizacao.Equals("0"))
                utilizacao = "-1";

            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Utilizacao], eCondition.Equals, utilizacao));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.AliqPis], eCondition.Equals, aliqPis));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.AliqCofins], eCondition.Equals, aliqCofins));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Registro], eCondition.IsNull));

            var naturezaTipoCreditoConfigReturn = naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).FirstOrDefault();
            // When there is no match, the caller gets the unfilled template object used for the
            // query, and PreencherLinhas is not called on it.
            if (naturezaTipoCreditoConfigReturn == null)
            {
                return naturezaTipoCreditoConfig;
            }
            naturezaTipoCreditoConfigReturn.PreencherLinhas();
            return naturezaTipoCreditoConfigReturn;
        }

        /// <summary>
        /// The shared filters are added before the switch, so every branch starts from entity,
        /// register, both rates and, when present, CST.
        /// </summary>
        public NaturezaTipoCreditoConfig ObterNaturezaTipoCreditosPorRegistro(IApuracaoContribuicao apuracaoContribuicao)
        {
            var naturezaTipoCreditoConfig = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            var tableQuery = new TableQuery(naturezaTipoCreditoConfig);
            FiltrarNaturezaTipoCreditos(tableQuery, naturezaTipoCreditoConfig, apuracaoContribuicao);
            NaturezaTipoCreditoConfig naturezaTipoCreditoConfigReturn;

            switch (apuracaoContribuicao.Registro)
            {
                case "F100":
                    // For F100, every row matching the shared filters is loaded, and CFOP and
                    // utilization are picked in memory.
                    var configuracoesF100 = naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).ToList();
                    // An empty CFOP together with Utilizacao 0 selects the entry with no document
                    // data. Any other combination is matched exactly against the rows.
                    if (apuracaoContribuicao.Cfop == string.Empty && apuracaoContribuicao.Utilizacao == 0)
                    {
                        return ObterNaturezaTipoCreditoConfigF100LCM(configuracoesF100);
                    }
                    return ObterNaturezaTipoCreditoConfigF100Documento(configuracoesF100, apuracaoContribuicao);
                case "F120":
                    // The F120 case adds the asset-group condition to the same query that already
                    // holds the shared filters.
                    return ObterNaturezaTipoCreditoConfigF200(tableQuery, naturezaTipoCreditoConfig, apuracaoContribuicao.BensGrupoId);
                default:
                    // Other registers take the first row returned by the database.
                    naturezaTipoCreditoConfigReturn = naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).FirstOrDefault();
                    break;
            }

            if (naturezaTipoCreditoConfigReturn != null)
            {
                naturezaTipoCreditoConfigReturn.PreencherLinhas();
            }

            // Without a match, the template object is returned instead of null.
            return naturezaTipoCreditoConfigReturn ?? naturezaTipoCreditoConfig;
        }

        private NaturezaTipoCreditoConfig ObterNaturezaTipoCreditoConfigF200(TableQuery tableQuery, NaturezaTipoCreditoConfig naturezaTipoCreditoConfig, int bensGrupoId)
        {
            // When bensGrupoId is 0, no condition is added here, so the first row of any asset
            // group can be returned.
            FiltrarNaturezaTipoCreditoConfigParaF120(tableQuery, naturezaTipoCreditoConfig, bensGrupoId);
            var naturezaTipoCreditoConfigResult = naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).FirstOrDefault();

            // PreencherLinhas runs only on a found row. The template returned as fallback is left
            // unfilled.
            naturezaTipoCreditoConfigResult?.PreencherLinhas();

            return naturezaTipoCreditoConfigResult ?? naturezaTipoCreditoConfig;
        }

        private NaturezaTipoCreditoConfig ObterNaturezaTipoCreditoConfigF100Documento(List<NaturezaTipoCreditoConfig> configuracoesF100, IApuracaoContribuicao apuracaoContribuicao)
        {
            // Needs both CFOP and Utilizacao to match. If none does, a new empty instance is used,
            // and PreencherLinhas is called on it either way.
            var naturezaTipoCreditoConfigReturn = configuracoesF100
                .Where(c => c.Cfop == apuracaoContribuicao.Cfop && c.Utilizacao == apuracaoContribuicao.Utilizacao).FirstOrDefault() ?? new NaturezaTipoCreditoConfig();

            naturezaTipoCreditoConfigReturn.PreencherLinhas();

            return naturezaTipoCreditoConfigReturn;
        }

        private NaturezaTipoCreditoConfig ObterNaturezaTipoCreditoConfigF100LCM(List<NaturezaTipoCreditoConfig> configuracoesF100)
        {
            // Picks the row stored with an empty CFOP and Utilizacao 0, and falls back to a new
            // instance that also gets PreencherLinhas.
            var naturezaTipoCreditoConfigReturn = configuracoesF100
                .Where(c => c.Cfop == string.Empty && c.Utilizacao == 0).FirstOrDefault() ?? new NaturezaTipoCreditoConfig();

            naturezaTipoCreditoConfigReturn.PreencherLinhas();

            return naturezaTipoCreditoConfigReturn;
        }

        /// <summary>
        /// Adds the equality conditions shared by every register branch of
        /// ObterNaturezaTipoCreditosPorRegistro.
        /// </summary>
        private void FiltrarNaturezaTipoCreditos(TableQuery tableQuery, NaturezaTipoCreditoConfig naturezaTipoCreditoConfig, IApuracaoContribuicao apuracaoContribuicao)
        {
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], eCondition.Equals, apuracaoContribuicao.EntidadeId));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Registro], eCondition.Equals, apuracaoContribuicao.Registro));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.AliqPis], eCondition.Equals, apuracaoContribuicao.AliqPis));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.AliqCofins], eCondition.Equals, apuracaoContribuicao.AliqCofins));

            // CST is filtered only when it is non-empty, so an empty CST matches rows of any CST
            // that share the same register and rates.
            if (apuracaoContribuicao.Cst != string.Empty)
            {
                tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.Cst], eCondition.Equals, apuracaoContribuicao.Cst));
            }
        }

        private void FiltrarNaturezaTipoCreditoConfigParaF120(TableQuery tableQuery, NaturezaTipoCreditoConfig naturezaTipoCreditoConfig, int bensGrupoId)
        {
            if (bensGrupoId == 0)
                return;

            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.BensGrupoId], eCondition.Equals, bensGrupoId));
        }

        /// <summary>
        /// Matches on the credit-adjustment CST, CFOP and utilization columns. Unlike
        /// ObterNaturezaTipoCreditosPor, it does not map "0" to "-1", does not filter on Registro,
        /// and does not call PreencherLinhas.
        /// </summary>
        public NaturezaTipoCreditoConfig ObterNaturezaTipoCreditosPeloAjuste(string cst, string cfop, string utilizacao, int entidadeId)
        {
            var naturezaTipoCreditoConfig = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            var tableQuery = new TableQuery(naturezaTipoCreditoConfig);

            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.CstAjusteCredito], eCondition.Equals, cst));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.CfopAjusteCredito], eCondition.Equals, cfop));
            tableQuery.Where.Add(new QueryParam(naturezaTipoCreditoConfig.Collumns[NaturezaTipoCreditoConfig.FieldsName.UtilizacaoAjusteCredito], eCondition.Equals, utilizacao));

            var naturezaTipoCreditoConfigReturn = naturezaTipoCreditoConfig.FillCollection<NaturezaTipoCreditoConfig>(tableQuery).FirstOrDefault();
            if (naturezaTipoCreditoConfigReturn == null)
            {
                // When no row matches, the unfilled template object is returned, not null.
                return naturezaTipoCreditoConfig;
            }
            return naturezaTipoCreditoConfigReturn;
        }
    }
}
