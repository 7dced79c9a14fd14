using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TaxOne.Tipos
{
    /// <summary>
    /// Tratamento dos textos que vão para os arquivos: CNPJ, CPF, IE, nomes e descrições.
    /// Texto nulo continua nulo, salvo onde o nome diz o contrário (GetEmptyIfNull).
    /// </summary>
    public static class StringExtentions
    {
        /// <summary>Tira os símbolos (pontos, barras, traços...), deixa letras, dígitos e espaços.</summary>
        public static string NoSimbols(this string valor) =>
            valor == null ? null : new string(valor.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());

        /// <summary>
        /// A null symbol list counts as empty. "12.345-6" with "-" gives "12345-6".
        /// </summary>
        public static string SemSimbolos(this string valor, string simbolosConsiderados) =>
            valor == null ? null : new string(valor.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c) || (simbolosConsiderados ?? "").IndexOf(c) >= 0).ToArray());

        /// <summary>Tira os acentos e o cedilha.</summary>
        public static string NoAccents(this string valor)
        {
            if (valor == null)
                return null;
            var semAcento = new StringBuilder();
            // FormD splits "ç" into "c" plus a combining mark. Dropping the NonSpacingMark
            // characters and recomposing with FormC turns "ação" into "acao".
            foreach (var c in valor.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    semAcento.Append(c);
            }
            return semAcento.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string RemoverAcentos(this string valor) => NoAccents(valor);

        public static string NoSpaces(this string valor) =>
            valor == null ? null : new string(valor.Where(c => !char.IsWhiteSpace(c)).ToArray());

        public static string RemoverTodosOsCaracteresEspacos(this string valor) => NoSpaces(valor);

        /// <summary>Deixa só letras e dígitos: CNPJ, CPF, NCM e CEP sem a máscara.</summary>
        public static string RemoverFormatacao(this string valor) =>
            valor == null ? null : new string(valor.Where(char.IsLetterOrDigit).ToArray());

        /// <summary>Põe o texto na máscara: cada marcador recebe o caractere seguinte do texto, os outros caracteres da máscara ficam ("###.###.##-#" para a IE do ES).</summary>
        public static string Mask(this string valor, string mascara, char marcador)
        {
            if (valor == null)
                return null;
            var resultado = new StringBuilder();
            var posicao = 0;
            foreach (var c in mascara)
            {
                // Stops once the text runs out, so mask characters after the last filled marker
                // are dropped. "1234" in "##.##-#" gives "12.34". Text beyond the last marker is
                // dropped too.
                if (posicao >= valor.Length)
                    break;
                resultado.Append(c == marcador ? valor[posicao++] : c);
            }
            return resultado.ToString();
        }

        public static string OnlyNumbers(this string valor) =>
            valor == null ? null : new string(valor.Where(char.IsDigit).ToArray());

        public static string SomenteNumeros(this string valor) => OnlyNumbers(valor);

        /// <summary>O texto da posição informada até o fim; vazio se a linha é mais curta (arquivo da AIDF da NFS-e).</summary>
        public static string SubStringAteFinal(this string valor, int inicio) =>
            valor == null || inicio >= valor.Length ? string.Empty : valor.Substring(inicio);

        /// <summary>Parte o texto nos trechos que a expressão encontra.</summary>
        public static string[] Split(this string valor, System.Text.RegularExpressions.Regex separador) => separador.Split(valor);

        /// <summary>
        /// The mask goes first, so "12.345-6" is converted as "123456".
        /// </summary>
        public static long ParaInt64SomenteNumeros(this string valor) => OnlyNumbers(valor).To<long>();

        /// <summary>Tira cada um dos caracteres dados, ou os troca pelo texto de substituição.</summary>
        public static string RemoveCharacter(this string valor, string caracteres, string substituto = "")
        {
            // An empty character list returns the text unchanged. The replacement may be longer
            // than one character.
            if (valor == null || string.IsNullOrEmpty(caracteres))
                return valor;
            var resultado = new StringBuilder(valor.Length);
            foreach (var c in valor)
            {
                if (caracteres.IndexOf(c) >= 0)
                    resultado.Append(substituto);
                else
                    resultado.Append(c);
            }
            return resultado.ToString();
        }

        /// <summary>Quebras de linha, tabulações e outros caracteres de controle viram espaço; os espaços das pontas saem.</summary>
        public static string LimparTexto(this string valor) =>
            valor == null ? null : new string(valor.Select(c => char.IsControl(c) ? ' ' : c).ToArray()).Trim();

        /// <summary>
        /// "\r\n" is replaced before the single characters, so a Windows line break becomes one
        /// space, not two.
        /// </summary>
        public static string RemoverQuebraDeLinhaPorEspaco(this string valor) =>
            valor?.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');

        /// <summary>A primeira letra maiúscula, as demais minúsculas.</summary>
        public static string PrimeiraLetraMaiuscula(this string valor) =>
            string.IsNullOrEmpty(valor) ? valor : char.ToUpper(valor[0]) + valor.Substring(1).ToLower();

        /// <summary>Os itens não vazios, sem os espaços das pontas.</summary>
        public static string[] SplitEx(this string valor, string separador) =>
            (valor ?? string.Empty).Split(new[] { separador }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).Where(v => v.Length > 0).ToArray();

        /// <summary>O texto de um valor do banco; nulo ou DBNull dão texto vazio.</summary>
        public static string EmptyIfNull(this object valor) => valor == null || valor is DBNull ? string.Empty : valor.ToString();

        /// <summary>
        /// Text already within the size is returned as is. A negative size makes Substring throw.
        /// </summary>
        public static string MaxLength(this string valor, int tamanho) =>
            valor == null || valor.Length <= tamanho ? valor : valor.Substring(0, tamanho);

        /// <summary>Os últimos caracteres, até o tamanho dado.</summary>
        public static string MaxLengthRight(this string valor, int tamanho) =>
            valor == null || valor.Length <= tamanho ? valor : valor.Substring(valor.Length - tamanho);

        public static string GetLast(this string valor, int tamanho) => MaxLengthRight(valor, tamanho);

        public static string SubstringObterDoInicioAte(this string valor, int tamanho) => MaxLength(valor, tamanho);

        /// <summary>Substring que não falha: o que sobrar a partir do início, ou texto vazio.</summary>
        public static string SemSimbolos(this string valor, char[] simbolosConsiderados) => valor.SemSimbolos(new string(simbolosConsiderados));

        /// <summary>Se o texto começa por um dos prefixos.</summary>
        public static bool InicieCom(this string valor, params string[] prefixos) => valor != null && prefixos.Any(valor.StartsWith);

        /// <summary>O texto em partes de até <paramref name="tamanho"/> caracteres, na ordem (nenhuma quando vazio).</summary>
        public static IEnumerable<string> SplitBySize(this string valor, int tamanho)
        {
            // tamanho must be greater than zero, or inicio never reaches the end. "abcdefg" with 3
            // gives "abc", "def", "g". Null gives no parts.
            for (var inicio = 0; inicio < (valor ?? string.Empty).Length; inicio += tamanho)
                yield return valor.SubstringOrEmpty(inicio, tamanho);
        }

        public static string SubstringOrEmpty(this string valor, int inicio, int tamanho)
        {
            if (valor == null || inicio >= valor.Length)
                return string.Empty;
            // Math.Min cuts the last part short instead of running past the end. A negative start
            // makes Substring throw.
            return valor.Substring(inicio, Math.Min(tamanho, valor.Length - inicio));
        }

        /// <summary>
        /// PadLeft never shortens: 123 with 6 gives "000123", but a longer text stays longer.
        /// </summary>
        public static string ComZerosAEsquerda(this object valor, int tamanho) => valor.To<string>().Trim().PadLeft(tamanho, '0');

        /// <summary>
        /// Null endings are skipped. The comparison is ordinal and case-sensitive.
        /// </summary>
        public static bool TerminaCom(this string valor, params string[] finais) =>
            valor != null && finais.Any(f => f != null && valor.EndsWith(f, StringComparison.Ordinal));

        public static string SafeTrim(this string valor) => valor?.Trim();

        public static string SafeToUpper(this string valor) => valor?.ToUpper();

        public static string GetEmptyIfNull(this string valor) => valor ?? string.Empty;

        /// <summary>
        /// Whitespace-only text also becomes null.
        /// </summary>
        public static string GetNullIfIsEmpty(this string valor) => string.IsNullOrWhiteSpace(valor) ? null : valor;

        public static bool IsNullOrEmpty(this string valor) => string.IsNullOrEmpty(valor);

        /// <summary>Lista nula ou sem itens.</summary>
        public static bool IsNullOrEmpty<T>(this ICollection<T> lista) => lista == null || lista.Count == 0;

        /// <summary>
        /// Whitespace-only text counts as empty here, unlike IsNullOrEmpty.
        /// </summary>
        public static bool StringEhNulaOuVazia(this string valor) => string.IsNullOrWhiteSpace(valor);

        public static bool IsEmpty(this string valor) => string.IsNullOrWhiteSpace(valor);

        /// <summary>
        /// Any takes the first item, so a sequence that can be read only once loses it.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> itens) => itens == null || !itens.Any();

        /// <summary>Nulo, texto vazio ou zero, número zero, ou lista sem itens.</summary>
        public static bool IsZeroOrNull(this object valor)
        {
            switch (valor)
            {
                case null:
                case DBNull _:
                    return true;
                // The string case must come before IEnumerable and IConvertible, since a string is
                // both. The invariant culture reads "," as a group separator, so "0,00" and "0.00"
                // both count as zero, while "abc" does not.
                case string texto:
                    return string.IsNullOrWhiteSpace(texto) || (decimal.TryParse(texto, NumberStyles.Any, CultureInfo.InvariantCulture, out var numero) && numero == 0);
                case IEnumerable itens:
                    // Only the first item is tried, so a lazy sequence runs at most one step.
                    return !itens.GetEnumerator().MoveNext();
                case IConvertible _:
                    // Boolean false counts as zero. A DateTime or char makes Convert.ToDecimal
                    // throw InvalidCastException.
                    return Convert.ToDecimal(valor, CultureInfo.InvariantCulture) == 0;
                default:
                    return false;
            }
        }

        /// <summary>O XML sem as declarações de namespace (xmlns), para ler pelas classes do leiaute sem namespace.</summary>
        public static string RemoverNameSpaces(this string xml) =>
            System.Text.RegularExpressions.Regex.Replace(xml, @"\s+xmlns(:\w+)?\s*=\s*(""[^""]*""|'[^']*')", string.Empty);

        /// <summary>Valor decimal de um XML (NF-e, CF-e): ponto como separador decimal; vazio é zero.</summary>
        public static decimal ParseDecimalXml(this string valor) =>
            string.IsNullOrWhiteSpace(valor) ? 0M : decimal.Parse(valor.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture);

        /// <summary>Como ParseDecimalXml, mas um valor que não é número dá zero.</summary>
        public static decimal ToDecimalSafe(this string valor) =>
            decimal.TryParse(valor, NumberStyles.Number, CultureInfo.InvariantCulture, out var numero) ? numero : 0M;

        /// <summary>Valor decimal escrito à brasileira (1.234,56); vazio é zero.</summary>
        public static decimal ParseDecimalXmlPtBr(this string valor) =>
            string.IsNullOrWhiteSpace(valor) ? 0M : decimal.Parse(valor.Trim(), NumberStyles.Number, CultureInfo.GetCultureInfo("pt-BR"));

        /// <summary>O número com as casas decimais dadas, na cultura dada (invariante, se nenhuma).</summary>
        public static string ParseToString(this decimal valor, int casas, string cultura = null) =>
            valor.ToString("F" + casas, cultura == null ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(cultura));

        /// <summary>Data-base da BACEN como dd/MM/aaaa.</summary>
        public static string FormatarDataBacen(this string data) =>
            FormatarDataBacenToDateTime(data).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>Lê a data-base: dd/mm/aaaa, aaaammdd, ddmmaaaa ou aaaamm (o último dia do mês).</summary>
        public static DateTime FormatarDataBacenToDateTime(this string data)
        {
            // Anything the pt-BR parse accepts is taken before the digit rules below.
            if (DateTime.TryParse(data, CultureInfo.GetCultureInfo("pt-BR"), DateTimeStyles.None, out var lida))
                return lida;
            var d = OnlyNumbers(data) ?? string.Empty;
            // Six digits are year and month. "202302" gives 28/02/2023.
            if (d.Length == 6)
            {
                var mes = new DateTime(int.Parse(d.Substring(0, 4)), int.Parse(d.Substring(4, 2)), 1);
                // The first day of the next month, less one day, is the last day of this month
                // whatever its length.
                return mes.AddMonths(1).AddDays(-1);
            }
            // With eight digits, a first group above 1900 followed by a month up to 12 is read as
            // aaaammdd ("20231231"). Otherwise it is ddmmaaaa ("31122023"). Other digit counts
            // below eight make Substring throw.
            return int.Parse(d.Substring(0, 4)) > 1900 && int.Parse(d.Substring(4, 2)) <= 12
                ? new DateTime(int.Parse(d.Substring(0, 4)), int.Parse(d.Substring(4, 2)), int.Parse(d.Substring(6, 2)))
                : new DateTime(int.Parse(d.Substring(4, 4)), int.Parse(d.Substring(2, 2)), int.Parse(d.Substring(0, 2)));
        }
    }
}
