/*
 * Extension helpers for the EFD-Contribuições records. One query selects the movements that feed
 * register 1900. The other helpers unpack the object[] key passed down from a parent record into
 * the entity or list the child record expects. A final filter narrows movements to those linked to
 * a Reduction Z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.EFDContribuicoes.BlocoM;
using GaldeZa.DI.EFDContribuicoes.Bloco0;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes
{
    public static class MovimentoContribExtentions
    {
        /// <summary>
        /// Keeps non-cancelled social contribution movements with a non-negative accounting value
        /// and a CST listed for register 1900. It then sorts them by Entidade so movements of the
        /// same entity come out together.
        /// </summary>
        public static IQueryable<MovimentoContrib> MovimentoRegistro1900(this IContribStore contribStore)
        {
            return contribStore.Movimentos
                .SomenteNaoCancelados()
                .SomenteContribuicaoSocial()
                .Where(v => v.ValorContabil >= 0m)
                .SomenteComCst(ConstsPisCofins.CstRegisto1900)
                .OrderBy(c => c.Entidade);
        }


        /// <summary>
        /// Only the first element is examined. An empty array or a null first element reaches the
        /// exception, while a first element of another type makes Cast throw InvalidCastException
        /// instead.
        /// </summary>
        public static EquipamentoEcf PrimeiroEquipamentoEcf(this object[] chaveRegistroSuperior)
        {
            return chaveRegistroSuperior.Cast<EquipamentoEcf>().FirstOrDefault() ??
                   throw new Exception("Estabelecimento esperado e não foi passado");
        }
        /// <summary>
        /// Same pattern as PrimeiroEquipamentoEcf, applied to a ReducaoZ parent key.
        /// </summary>
        public static ReducaoZ PrimeiroReducaoZ(this object[] chaveRegistroSuperior)
        {
            return chaveRegistroSuperior.Cast<ReducaoZ>().FirstOrDefault() ??
                   throw new Exception("Estabelecimento esperado e não foi passado");
        }

        public static GaldeZa.DI.Sped.Models.Estabelecimento PrimeiroEstabelecimento(this object[] chaveRegistroSuperior)
        {
            return chaveRegistroSuperior.Cast<GaldeZa.DI.Sped.Models.Estabelecimento>().FirstOrDefault() ??
                throw new Exception("Estabelecimento esperado e não foi passado");
        }

        /// <summary>
        /// Unlike the other helpers this one never throws. An empty array, a first element that is
        /// not a List&lt;MovimentoReceitaCaixa&gt;, or an empty list yields an empty
        /// DetalhamentoDasReceitas; otherwise all three values come from the list's first item
        /// only.
        /// </summary>
        public static DetalhamentoDasReceitas PrimeiroCstPisEConta(this object[] chaveRegistroSuperior)
        {
            var chave = chaveRegistroSuperior.FirstOrDefault() as List<MovimentoReceitaCaixa>;
            if (chave == null || !chave.Any()) {
                return new DetalhamentoDasReceitas();
            }

            return new DetalhamentoDasReceitas {
                AccountCode = chave.First().AcctCode,
                CstPis = chave.First().CstPis,
                ValorMercadoria = chave.First().SumAppliedLine,
            };
        }

        /// <summary>
        /// The parent key must carry the movement list as its first element. AsQueryable wraps that
        /// in-memory list so callers can keep composing IQueryable filters such as
        /// SomenteComMovimentoDetalhadoEcf.
        /// </summary>
        public static IQueryable<MovimentoContrib> ChaveSuperiorComoMovimentoContribs(this object[] chaveRegistroSuperior)
        {
            return (chaveRegistroSuperior.Cast<List<MovimentoContrib>>().FirstOrDefault() ??
                    throw new Exception("Chave superior não eh do tipo MovContribList")).AsQueryable();
        }
        public static IQueryable<MovimentoReceitaCaixa> ChaveSuperiorComoMovimentoCaixa(this object[] chaveRegistroSuperior)
        {
            return (chaveRegistroSuperior.Cast<List<MovimentoReceitaCaixa>>().FirstOrDefault() ??
                    throw new Exception("Chave superior não eh do tipo MovContribList")).AsQueryable();
        }

        public static IQueryable<MovimentoContrib> SomenteComMovimentoDetalhadoEcf(this IQueryable<MovimentoContrib> movimentos)
        {
            // Only a positive ReducaoZId counts as linked, so zero and negative ids are dropped.
            return movimentos.Where(x => x.ReducaoZId > 0);
        }
    }
}
