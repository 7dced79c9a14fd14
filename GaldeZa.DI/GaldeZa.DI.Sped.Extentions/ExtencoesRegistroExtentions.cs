/*
 * Builds and writes a tree of SPED records. The Append*Filho methods attach a child to a parent
 * and create the child list on first use. The movement variants add the child to both the typed
 * RegistroFilhos list and the generic Registros list. The Append overloads walk a child list in
 * order and call each child's own Append. Each call is wrapped in debug lines on the REG-MOV log
 * tagged with the child's NumeroRegistro. The overloads that take movements enumerate them once
 * and pass that single list to every child.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.Sped.Extentions
{
    public static class RegistroExtentions
    {
        /// <summary>
        /// Registros is created on first use, so a parent with no children can keep it null.
        /// Duplicates are not checked: adding the same child twice lists it twice.
        /// </summary>
        public static void AppendRegistroFilho(this IRegistro registroPai, IRegistro registroMovimentoFilho)
        {
            if (registroPai.Registros == null)
            {
                registroPai.Registros = new List<IRegistro>();
            }
            registroPai.Registros.Add(registroMovimentoFilho);
        }

        /// <summary>
        /// Keeps RegistroFilhos and Registros in step, so each call puts the child in both lists.
        /// </summary>
        public static void AppendRegistroMovimentoFilho(this IRegistroMovimentoPai registroPai, IRegistroMovimentoFilho registroMovimentoFilho)
        {
            if (registroPai.RegistroFilhos == null)
            {
                registroPai.RegistroFilhos = new List<IRegistroMovimentoFilho>();
            }
            registroPai.RegistroFilhos.Add(registroMovimentoFilho);

            AppendRegistroFilho(registroPai, registroMovimentoFilho);
        }


        /// <summary>
        /// A null list counts as having no children. chaveRegistroSuperior is forwarded unchanged
        /// to each child, and children are appended in list order.
        /// </summary>
        public static void Append(this IList<IRegistro> registroFilhos, IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (registroFilhos == null)
            {
                return;
            }

            var log = LogFactory.GetLog("REG-MOV");
            foreach (var registro in registroFilhos)
            {
                log.Debug($"[{registro.NumeroRegistro}] - Inicio");
                registro.Append(stringBuilder, chaveRegistroSuperior);
                log.Debug($"[{registro.NumeroRegistro}] - Fim");
            }
        }

        public static void Append(this IList<IRegistroMovimentoFilho> registroFilhos, IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            if (registroFilhos == null)
            {
                return;
            }
            // ToList runs the movement query once, so every child reuses the same list instead of
            // re-evaluating a lazy query such as SomenteAtividadesSujeitas. A null movimentos
            // throws here, but only after the null-list check.
            var filtros = movimentos.ToList();

            var log = LogFactory.GetLog("REG-MOV");

            foreach (var registro in registroFilhos)
            {
                log.Debug($"[{registro.NumeroRegistro}] - Inicio");
                registro.Append(stringBuilder, filtros);
                log.Debug($"[{registro.NumeroRegistro}] - Fim");
            }
        }

        /// <summary>
        /// Same walk as the movement overload, but estado is also passed to each child.
        /// </summary>
        public static void AppendRegistroE(this IList<GaldeZa.DI.SpedFiscal.IRegistroMovimentoRegistroEFilho> registroFilhos, IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos, string estado)
        {
            if (registroFilhos == null)
            {
                return;
            }
            var filtros = movimentos.ToList();

            var log = LogFactory.GetLog("REG-MOV");

            foreach (var registro in registroFilhos)
            {
                log.Debug($"[{registro.NumeroRegistro}] - Inicio");
                registro.Append(stringBuilder, filtros, estado);
                log.Debug($"[{registro.NumeroRegistro}] - Fim");
            }
        }

        /// <summary>
        /// Mirrors AppendRegistroMovimentoFilho for the registro E parent type. The child goes into
        /// RegistroFilhos and, through AppendRegistroFilho, into Registros.
        /// </summary>
        public static void AppendRegistroMovimentoEFilho(
            this GaldeZa.DI.SpedFiscal.IRegistroMovimetoRegistroEPai registroMovimetoRegistroEPai,
            GaldeZa.DI.SpedFiscal.IRegistroMovimentoRegistroEFilho registroEFilho,
            string estado)
        {
            if (registroMovimetoRegistroEPai.RegistroFilhos == null)
            {
                registroMovimetoRegistroEPai.RegistroFilhos =
                    new List<GaldeZa.DI.SpedFiscal.IRegistroMovimentoRegistroEFilho>();
            }

            registroMovimetoRegistroEPai.RegistroFilhos.Add(registroEFilho);

            AppendRegistroFilho(registroMovimetoRegistroEPai, registroEFilho);
        }

        /// <summary>
        /// Same walk as the movement overload, but each child also receives the parent record
        /// alongside the shared movement list.
        /// </summary>
        public static void Append(this IList<IRegistroMovimentoFilho> registroFilhos, IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos, IRegistroMovimentoPai registroPai)
        {
            if (registroFilhos == null)
            {
                return;
            }
            var filtros = movimentos.ToList();

            var log = LogFactory.GetLog("REG-MOV");

            foreach (var registro in registroFilhos)
            {
                log.Debug($"[{registro.NumeroRegistro}] - Inicio");
                registro.Append(stringBuilder, filtros, registroPai);
                log.Debug($"[{registro.NumeroRegistro}] - Fim");
            }
        }
    }
}
