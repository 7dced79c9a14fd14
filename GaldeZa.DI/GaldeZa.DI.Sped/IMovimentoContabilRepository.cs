/*
 * Declares accounting movement access in two styles. GetAll reads by establishment, consolidating
 * matrix and dates. The other methods are keyed by computer and user. Among those, only
 * AtualizarMovimentacao takes the establishment, matrix and account range; the reads take no
 * establishment or account range, only dates where relevant.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Collections;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Extension;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Utility;
using TaxOne.Infra;

namespace GaldeZa.DI.Sped
{
    public interface IMovimentoContabilRepository
    {

        /// <summary>
        /// The account bounds are strings that default to "1" and "99999999", so callers omit them
        /// to use that range.
        /// </summary>
        List<MovimentoContabil> GetAll(int estabelecimento, int matrizConsolidadora, DateTime dataInicial, DateTime dataFinal, string contaInicio = "1", string contaFinal = "99999999");

        /// <summary>
        /// somenteContasComMovimento limits the update to accounts with movement; the account
        /// bounds default as in GetAll.
        /// </summary>
        void AtualizarMovimentacao(string computador, int usuario, int estabelecimento, int matrizConsolidadora, DateTime dataInicial, DateTime dataFinal, bool somenteContasComMovimento, string contaInicio = "1", string contaFinal = "99999999");

        /// <summary>
        /// Returns the count as int, keyed only by computer and user.
        /// </summary>
        int QuantideDeMovimentos(string computador, int usuario);

        List<MovimentoContabil> ObterMovimentoPeriodo(string computador, int usuario, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Takes initial and final reference dates for the balance window.
        /// </summary>
        List<PlanoContaComSaldo> ObterPlanoDeContaComSaldo(string computador, int usuario, DateTime refDateInicial, DateTime refDateFinal);

        List<PlanoContaComSaldo> ObterPlanoDeConta(string computador, int usuario);

        /// <summary>
        /// Returns account values for result accounts within the given period.
        /// </summary>
        List<PlanoContaComValorDaConta> ObterValorDosPlanoDeContasDeResultado(string computador, int usuario, DateTime periodoDataInicial, DateTime periodoDataFinal);

        /// <summary>
        /// Reports whether a closing exists between the two period dates.
        /// </summary>
        bool ExisteEncerramento(string computador, int usuario, DateTime periodoContabilDataInicial, DateTime periodoContabilDataFinal);
    }
}
