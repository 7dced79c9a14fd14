/*
 * Extension methods that attach child CIAP records to a parent and write each child's output into
 * an IStringBuilder. Each Append overload walks the children in list order and hands every one the
 * same builder and movement data. A null child list writes nothing.
 */
namespace GaldeZa.DI.SpedFiscal
{
    using System.Collections.Generic;
    using System.Linq;

    using GaldeZa.DI.Ciap;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.DI.SpedFiscal.BlocoGImport;

    public static class FiscalExtensions
    {
        /// <summary>
        /// RegistroFilhos is created on first use, so adding the first child never meets a null
        /// list; the child is added to that list and then also passed to AppendRegistroFilho.
        /// </summary>
        public static void AppendRegistroCiapFilho(this IRegistroPaiCiap registroPaiCiap, IRegistroFilhoCiap registroFilhoCiap)
        {
            if (registroPaiCiap.RegistroFilhos == null)
            {
                registroPaiCiap.RegistroFilhos = new List<IRegistroFilhoCiap>();
            }

            registroPaiCiap.RegistroFilhos.Add(registroFilhoCiap);
            registroPaiCiap.AppendRegistroFilho(registroFilhoCiap);
        }

        public static void Append(this IList<IRegistroFilhoCiap> registroFilhos, IStringBuilder stringBuilder, IEnumerable<BlocoGMovimento> movimentos)
        {
            if (registroFilhos == null)
            {
                return;
            }

            // The sequence is materialized once, so a deferred source is enumerated a single time
            // and every child receives the same list.
            var listMovimentos = movimentos.ToList();

            foreach (var registroFilho in registroFilhos)
            {
                registroFilho.Append(stringBuilder, listMovimentos);
            }
        }

        public static void Append(this IList<IRegistroFilhoCiap> registroFilhos, IStringBuilder stringBuilder, IEnumerable<CiapEncerramentoDetalhe> movimentos)
        {
            if (registroFilhos == null)
            {
                return;
            }

            // When the children are not null, a null movimentos makes ToList throw
            // ArgumentNullException here.
            var listMovimentos = movimentos.ToList();

            foreach (var registroFilho in registroFilhos)
            {
                registroFilho.Append(stringBuilder, listMovimentos);
            }
        }

        public static void Append(this IList<IRegistroFilhoCiap> registroFilhos, IStringBuilder stringBuilder, CiapBemMov movimentos)
        {
            if (registroFilhos == null)
            {
                return;
            }

            // These overloads pass the caller's object or list through unchanged, so each child
            // sees the same instance and any change one child makes is visible to the next.
            foreach (var registroFilho in registroFilhos)
            {
                registroFilho.Append(stringBuilder, movimentos);
            }
        }

        public static void Append(this IList<IRegistroFilhoCiap> registroFilhos, IStringBuilder stringBuilder, List<CiapBemMov> movimentos)
        {
            if (registroFilhos == null)
            {
                return;
            }

            foreach (var registroFilho in registroFilhos)
            {
                registroFilho.Append(stringBuilder, movimentos);
            }
        }

        public static void Append(this IList<IRegistroFilhoCiap> registroFilhos, IStringBuilder stringBuilder, List<Movimento> movimentos, List<CiapBemMov> listCiap)
        {
            if (registroFilhos == null)
            {
                return;
            }

            foreach (var registroFilho in registroFilhos)
            {
                registroFilho.Append(stringBuilder, movimentos, listCiap);
            }
        }
    }
}
