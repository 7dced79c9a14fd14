/*
 * LINQ filters over Movimento queries and string helpers that turn tax codes into the indicator
 * values "1", "2" and "3". Each filter adds one Where clause, so filters can be chained in any
 * order before the query runs. The model and sequence filters read the public static arrays
 * declared below, so changing those arrays changes what the filters keep. Both classifiers check
 * the amounts valorOutras and valorIsentas before they look at the code.
 */
using System.Data.SqlTypes;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;

namespace GaldeZa.DI.IN86.Dominio
{
    public static class IN86Extension
    {
        /// <summary>
        /// "99" is in both lists, so combining SomenteModelos(ModelosServico) with
        /// SomenteSemModelos(ModelosServicoIgnorados) leaves only model "03".
        /// </summary>
        public static string[] ModelosServico = new string[] { "03", "99" };
        public static string[] ModelosServicoIgnorados = new string[] { "3A", "3B", "99" };

        /// <summary>
        /// Read by SomenteSemSequenciaExternas and SomenteComSequenciaExternas; a SeqCode of -2
        /// marks a movement as external.
        /// </summary>
        public static int[] CodigoSequenciaExternas = new int[] { -2 };

        public static IQueryable<Movimento> SomenteModelos(this IQueryable<Movimento> movimentos, params string[] modelos)
        {
            // Called with no arguments, modelos is an empty array, so no row matches;
            // SomenteSemModelos with no arguments keeps every row.
            return movimentos.Where(c => modelos.Contains(c.Model));
        }

        public static IQueryable<Movimento> SomenteSemModelos(this IQueryable<Movimento> movimentos, params string[] modelos)
        {
            return movimentos.Where(c => !modelos.Contains(c.Model));
        }

         
        /// <summary>
        /// 1 – Tributada integralmente;
        /// 2 – Tributada e com alíquota zero;
        /// 3 – Isenta ou não tributada e sem alíquota zero.
        /// </summary>
        /// <param name="cstIPI">CST IPI</param>
        /// <returns>1, 2,3 </returns>
        public static string ObterIndTribIPI(this string cstIPI, decimal valorOutras = 0, decimal valorIsentas = 0)
        {
            if (string.IsNullOrEmpty(cstIPI)) return string.Empty;


            // Positive amounts override the code: outras yields "3" and isentas yields "2", with
            // outras checked first; zero or negative amounts fall through to the code.
            if (valorOutras > 0) return IndicadorTributacao.TRES;
            if (valorIsentas > 0) return IndicadorTributacao.DOIS;

            // Only the last character counts: "50" ends in '0' and gives "1", "52" gives "2", and
            // "99" gives "3".
            switch (cstIPI.Last().ToString())
            {
                case "0":
                case "1":
                    return IndicadorTributacao.UM;

                case "2":
                case "3":
                    return IndicadorTributacao.DOIS;

                case "9":
                    return IndicadorTributacao.TRES;

                default:
                    return IndicadorTributacao.DOIS;
            }


        }

        /// <summary>
        /// 00 Tributada integralmente;
        /// 10 Tributada e com cobrança do ICMS por substituição tributária;
        /// 20 Com redução de base de cálculo;
        /// 30 Isenta ou não tributada e com cobrança do ICMS por substituição tributária;
        /// 40 Isenta;
        /// 41 Não tributada;
        /// 50 Suspensão;
        /// 51 Diferimento;
        /// 60 ICMS cobrado anteriormente por substituição tributária;
        /// 70 Com redução de base de cálculo e cobrança do ICMS por substituição tributária;
        /// 80 ICMS normal com pagamento a menor;
        /// 90 Outras.
        /// </summary>
        /// <param name="cstICMS"></param>
        /// <returns></returns>
        public static string ObterIndTribICMS(this string cstICMS, decimal valorOutras = 0, decimal valorIsentas = 0)
        {
            if (string.IsNullOrEmpty(cstICMS)) return string.Empty;
            // Codes shorter than three characters give an empty result, so a bare "00" returns "".
            if (cstICMS.Length < 3) return string.Empty;

            if (valorOutras > 0) return IndicadorTributacao.TRES;
            if (valorIsentas > 0) return IndicadorTributacao.DOIS;
            // The code is the text after the last '.': "0.41" gives "41", which maps to "2". A
            // code without a dot is used whole, so "090" matches no case and gives the default
            // "2".
            var cst = cstICMS.Split('.').LastOrDefault();

            switch (cst)
            {
                case IN86Extension.CstIcms.ZEROS:
                case IN86Extension.CstIcms.DEZ:
                case IN86Extension.CstIcms.VINTE:
                case IN86Extension.CstIcms.CINQUENTA_UM:
                case IN86Extension.CstIcms.SESSENTA:
                case IN86Extension.CstIcms.SETENTA:
                    return IndicadorTributacao.UM;

                case IN86Extension.CstIcms.CINQUENTA:
                case IN86Extension.CstIcms.TRINTA:
                case IN86Extension.CstIcms.QUARENTA:
                case IN86Extension.CstIcms.QUARENTA_UM:
                    return IndicadorTributacao.DOIS;

                case IN86Extension.CstIcms.NOVENTA:
                    return IndicadorTributacao.TRES;

                // OITENTA ("80") has no case here, so it falls to the default.
                default:
                    return IndicadorTributacao.DOIS;
            }


        }

        /// <summary>
        /// Selecionado as operacoes para o Arquivos 4.11, referente aos documentos emitidos pelo Taxplus
        /// </summary>
        public static IQueryable<Movimento> SomenteSemSequenciaExternas(this IQueryable<Movimento> movimentos)
        {
            return movimentos.Where(x=> !IN86Extension.CodigoSequenciaExternas.Contains(x.SeqCode));
        }

        /// <summary>
        /// Selecionado as operacoes para o Arquivos 4.11, referente aos documentos emitidos por ERP terceiros
        /// </summary>
        public static IQueryable<Movimento> SomenteComSequenciaExternas(this IQueryable<Movimento> movimentos)
        {
            return movimentos.Where(x=> IN86Extension.CodigoSequenciaExternas.Contains(x.SeqCode));
        }

        public static string SubstringInicioAte(this string valor, int indiceACortar) 
        {
            // Null gives "", and strings no longer than indiceACortar come back unchanged. For
            // example, ("ABCDE", 3) gives "ABC". A negative indiceACortar makes Substring throw
            // ArgumentOutOfRangeException.
            if (valor == null) return string.Empty;

            if (valor.Length > indiceACortar)
                return valor.Substring(0, indiceACortar);

            return valor;
        }

        /// <summary>
        /// Rows whose IndOper is neither 0 nor 1 pass neither SomenteSaidas nor SomenteEntradas.
        /// </summary>
        public static IQueryable<Movimento> SomenteSaidas(this IQueryable<Movimento> movimentos) => movimentos.Where(c=> c.IndOper == 1);
        public static IQueryable<Movimento> SomenteEntradas(this IQueryable<Movimento> movimentos) => movimentos.Where(c=> c.IndOper == 0);

        /// <summary>
        /// A row is kept if any listed withholding is positive. Variant 4_11_1 ignores INSS, 4_11_2
        /// ignores IRRF, and 4_11_3 and 4_11_4 test all five with the same predicate.
        /// </summary>
        public static IQueryable<Movimento> SomenteComRetencaoArquivo4_11_1(this IQueryable<Movimento> movimentos) => movimentos.Where(c => c.ValorPISRF > 0 || c.ValorCOFINSRF > 0 || c.ValorIRRF > 0 || c.ValorCSLLRF > 0);
        public static IQueryable<Movimento> SomenteComRetencaoArquivo_4_11_2(this IQueryable<Movimento> movimentos) => movimentos.Where(c => c.ValorPISRF > 0 || c.ValorCOFINSRF > 0 || c.ValorCSLLRF > 0 || c.ValorINSSRF > 0);
        public static IQueryable<Movimento> SomenteComRetencaoArquivo_4_11_3(this IQueryable<Movimento> movimentos) => movimentos.Where(c => c.ValorPISRF > 0 || c.ValorCOFINSRF > 0 || c.ValorIRRF > 0 || c.ValorCSLLRF > 0 || c.ValorINSSRF > 0);
        public static IQueryable<Movimento> SomenteComRetencaoArquivo_4_11_4(this IQueryable<Movimento> movimentos) => movimentos.Where(c => c.ValorPISRF > 0 || c.ValorCOFINSRF > 0 || c.ValorIRRF > 0 || c.ValorCSLLRF > 0 || c.ValorINSSRF > 0);

        /// <summary>
        /// Exact match against thirteen codes: "7" is not "07" and so counts as taxed, and null
        /// also returns true.
        /// </summary>
        public static bool CstEhTributado(this string cst) => !new[] { "07", "08", "09", "61", "67", "70", "71", "72", "73", "74", "75", "98", "99" }.Contains(cst);

        public static bool CfopEhExportacao(this string cFOP)
        {
            // Null or empty codes return false.
            if (string.IsNullOrEmpty(cFOP)) return false;
            char[] cfopExportacao = new char[] { '3', '7' };
            // Only the first character decides: "3102" and "7101" give true, and "5102" gives
            // false.
            var valor = cFOP.FirstOrDefault() == 0 ? '0' : cFOP.First();
            return cfopExportacao.Contains(valor);
        }

        public static bool CfopEhInterno(this string cFOP)
        {
            if (string.IsNullOrEmpty(cFOP)) return false;
            // True when the first character is '1' or '5'. For example, "5102" gives true and
            // "6102" gives false.
            char[] cfopExportacao = new char[] { '1', '5' };
            var valor = cFOP.FirstOrDefault() == 0 ? '0' : cFOP.First();
            return cfopExportacao.Contains(valor);
        }

        /// <summary>
        /// Two-character values matched by ObterIndTribICMS against the part after the last dot.
        /// </summary>
        public static class CstIcms
        {
            public const string ZEROS = "00";
            public const string DEZ = "10";
            public const string VINTE = "20";
            public const string TRINTA = "30";
            public const string QUARENTA_UM = "41";
            public const string QUARENTA = "40";
            public const string CINQUENTA = "50";
            public const string CINQUENTA_UM = "51";
            public const string SESSENTA = "60";
            public const string SETENTA = "70";
            public const string OITENTA = "80";
            public const string NOVENTA = "90";
        }

        /// <summary>
        /// The only non-empty results of ObterIndTribIPI and ObterIndTribICMS.
        /// </summary>
        public static class  IndicadorTributacao
        {
            public const string UM = "1";
            public const string DOIS = "2";
            public const string TRES = "3";
        }


    }
}
