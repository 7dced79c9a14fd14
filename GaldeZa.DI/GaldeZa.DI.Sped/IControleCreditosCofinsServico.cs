/*
 * Declares the service that tracks COFINS credit records of type PisCofins1500. It saves M500
 * records not used in the period, loads credits and updates their balances, records and lists used
 * credits, and removes or restores them. Most of its methods take a PisCofinsSetting; GetAll,
 * SalvarRegistro1500NaoUsadosNoPeriodo and RemoverCreditosUsados do not.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Collections;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.Sped
{
    public interface IControleCreditosCofinsServico
    {
        /// <summary>
        /// Takes an array, so credits for several establishments come back in one list.
        /// </summary>
        List<PisCofins1500> GetAll(int[] estabelecimento);

        void SalvarRegistro1500NaoUsadosNoPeriodo(List<PisCofinsM500> registrosM500, IContribStore contribStore);

        /// <summary>
        /// valorUtilizado is the amount applied against the given PisCofins1500 record.
        /// </summary>
        void AtualizarValoresCreditoCOFINS(PisCofins1500 pisCofins1500, decimal valorUtilizado,
            PisCofinsSetting pisCofinsSetting);

        void CarregarCreditoCOFINS(PisCofinsSetting pisCofinsSetting);

        /// <summary>
        /// pisCofins1500Id is optional with a default of 0.
        /// </summary>
        List<PisCofins1500CreditoUsado> ObterCreditosUsadosCOFINS(PisCofinsSetting pisCofinsSetting, int pisCofins1500Id = 0);

        void SalvarCreditoCOFINSUsado(PisCofins1500 pisCofins1100, PisCofinsSetting pisCofinsSetting);

        List<PisCofins1500> ObterCreditosAnterioresDisponiveisNoPeriodo(PisCofinsSetting pisCofinsSetting);

        List<PisCofins1500> ObterCreditosAnterioresDoPerdComp(PisCofinsSetting pisCofinsSetting);

        /// <summary>
        /// Keyed only by the PisCofins1500 id, unlike the setting-based methods around it.
        /// </summary>
        void RemoverCreditosUsados(int pisCofins1500Id);

        void RestaurarCreditosUsados(PisCofinsSetting pisCofinsSetting);

        List<PisCofins1500> ObterCreditosUsadosNoPeriodo(PisCofinsSetting pisCofinsSetting);

    }
}
