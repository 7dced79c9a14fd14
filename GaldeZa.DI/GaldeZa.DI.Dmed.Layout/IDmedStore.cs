/*
 * Settings and loaded movements for a DMED file: layout string, ids, period, establishment,
 * DmedPeriodo, two flags and the MovimentoDmed list. LoadMovimento takes no arguments and returns
 * nothing.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dmed.Layout
{
    public interface IDmedStore
    {
        /// <summary>
        /// A free string; unlike IDirfStore, no layout lookup method is declared here.
        /// </summary>
        string Layout { get; set; }

        int EntidadeId { get; set; }

        int DmedId { get; set; }

        DateTime DataInicio { get; set; }

        DateTime DataFinal { get; set; }

        Estabelecimento Estabelecimento { get; set; }

        DmedPeriodo DmedPeriodo { get; set; }

        List<MovimentoDmed> Movimentos { get; set; }

        bool Retificadora { get; set; }

        bool SituacaoEspecial { get; set; }

        void LoadMovimento();
    }
}
