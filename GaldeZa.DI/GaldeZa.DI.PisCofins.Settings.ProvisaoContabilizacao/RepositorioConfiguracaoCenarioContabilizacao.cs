/*
 * Builds TableQuery filters over three tables and returns the matching rows. Each method creates
 * its table object through DBGaldeZa.CreateObject, adds Where conditions for its arguments, and
 * adds each In filter only when its id list has items. The methods share no state, so they can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    /// <summary>
    /// Consultas da provisão contábil do PIS/COFINS nas tabelas do produto: os F100 do período das apurações
    /// (PisCofinsF100), as apurações das entidades que cobrem o período (PisCofinsSetting) e o histórico das contabilizações.
    /// </summary>
    public class RepositorioConfiguracaoCenarioContabilizacao : IRepositorioConfiguracaoCenarioContabilizacao
    {
        public List<EntidadeApuracaoPisCofinsF100> ObterRegistroF100PorApuracao(DateTime dataInicial, DateTime dataFinal, params int[] pisCofinsSettingIds)
        {
            var registro = DBGaldeZa.CreateObject<PisCofinsF100>();
            var query = new TableQuery(registro);
            // Passes both dates to a single QueryParam on DocDate with no eCondition, unlike the
            // other filters in this class.
            query.Where.Add(new QueryParam(registro.Collumns[PisCofinsF100.FieldsName.DocDate], dataInicial, dataFinal));
            // With no ids, the In filter is skipped, so every F100 row that matches the date
            // filter is returned rather than none.
            if (pisCofinsSettingIds.Any())
                query.Where.Add(new QueryParam(registro.Collumns[PisCofinsF100.FieldsName.PisCofinsSettingId], eCondition.In, pisCofinsSettingIds));
            // Produces one EntidadeApuracaoPisCofinsF100 per matching row, e.g. three F100 rows
            // give a list of three.
            return registro.FillCollection<PisCofinsF100>(query).Select(c => new EntidadeApuracaoPisCofinsF100()).ToList();
        }

        /// <summary>As apurações das entidades que começam e terminam dentro do período.</summary>
        public List<EntidadeApuracaoPisCofinsSetting> ObterConfiguracoesApuracaoPisCofins(DateTime dataInicial, DateTime dataFinal, params int[] entidadesIds)
        {
            var configuracao = DBGaldeZa.CreateObject<PisCofinsSetting>();
            var query = new TableQuery(configuracao);
            // The two bounds apply to different columns, so an apuração running from the 1st to
            // the 31st matches a query for the 1st to the 31st but not one for the 10th to the
            // 31st.
            query.Where.Add(new QueryParam(configuracao.Collumns[PisCofinsSetting.FieldsName.DataInicial], eCondition.GreaterOrEqual, dataInicial));
            query.Where.Add(new QueryParam(configuracao.Collumns[PisCofinsSetting.FieldsName.DataFinal], eCondition.LessOrEqual, dataFinal));
            if (entidadesIds.Any())
                query.Where.Add(new QueryParam(configuracao.Collumns[PisCofinsSetting.FieldsName.EntidadeId], eCondition.In, entidadesIds));
            return configuracao.FillCollection<PisCofinsSetting>(query).Select(c => new EntidadeApuracaoPisCofinsSetting()).ToList();
        }

        public List<HistoricoContabilizacaoPISCOFINS> ObterHistoricoContabilizacaoPisCofins(int tipoDeContabilizacao, List<int> idsPisCofinsSettings, params int[] entidadeIds)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacaoPISCOFINS>();
            var query = new TableQuery(historico);
            query.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.TipoContabilizacao], eCondition.Equal, tipoDeContabilizacao));
            // This list is not a params array and may be null; a null or empty list skips the
            // filter.
            if (idsPisCofinsSettings?.Any() == true)
                query.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.PisCofinsSettingId], eCondition.In, idsPisCofinsSettings.ToArray()));
            if (entidadeIds.Any())
                query.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.EntidadeId], eCondition.In, entidadeIds));
            // Returns the filled rows directly, with no mapping, unlike the two methods above.
            return historico.FillCollection<HistoricoContabilizacaoPISCOFINS>(query);
        }
    }
}
