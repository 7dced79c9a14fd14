/*
 * Contract for the data a DMS build reads: an entity, a period with a reference date, the service
 * type, a Simples Nacional flag and a movement list, with LoadMovimento declared beside that list.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.ENUM;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DMS
{
    public interface IStoreDms
    {
        int EntidadeId { get; set; }

        Entidade Entidade { get; set; }

        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        DateTime DataReferencia { get; set; }
        TipoServicoPrestadoEnum TipoServicoPrestadoId { get; set; }
        List<Movimento> Movimentos { get; set; }
        bool SimlesNacional { get; set; }

        void LoadMovimento();
    }

    /// <summary>
    /// Codes 1 to 5 held by TipoServicoPrestadoId. No member is 0, so an unassigned value matches
    /// none of them.
    /// </summary>
    public enum TipoServicoPrestadoEnum
    {
        SG=1,
        AD=2,
        ED=3,
        NP=4,
        SU=5
    }
}
