/*
 * Holds the data for one DDS declaration: entity, period, establishment, layout, record A,
 * movements in raw and per-taxpayer grouped form, the people responsible, and counters per record
 * type. Every member but Load is a property with both get and set, so the store can be filled by
 * Load or by any caller.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DDS.Layout
{
    public interface IDdsStore
    {
        int EntidadeId { get; set; }

        DateTime Competencia { get; set; }

        Estabelecimento Estabelecimento { get; set; }

        string Layout { get; set; }

        int DdsId { get; set; }
        
        DDSRegistroA DdsRegistroA { get; set; }

        List<Sped.Movimento> Movimentos { get; set; }

        List<Sped.Movimento> MovimentosAgrupadosPorContribuinte { get; set; }

        Responsavel Responsavel { get; set; }

        Sped.Contabilista Contabilista { get; set; }

        int QuantidadeRegistros { get; set; }

        int QuantidadeRegistrosC { get; set; }

        int QuantidadeRegistrosE { get; set; }

        int QuantidadeRegistrosO { get; set; }

        int QuantidadeRegistrosB { get; set; }

        /// <summary>
        /// Only method of the store; all other members are settable properties.
        /// </summary>
        void Load();
    }
}
