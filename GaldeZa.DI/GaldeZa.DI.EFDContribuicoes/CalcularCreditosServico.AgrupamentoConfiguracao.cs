/*
 * Merges credit-nature configurations that share the same tax and adjustment settings, and
 * combines their movements under one new configuration. It also builds the description text for an
 * adjustment entry. AgruparConfiguracao first calls PreencherLinhas on every incoming key, then
 * groups the entries and returns a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using DevExpress.Export.Xl;
using DevExpress.Utils.Extensions;
using GaldeZa.DI.Atributos;
using GaldeZa.DI.EFDContribuicoes.Config;
using GaldeZa.DI.EFDContribuicoes.Repository.Empresa;
using GaldeZa.DI.EFDContribuicoes.Repository.M100;
using GaldeZa.DI.Enumeradores;
using GaldeZa.DI.Framework;
using GaldeZa.DI.NotasFiscais.Classes.FatosGeradores;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.DTO.Parametros;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using TaxOne.Infra.Log;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {

        private string FormatarDescricaoAjuste(dynamic movimentoAjuste, decimal valorAjuste)
        {
            // Only trailing periods are trimmed, so a null Comments value becomes an empty string.
            // For example, comments "Ajuste." with value 10.5 and no CFOP property give "Ajuste
            // 10.50 CFOP: ".
            string comments = movimentoAjuste.Comments?.ToString()?.TrimEnd('.') ?? string.Empty;
            // The CFOP is read by reflection, so if the object has no CFOP property or its value
            // is null, the result is an empty string rather than an exception.
            string cfop = movimentoAjuste.GetType().GetProperty("CFOP")?.GetValue(movimentoAjuste)?.ToString() ?? "";

            return $"{comments} {valorAjuste:F2} CFOP: {cfop}";
        }


        
        private Dictionary<NaturezaTipoCreditoConfig, List<MovimentoContrib>> AgruparConfiguracao(
            Dictionary<NaturezaTipoCreditoConfig, List<MovimentoContrib>> movimentoPorConfiguracao)
        {

            // Runs on the original keys before grouping. Any key property not copied below is left
            // at its default on the merged keys.
            movimentoPorConfiguracao.ForEach(x => x.Key.PreencherLinhas());


            // Entries that match on all twelve fields fall into one group. For example, two
            // configurations that differ only in credit types {1,2} and {2,3} become one key whose
            // credit types are 1, 2 and 3.
            var movimentoAgrupado = movimentoPorConfiguracao.GroupBy(c => new
            {
                c.Key.EntidadeId,
                c.Key.Cst,
                c.Key.Utilizacao,
                c.Key.AliqPis,
                c.Key.AliqCofins,
                c.Key.CstAjusteCredito,
                c.Key.UtilizacaoAjusteCredito,
                c.Key.TipoAjuste,
                c.Key.CodigoAjuste,
                c.Key.CSTOperacaoDetalhada,
                c.Key.BensGrupoId,
                c.Key.NaoRatearParcelaBaseCalculo
            }).ToDictionary(c => new NaturezaTipoCreditoConfig
            {
                EntidadeId = c.Key.EntidadeId,
                Cst = c.Key.Cst,
                Utilizacao = c.Key.Utilizacao,
                AliqPis = c.Key.AliqPis,
                AliqCofins = c.Key.AliqCofins,
                CstAjusteCredito = c.Key.CstAjusteCredito,
                UtilizacaoAjusteCredito = c.Key.UtilizacaoAjusteCredito,
                TipoAjuste = c.Key.TipoAjuste,
                CodigoAjuste = c.Key.CodigoAjuste,
                CSTOperacaoDetalhada = c.Key.CSTOperacaoDetalhada,
                BensGrupoId = c.Key.BensGrupoId,
                NaoRatearParcelaBaseCalculo = c.Key.NaoRatearParcelaBaseCalculo,
                TiposCreditosNaturezaConfiguracao = c.SelectMany(x => x.Key.TiposCreditosNaturezaConfiguracao)
                                                     .GroupBy(t => t.TipoCreditoId)
                                                     .Select(g => new TipoCreditoNaturezaConfiguracao
                                                     {
                                                         TipoCreditoId = g.Key,
                                                         BaseCalculoCreditoId = 0,
                                                     })
                                                     .ToList(),

            }, c =>
            {
                // The movement lists of the grouped entries are joined in group order, and
                // duplicate movements are kept.
                var inclusaoPorBaseCalculoPorMovimento = c.SelectMany(a => a.Value).ToList();

                return inclusaoPorBaseCalculoPorMovimento;
            });

            return movimentoAgrupado;
        }

    }
}
