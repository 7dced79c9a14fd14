/*
 * Extension methods that filter RessarcimentoADRCSTSaida movements and trim CST codes. The List
 * methods build a sorted result list right away, ordered by Item or DataMov. The IEnumerable
 * methods stay lazy and keep the input order, so they can be chained, for example
 * SomenteConsideradosNoArquivo().SomenteItensComCodigo(code). CFOP classification uses prefix
 * matches against IcmsADRCSTConts constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMSADRCST;

namespace GaldeZa.DI.RessarcimentoICMS_ADRC_ST
{
    public static class RessarcimentoICMSADRCSTExtensoes
    {
        /// <summary>
        /// A null cst throws on Length. Strings shorter than 3 are returned as they are. Otherwise
        /// the characters at positions 1 and 2 are kept, so "060" and "0601" both become "60".
        /// </summary>
        public static string FormatarCst(this string cst)
        {
            if (cst.Length < 3)
                return cst;

            return cst.Substring(1,2);
        }

        public static List<RessarcimentoADRCSTSaida> SomenteSaidasConsumidorFinal(this List<RessarcimentoADRCSTSaida> movimentos)
        {
            // The CPF test compares only against the empty string, so a null CPF still passes it.
            // A null CFOP throws.
            return movimentos.Where(c => c.CPF != string.Empty && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPConsumidorFinal))
                .OrderBy(c => c.Item).ToList();
        }

        public static List<RessarcimentoADRCSTSaida> SomenteSaidasSimplesNacional(this List<RessarcimentoADRCSTSaida> movimentos)
        {
            // A movement must have a non-blank CNPJ, must not match the non-optant marker, and its
            // CFOP must start with the internal prefix.
            return movimentos.Where(c => !string.IsNullOrWhiteSpace(c.CNPJ) &&
                                    c.SimplesNacional != IcmsADRCSTConts.NaoOptanteSimplesNacional && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPInterno))
                                    .OrderBy(c => c.DataMov).ToList();
        }

        public static List<RessarcimentoADRCSTSaida> SomenteSaidasOutrosEstados(this List<RessarcimentoADRCSTSaida> movimentos)
        {
            return movimentos.Where(c => c.CFOP.StartsWith(IcmsADRCSTConts.CFOPOutrosEstados))
                .OrderBy(c => c.DataMov).ToList();
        }

        public static IEnumerable<RessarcimentoADRCSTSaida> SomenteItensComCodigo(this IEnumerable<RessarcimentoADRCSTSaida> movimentos,string itemCodigo)
        {
            // Uses exact, case-sensitive equality on the item code.
            return movimentos.Where(x => x.Item == itemCodigo);
        }

        public static IEnumerable<RessarcimentoADRCSTSaida> SomenteConsideradosNoArquivo(this IEnumerable<RessarcimentoADRCSTSaida> movimentos)
        {
            return movimentos.Where(x => !x.NaoConsiderarArquivo);
        }

        /// <summary>
        /// The argument is used as a plain prefix, so a string longer than one digit also filters
        /// correctly.
        /// </summary>
        public static IEnumerable<RessarcimentoADRCSTSaida> PrimeiroDigitoCFOP(this IEnumerable<RessarcimentoADRCSTSaida> movimentos, string digito)
        {
            return movimentos.Where(x => x.CFOP.StartsWith(digito));
        }
    }
}
