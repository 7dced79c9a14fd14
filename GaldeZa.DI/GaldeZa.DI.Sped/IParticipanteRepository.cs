/*
 * Declares participant access for one or more establishments: read all of them, read by card codes
 * or by CNPJs, and two void updates, one for contributions bounded by dates.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Collections;
using GaldeZa.DI.Database;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Utility.Extensions;
using GaldeZa.DI.Utility.Repository;
using TaxOne.Infra;
using TaxOne.Utility;

namespace GaldeZa.DI.Sped
{
    public interface IParticipanteRepository
    {
        /// <summary>
        /// params lets callers pass establishments individually or as an array, or none at all.
        /// </summary>
        List<Participante> GetAll(params int[] estabelecimentos);

        /// <summary>
        /// The key array comes first because a params parameter must be the last parameter.
        /// </summary>
        List<Participante> ObterPorCardCode(string[] cardCodes, params int[] estabelecimentos);

        List<Participante> ObterPorCnpj(string[] cnpjs, params int[] estabelecimentos);

        void AtualizarParticipantes(int[] estabelecimentos, Entidade entidade);

        /// <summary>
        /// Same inputs as AtualizarParticipantes plus an initial date and a final date.
        /// </summary>
        void AtualizarParticipantesContrib(int[] estabelecimentos, Entidade entidade, DateTime dataInicial, DateTime dataFinal);
    }
}
