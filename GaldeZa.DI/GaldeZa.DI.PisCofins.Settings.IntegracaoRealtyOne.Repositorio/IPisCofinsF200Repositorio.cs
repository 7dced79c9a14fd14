/*
 * Defines a contract for reading F200 data and received amounts from the RealtyOne integration.
 * The three query methods each take existeBasePropriaDoRealty, which selects the data source.
 * ExisteDadosRealtyOneNoAmbiente answers for a given company database name.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos;

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Repositorio
{
    public interface IPisCofinsF200Repositorio
    {
        List<F200> ObterF200APartirDoRealtyOne(Entidade entidade, bool existeBasePropriaDoRealty);

        List<ReceveidMonth> ObterRecebidos(DateTime dataInicio, DateTime dataFinal, bool existeBasePropriaDoRealty);

        List<ReceveidMonth> ObterValAnteriorRecebido(int searchCriteriaValueReceived, int f200Id,
            DateTime reciboMesDateMov, bool existeBasePropriaDoRealty);

        bool ExisteDadosRealtyOneNoAmbiente(string companyDb);
    }
}
