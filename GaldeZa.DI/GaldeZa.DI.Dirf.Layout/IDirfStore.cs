/*
 * Settings and loaded movements for generating a DIRF file. Layout is held as a string, and
 * ObterLayoutPorAnoReferencia returns a layout string for a given date. Beside the period,
 * Estabelecimento and declarant nature sit yes/no declaration flags, lists of countries, SCP
 * establishments and participants, and two movement lists. LoadMovimento takes no arguments and
 * returns nothing.
 */
using Obberel.DI.B1.Countries;
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout
{
    public interface IDirfStore
    {
        string Layout { get; set; }

        int EntidadeId { get; set; }

        int DirfId { get; set; }

        DateTime DataInicio { get; set; }

        DateTime DataFinal { get; set; }

        bool AnoReferenciaAtual { get; set; }

        Estabelecimento Estabelecimento { get; set; }

        DirfPeriodo DirfPeriodo { get; set; }

        List<MovimentoDirf> Movimentos { get; set; }

        /// <summary>
        /// NaturezaJuridica is 8, so valid values are not contiguous and casting 5 to 7 yields no
        /// named member.
        /// </summary>
        DirfNaturezaDeclaranteEnum DirfNaturezaDeclaranteEnum { get; set; }

        bool Retificadora { get; set; }

        bool SocioOstensivo { get; set; }

        /// <summary>
        /// These flags are independent booleans; nothing in the contract ties them to one another
        /// or to SituacaoEspecial.
        /// </summary>
        bool DepositarioCreditoDecisaojudicial { get; set; }

        bool FundoClubeInvestimento { get; set; }

        bool ResidentesExterior { get; set; }

        bool PagamentoPlanoSaude { get; set; }

        bool PagamentoCopa { get; set; }

        bool PagamentoOlimpiada { get; set; }

        bool SituacaoEspecial { get; set; }

        List<Country> Paises { get; set; }

        List<Estabelecimento> EstabelecimentoScp { get; set; }

        List<DirfMovimentoIsento> MovimentosIsentos { get; set; }

        List<Participante> Participantes { get; set; }


        void LoadMovimento();

        /// <summary>
        /// Takes a full DateTime rather than a year number.
        /// </summary>
        string ObterLayoutPorAnoReferencia(DateTime anoReferencia);
    }
}
