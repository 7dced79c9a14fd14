/*
 * Helper functions for GIA-ST generation. One filters movements down to those with
 * substitution-tax amounts for a given state. The other two pick due dates from the store's
 * per-state summaries. Rio Grande do Sul ("RS") is handled separately by a fixed offset from the
 * period end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Apuracao;
using GaldeZa.DI.GIA.GiaSt;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaST
{
    public static class GIASTExtensoes
    {
        private const string ESTADORS = "RS";
        public static IEnumerable<Movimento> FiltrarMovimentosRegistroMestre(this IEnumerable<Movimento> movimentos, string estado)
        {
            // situacoes is a single string, so Contains here is a substring test: "00" and "0"
            // both pass.
            var situacoes = "00";
            // Keeps a movement only when the sum of its ST, retained ST, ICUFD and FCUFD amounts
            // is positive.
            return movimentos.Where(c => situacoes.Contains(c.Situacao) && c.Estado == estado && (c.ValorIcmsSt + c.ValorICMSSTRetido + c.ValorIcmsICUFD + c.ValorIcmsPobrezaFCUFD) > 0);
        }

        /// <summary>
        /// For RS, the due date is DataFinal plus 9 days, so a period ending on 31 January gives 9
        /// February. For other states it is the latest DataVencimentoObrigacao among that UF's
        /// DIFAL detail rows, falling back to docLanc when there are none.
        /// </summary>
        public static DateTime ObterDataVencimentoIcmsDestino(DateTime docLanc, IGiaStStore store, string estado)
        {
            if (estado == ESTADORS)
            {
                return store.DataFinal.AddDays(9);
            }

            var resumoApuracao = store.ResumoApuracaoIcmsDifalDetalhe.Where(c => c.UF == estado).ToList();

            if (!resumoApuracao.Any())
            {
                return docLanc;
            }

            return resumoApuracao.Max(c => c.DataVencimentoObrigacao);

        }

        /// <summary>
        /// Same rule as ObterDataVencimentoIcmsDestino, but it reads the FCP detail rows instead of
        /// the DIFAL ones.
        /// </summary>
        public static DateTime ObterDataVencimentoFcp(DateTime docLanc, IGiaStStore store, string estado)
        {
            if (estado == ESTADORS)
            {
                return store.DataFinal.AddDays(9);
            }

            var resumoQuitacao = store.ResumoApuracaoFCPDetalhe.Where(c => c.UF == estado).ToList();

            if (!resumoQuitacao.Any())
            {
                return docLanc;
            }

            return resumoQuitacao.Max(c => c.DataVencimentoObrigacao);

        }

    }
}
