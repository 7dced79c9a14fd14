/*
 * Reads ajuste configuration rows for one EntidadeId from the M220/M620 and M215/M615 tables
 * through the TableAdapter query API, and returns an empty list where the fill gives null. For
 * M215/M615 the caller can ask for rows that differ only by CFOP to be merged into one item whose
 * CFOPs array lists them.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS
{
    public class ConfiguracaoAjusteContribuicaoPISCOFINSServico
    {
        public List<ConfiguracaoAjusteContribuicaoM220M620PISCOFINS> ObterConfiguracoesM220M620(int entidadeId)
        {

            // The created object is the query template: its Collumns supply the EntidadeId column
            // for the Equal filter, and FillCollection runs that query to build the result list.
            ConfiguracaoAjusteContribuicaoM220M620PISCOFINS config = DBTaxOne.CreateObject<ConfiguracaoAjusteContribuicaoM220M620PISCOFINS>();
            TableQuery queryconfig = new TableQuery(config, false);
            queryconfig.Where.Add(new QueryParam(config.Collumns[ConfiguracaoAjusteContribuicaoM220M620PISCOFINS.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            var result = config.FillCollection<ConfiguracaoAjusteContribuicaoM220M620PISCOFINS>(queryconfig);

            // A null fill becomes an empty list, so callers can iterate without checking for null.
            if (result == null)

                return new List<ConfiguracaoAjusteContribuicaoM220M620PISCOFINS>();



            return result;


        }
        public List<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS> ObterConfiguracoesM215M615(int entidadeId, bool agrupar = false)
        {
            ConfiguracaoAjusteContribuicaoM215M615PISCOFINS config = DBTaxOne.CreateObject<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS>();
            TableQuery queryconfig = new TableQuery(config, false);
            queryconfig.Where.Add(new QueryParam(config.Collumns[ConfiguracaoAjusteContribuicaoM215M615PISCOFINS.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            var result = config.FillCollection<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS>(queryconfig);

            if (result == null)
                return new List<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS>();


            // With agrupar false, each stored row comes back as its own item carrying a single
            // CFOP.
            if (agrupar)
                return AgruparParaObterListaCFOPs(result);

            return result;
        }

        /// <summary>
        /// Rows that share all nine key values collapse into one item. Id is the group's largest
        /// Id, and CFOPs keeps every CFOP in source order, so rows with Ids 3 and 7 and CFOPs 5102
        /// and 6102 yield Id 7 with CFOPs [5102, 6102]. AliqPIS, EntidadeId and
        /// CodigoContribuicaoSocialApurada are not in the key, so they come from the group's first
        /// row and any differing later values are dropped.
        /// </summary>
        private List<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS> AgruparParaObterListaCFOPs(List<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS> resultado)
        {
            return resultado.GroupBy(c => new
            {
                c.CodigoAjuste,
                c.TipoAjuste,
                c.CST,
                c.CSTAjuste,
                c.AliqCOFINS,
                c.Utilizacao,
                c.Modelo,
                c.TipoDocumento,
                c.ConsiderarDocumentoDeCancelamento
            }).Select(x => new ConfiguracaoAjusteContribuicaoM215M615PISCOFINS()
            {
                Id = x.Max(agrupamento => agrupamento.Id),
                CFOPs = x.Select(agrupamento => agrupamento.CFOP).ToArray(),
                CodigoAjuste = x.Key.CodigoAjuste,
                TipoAjuste = x.Key.TipoAjuste,
                CST = x.Key.CST,
                CSTAjuste = x.Key.CSTAjuste,
                AliqCOFINS = x.Key.AliqCOFINS,
                Utilizacao = x.Key.Utilizacao,
                Modelo = x.Key.Modelo,
                TipoDocumento = x.Key.TipoDocumento,
                ConsiderarDocumentoDeCancelamento = x.Key.ConsiderarDocumentoDeCancelamento,

                AliqPIS = x.FirstOrDefault()?.AliqPIS ?? 0,
                EntidadeId = x.FirstOrDefault()?.EntidadeId ?? 0,
                CodigoContribuicaoSocialApurada = x.FirstOrDefault()?.CodigoContribuicaoSocialApurada ?? 0,
            }).ToList();
        }
    }
}
