/*
 * Filters sequences of accounting entries, offering each filter as a pair of overloads for
 * LancamentoContabilDECRED and LancamentosDecred with identical predicates, so a change to one
 * overload must be mirrored in its twin. The filters chain, for example
 * SomenteLinhasFornecedores().SomenteComCNPJ(x). All except SemNotasEstornosECanceladas are lazy
 * Where calls that run only when the result is enumerated. ObterMesDECRED separately turns a month
 * number into two-digit text.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.DECRED;

namespace GaldeZa.DI.DECRED.Dominio
{
    public static class DECREDExtensoes
    {
        /// <summary>
        /// Keeps entries whose CardType is exactly "S". The comparison is ordinal and
        /// case-sensitive, so "s" or a null CardType is dropped.
        /// </summary>
        public static IEnumerable<LancamentoContabilDECRED> SomenteLinhasFornecedores(this IEnumerable<LancamentoContabilDECRED> lancamentos)
        {
            return lancamentos.Where(c => c.CardType == "S");
        }
        public static IEnumerable<LancamentosDecred> SomenteLinhasFornecedores(this IEnumerable<LancamentosDecred> lancamentos)
        {
            return lancamentos.Where(c => c.CardType == "S");
        }

        /// <summary>
        /// Keeps entries with a non-null, non-empty CPF. A CPF made only of spaces still passes.
        /// </summary>
        public static IEnumerable<LancamentoContabilDECRED> SomentePessoaLinhasFisicas(this IEnumerable<LancamentoContabilDECRED> lancamentos)
        {
            return lancamentos.Where(c => !string.IsNullOrEmpty(c.CPF));
        }
        public static IEnumerable<LancamentosDecred> SomentePessoaLinhasFisicas(this IEnumerable<LancamentosDecred> lancamentos)
        {
            return lancamentos.Where(c => !string.IsNullOrEmpty(c.CPF));
        }

        /// <summary>
        /// Left-pads a one-character result with '0': 3 gives "03", 0 gives "00", and 12 stays
        /// "12". Values of three or more characters, and negatives such as -1 (already two
        /// characters), are returned unchanged.
        /// </summary>
        public static string ObterMesDECRED(this int mes)
        {
            var aux = mes.ToString();
            if (aux.Length == 1)
            {
                return '0' + aux;
            }
            return aux;
        }
        public static IEnumerable<LancamentoContabilDECRED> SomentePessoaLinhasJuridica(this IEnumerable<LancamentoContabilDECRED> lancamentos)
        {
            return lancamentos.Where(c => !string.IsNullOrEmpty(c.CNPJ));
        }
        public static IEnumerable<LancamentosDecred> SomentePessoaLinhasJuridica(this IEnumerable<LancamentosDecred> lancamentos)
        {
            return lancamentos.Where(c => !string.IsNullOrEmpty(c.CNPJ));
        }
        /// <summary>
        /// Exact, case-sensitive match on CNPJ. Passing null keeps entries whose CNPJ is null,
        /// since string == treats two nulls as equal.
        /// </summary>
        public static IEnumerable<LancamentoContabilDECRED> SomenteComCNPJ(this IEnumerable<LancamentoContabilDECRED> lancamentos, string cnpj)
        {
            return lancamentos.Where(c => c.CNPJ == cnpj);
        }
        public static IEnumerable<LancamentosDecred> SomenteComCNPJ(this IEnumerable<LancamentosDecred> lancamentos, string cnpj)
        {
            return lancamentos.Where(c => c.CNPJ == cnpj);
        }
        public static IEnumerable<LancamentoContabilDECRED> SomenteComCPF(this IEnumerable<LancamentoContabilDECRED> lancamentos, string cpf)
        {
            return lancamentos.Where(c => c.CPF == cpf);
        }
        public static IEnumerable<LancamentosDecred> SomenteComCPF(this IEnumerable<LancamentosDecred> lancamentos, string cpf)
        {
            return lancamentos.Where(c => c.CPF == cpf);
        }
        /// <summary>
        /// ToList enumerates the source once, and both passes below reuse that list. An entry
        /// survives only if it is not itself a reversal (StornoToTr is 0), no entry in the same
        /// input reverses its TransId, and AutoStorno is exactly "N". Example: TransId 10 with
        /// StornoToTr 0 and TransId 11 with StornoToTr 10 are both removed; TransId 12 with
        /// StornoToTr 0 and AutoStorno "N" is kept.
        /// </summary>
        public static IEnumerable<LancamentoContabilDECRED> SemNotasEstornosECanceladas(this IEnumerable<LancamentoContabilDECRED> lancamentos)
        {
            List<LancamentoContabilDECRED> lancamentosList = lancamentos.ToList();
            List<int> transacoesEstornadas = lancamentosList
                .Where(estorno => estorno.StornoToTr != 0)
                .Select(estorno => estorno.StornoToTr)
                .ToList();

            // The set collapses duplicate reversal ids and makes each Contains check constant-time
            // rather than a scan of the list.
            var transacoesEstornadasSet = new HashSet<int>(transacoesEstornadas);
            return lancamentosList.Where(c => c.StornoToTr == 0 && !transacoesEstornadasSet.Contains(c.TransId) && c.AutoStorno == "N");
        }
        public static IEnumerable<LancamentosDecred> SemNotasEstornosECanceladas(this IEnumerable<LancamentosDecred> lancamentos)
        {
            List<LancamentosDecred> lancamentosList = lancamentos.ToList();
            List<int> transacoesEstornadas = lancamentosList
                .Where(estorno => estorno.StornoToTr != 0)
                .Select(estorno => estorno.StornoToTr)
                .ToList();

            var transacoesEstornadasSet = new HashSet<int>(transacoesEstornadas);
            return lancamentosList.Where(c => c.StornoToTr == 0 && !transacoesEstornadasSet.Contains(c.TransId) && c.AutoStorno == "N");
        }
    }
}
