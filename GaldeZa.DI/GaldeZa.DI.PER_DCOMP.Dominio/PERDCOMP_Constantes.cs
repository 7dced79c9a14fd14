/*
 * Shared constants for the PER/DCOMP domain: record codes matching the R11, R12 and R13 classes,
 * Portuguese captions for sections, months and quarters, lookup tables that turn the integer codes
 * stored in PERDCOMP_Apuracao into text, and a list of model codes.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.PER_DCOMP.Dominio
{
    public static class PERDCOMP_Constantes
    {
        /// <summary>
        /// These codes equal the suffixes of the PERDCOMP_R11, PERDCOMP_R12 and PERDCOMP_R13 class
        /// and table names.
        /// </summary>
        public const string RegistroR11 = "R11";
        public const string RegistroR12 = "R12";
        public const string RegistroR13 = "R13";

        public const string DadosCadastrais = "Dados Cadastrais";
        public const string LivroApuracao = "Livro De Apuração";
        public const string EntradaCredito = "Entrada/Crédito";
        public const string SaidaDebito = "Saída/Débito";
        /// <summary>
        /// Month captions sit in separate constants in calendar order; nothing here maps a month
        /// number, such as MesApuracao 3, to its caption.
        /// </summary>
        public const string Janeiro = "Janeiro";
        public const string Fevereiro = "Fevereiro";
        public const string Marco = "Março";
        public const string Abril = "Abril";
        public const string Maio = "Maio";
        public const string Junho = "Junho";
        public const string Julho = "Julho";
        public const string Agosto = "Agosto";
        public const string Setembro = "Setembro";
        public const string Outubro = "Outubro";
        public const string Novembro = "Novembro";
        public const string Dezembro = "Dezembro";
        public const string InformacoesComplementares = "Informações Complementares";
        public const string PrimeiroTrimestre = "1º Trimestre";
        public const string SegundoTrimestre = "2º Trimestre";
        public const string TerceiroTrimestre = "3º Trimestre";
        public const string QuartoTrimestre = "4º Trimestre";
        public const string Creditos = "Créditos";

        /// <summary>
        /// Keys are boxed ints, so a lookup with an int such as 5 finds its entry, but a lookup
        /// with a long 5L misses, because a boxed Int64 never equals a boxed Int32.
        /// </summary>
        public static Dictionary<object, string> QualificacoesContribuinte = new Dictionary<object, string>()
        {
            {1, "Financeira" },
            {2, "Sociedade Seguradora, de Capitalizacao ou Entidade Aberta" },
            {3, "Corretora de Seguros" },
            {4, "Entidade Fechada de Previdencia" },
            {5, "Sociedade Cooperativa de Trabalho" },
            {6, "Sociedade Cooperativa de Agropecuaria" },
            {7, "Demais Sociedades Cooperativas" },
            {8, "Orgão Público, Autarquia ou Fundação Pública" },
            {9, "Associções Profisisonais" },
            {10, "Outra Qualificação" },
        };
        /// <summary>
        /// Keys 1 to 5 cover the values meant for PERDCOMP_Apuracao.TipoDocumento; a stored 6 has
        /// no entry and the indexer would throw KeyNotFoundException, so use TryGetValue where a
        /// code may be out of range.
        /// </summary>
        public static Dictionary<object, string> TipoDocumento = new Dictionary<object, string>()
        {
            {1, "Pedido Ressarcimento" },
            {2, "Pedido Restituição" },
            {3, "Declaração Compensação" },
            {4, "Pedido Reembolso" },
            {5, "Pedido Cancelamento" }
        };
        public static Dictionary<object, string> TipoCredito = new Dictionary<object, string>()
        {
            {1, "Ressarcimento IPI" }
        };
        /// <summary>
        /// Keys 1 and 2 are the values meant for PERDCOMP_Apuracao.TipoApuracaoIPIPeriodo.
        /// </summary>
        public static Dictionary<object, string> TipoApuracaoIPIPeriodo = new Dictionary<object, string>()
        {
            {1, "Mensal" },
            {2, "Decendial" }
        };
        /// <summary>
        /// Kept as strings so the leading zero in "03" survives; compare them as text, not as
        /// numbers.
        /// </summary>
        public static string[] ModelosServicos = new string[] { "03", "3A", "3B", "99" };
    }
}
