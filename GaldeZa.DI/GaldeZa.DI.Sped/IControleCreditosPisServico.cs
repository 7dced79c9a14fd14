/*
 * Declares the service that tracks PIS credit records of type PisCofins1100. It builds them from
 * M100 records, loads credits and updates their balances, records and lists used credits, and
 * removes them for one record or for the previous period, or restores them. Most of its methods
 * take a PisCofinsSetting; ObterTodos, SalvarRegistro1100APartirM100 and RemoverCreditosUsados do
 * not.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Collections;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.Sped
{
    public interface IControleCreditosPisServico
    {
        /// <summary>
        /// Takes an array of establishments and returns all their PIS credit records in one list.
        /// </summary>
        List<PisCofins1100> ObterTodos(int[] estabelecimento);

        void SalvarRegistro1100APartirM100(List<PisCofinsM100> registrosM100, IContribStore contribStore);

        /// <summary>
        /// valorUtilizado is the amount applied against the given PisCofins1100 record.
        /// </summary>
        void AtualizarValoresCreditoPis(PisCofins1100 pisCofins1100, decimal valorUtilizado, PisCofinsSetting pisCofinsSetting);

        void CarregarCreditoPis(PisCofinsSetting pisCofinsSetting);

        /// <summary>
        /// pisCofins1100Id is optional with a default of 0.
        /// </summary>
        List<PisCofins1100CreditoUsado> ObterCreditosUsadosPIS(PisCofinsSetting pisCofinsSetting, int pisCofins1100Id = 0);

        void SalvarCreditoPISUsado(PisCofins1100 pisCofins1100, PisCofinsSetting pisCofinsSetting);

        List<PisCofins1100> ObterCreditosAnterioresDisponiveisNoPeriodo(PisCofinsSetting pisCofinsSetting);

        List<PisCofins1100> ObterCreditosAnterioresDoPerdComp(PisCofinsSetting pisCofinsSetting);

        /// <summary>
        /// Keyed only by the PisCofins1100 id, while RemoverCreditosPeriodoAnterior below works
        /// from a setting.
        /// </summary>
        void RemoverCreditosUsados(int pisCofins1100Id);

        void RemoverCreditosPeriodoAnterior(PisCofinsSetting pisCofinsSetting);

        void RestaurarCreditosUsados(PisCofinsSetting pisCofinsSetting);

        List<PisCofins1100> ObterCreditosUsadosNoPeriodo(PisCofinsSetting pisCofinsSetting);
    }
}
