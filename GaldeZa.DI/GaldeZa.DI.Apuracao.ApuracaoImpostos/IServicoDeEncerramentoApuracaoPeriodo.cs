/*
 * Supplies constants for the period-closing service: a flag marking adjustment movements as coming
 * from closing, a set of state codes, and the codes for adjustment groups.
 */
using System.Diagnostics.CodeAnalysis;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio;
using TaxOne.Infra;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Holds a bool value and names only its true case, so a movement either comes from closing
        /// or does not.
        /// </summary>
        internal static class OrigemMovimentoAjuste
        {
            public const bool Encerramento = true;
        }

        /// <summary>
        /// Lists twelve states, each as a two-letter uppercase string.
        /// </summary>
        internal static class UnidadeFederativa
        {
            public const string SP = "SP";
            public const string RJ = "RJ";
            public const string GO = "GO";
            public const string DF = "DF";
            public const string PE = "PE";
            public const string RS = "RS";
            public const string MG = "MG";
            public const string RO = "RO";
            public const string SC = "SC";
            public const string ES = "ES";
            public const string AM = "AM";
            public const string MT = "MT";
        }

        /// <summary>
        /// Private, so it is visible only within the enclosing class. Its codes are the strings "0"
        /// to "5", not integers, so they compare as text.
        /// </summary>
        private static class GrupoAjuste
        {
            public const string OutrosDebitos = "0";
            public const string EstornoCreditos = "1";
            public const string OutrosCreditos = "2";
            public const string EstornoDebitos = "3";
            public const string Deducoes = "4";
            public const string DebitoEspeciais = "5";
        }
    }
}
