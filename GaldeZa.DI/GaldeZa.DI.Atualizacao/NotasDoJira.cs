using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Busca, no JIRA, as notas dos hotfixes. A busca e feita por REST com autenticacao basica (e-mail + API token),
    /// e a versao vem de um campo personalizado do chamado.
    /// </summary>
    public class NotasDoJira
    {
        private const string URL_PADRAO = "https://jira.example";
        private const string USUARIO_PADRAO = "usuario@jira.example";
        private const string TOKEN_PADRAO = "<JIRA_API_TOKEN>";
        private const string PROJETO_PADRAO = "TXPDE";
        private const string CAMPO_RESUMO = "customfield_12334";
        private const string CAMPO_INCLUSAO = "customfield_11790";
        private const string CAMPO_VERSAO = "customfield_12410";
        private const int MAXIMO_DE_PAGINAS = 50;

        /// <summary>
        /// Indica se ha como consultar o Jira: URL, usuario e token preenchidos. Na pratica esta
        /// sempre preenchido, porque o que falta cai no padrao, mas o chamador pode usar isto para
        /// nao tentar a consulta em vao.
        /// </summary>
        public static bool EstaConfigurado
        {
            get
            {
                // Every setting falls back to a non-empty constant, so this stays true unless a
                // constant is emptied. A blank AppSettings value counts as absent, not as empty.
                return !string.IsNullOrWhiteSpace(Definicao("JiraUrl", URL_PADRAO)) &&
                    !string.IsNullOrWhiteSpace(Definicao("JiraUsuario", USUARIO_PADRAO)) &&
                    !string.IsNullOrWhiteSpace(Definicao("JiraToken", TOKEN_PADRAO));
            }
        }

        /// <summary>
        /// Le um parametro das configuracoes do aplicativo, caindo no padrao quando ele nao esta la.
        /// </summary>
        private static string Definicao(string chave, string padrao)
        {
            string valor = System.Configuration.ConfigurationManager.AppSettings[chave];
            // Whitespace-only values count as absent. Real values are trimmed, so " x " and "x"
            // read the same.
            return string.IsNullOrWhiteSpace(valor) ? padrao : valor.Trim();
        }

        // Cache por versoes + categoria. O cache nasce e morre com o processo.
        private static readonly Dictionary<string, List<ItemDoJira>> _cache =
            new Dictionary<string, List<ItemDoJira>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Itens do JIRA dos hotfixes das versoes informadas, filtrados pela <paramref name="categoria"/>
        /// (label) do add-on.
        /// </summary>
        public List<ItemDoJira> ObterItens(IEnumerable<string> versoesDoHotfix, string categoria)
        {
            // Null input becomes an empty list, blanks are dropped and case-only duplicates
            // collapse: {"1.2", " 1.2 ", "1.2"} gives one version.
            List<string> versoes = (versoesDoHotfix ?? new string[0])
                .Where(v => !string.IsNullOrWhiteSpace(v))
                .Select(v => v.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // With no versions or no category, this returns a new empty list without querying and
            // without touching the cache.
            if (versoes.Count == 0 || string.IsNullOrWhiteSpace(categoria))
                return new List<ItemDoJira>();

            // A chave do cache eh o CONJUNTO de versoes, em ordem, mais a categoria.
            string chave = string.Join(",", versoes.OrderBy(v => v, StringComparer.OrdinalIgnoreCase)) + "|" + categoria;

            lock (_cache)
            {
                List<ItemDoJira> emCache;
                // The cached list instance itself is returned, so every caller with the same key
                // shares it.
                if (_cache.TryGetValue(chave, out emCache))
                    return emCache;
            }

            // Consulta FORA do lock: nao segura outras threads esperando pela rede.
            List<ItemDoJira> itens = Consultar(versoes, categoria);

            lock (_cache)
                _cache[chave] = itens;

            return itens;
        }

        /// <summary>
        /// Clears every key, so the next ObterItens call goes back to the network.
        /// </summary>
        public static void EsquecerCache()
        {
            lock (_cache)
                _cache.Clear();
        }

        private List<ItemDoJira> Consultar(List<string> versoes, string categoria)
        {
            // cf[<idDoCampo>] usa o campo personalizado pelo ID, que eh unico; o nome do campo nao eh.
            // '~' (contem) e nao '=': a forma da versao varia.
            string idDoCampo = CAMPO_VERSAO.Replace("customfield_", string.Empty);
            // Each version is quoted by EmAspas and the terms are joined with OR, e.g. cf[id] ~
            // "a" OR cf[id] ~ "b".
            string versoesEmJql = string.Join(" OR ", versoes.Select(v =>
                string.Format("cf[{0}] ~ {1}", idDoCampo, EmAspas(v))));

            // A categoria nao entra na JQL: eh conferida contra as labels de cada chamado logo abaixo.
            string jql = string.Format("project = {0} AND ({1}) ORDER BY key ASC",
                Definicao("JiraProjeto", PROJETO_PADRAO), versoesEmJql);

            // Only these fields come back, and Campos maps exactly these names; both must change
            // together.
            string campos = "labels," + CAMPO_RESUMO + "," + CAMPO_INCLUSAO + "," + CAMPO_VERSAO;

            List<ItemDoJira> itens = new List<ItemDoJira>();
            string proximaPagina = string.Empty;

            // Reads at most 50 pages of up to 100 issues, i.e. 5000 issues before filtering; any
            // later pages are not read.
            for (int pagina = 0; pagina < MAXIMO_DE_PAGINAS; pagina++)
            {
                string caminho =
                    "/rest/api/2/search/jql" +
                    "?maxResults=100" +
                    "&fields=" + campos + "&jql=" + Uri.EscapeDataString(jql);

                // nextPageToken: o /rest/api/2/search/jql pagina por token.
                if (proximaPagina.Length > 0)
                    caminho += "&nextPageToken=" + Uri.EscapeDataString(proximaPagina);

                // A network or HTTP error leaves the whole method by exception, so items from
                // earlier pages are discarded.
                string retorno = Consultar(caminho);

                // A body that deserializes to null is treated as an empty page with no token,
                // which ends the loop.
                Busca busca = JsonConvert.DeserializeObject<Busca>(retorno) ?? new Busca();
                foreach (Chamado chamado in busca.Chamados ?? new List<Chamado>())
                {
                    Campos campo = chamado.Campos;
                    // Issues with no fields or no labels can never match a category.
                    if (campo?.Categorias == null)
                        continue;

                    // Categoria EXATA, contra as labels do chamado, e nao a busca textual do JIRA.
                    if (!campo.Categorias.Any(c => string.Equals(c, categoria, StringComparison.OrdinalIgnoreCase)))
                        continue;

                    // So entra chamado cujo resumo abre com a chave do projeto, com ou sem asterisco na frente.
                    if (!AbreComChamado(campo.Resumo))
                        continue;

                    string resumo = LimparMarcacao(campo.Resumo);
                    List<string> versoesDoChamado = SepararVersoes(campo.VersaoDoHotfix);
                    // Drops items whose summary is empty once markup is removed, or that list no
                    // hotfix version.
                    if (resumo.Length == 0 || versoesDoChamado.Count == 0)
                        continue;

                    itens.Add(new ItemDoJira
                    {
                        Chave = chamado.Chave,
                        VersoesDoHotfix = versoesDoChamado,
                        IncluidoEm = ConverterData(campo.IncluidoEm),
                        Resumo = resumo
                    });
                }

                // A missing or empty token is the only normal end of paging, apart from the page
                // cap.
                proximaPagina = busca.ProximaPagina ?? string.Empty;
                if (proximaPagina.Length == 0)
                    break;
            }

            // Undated items sort last through DateTime.MaxValue; ties are broken by key, ignoring
            // case.
            return itens
                .OrderBy(i => i.IncluidoEm ?? DateTime.MaxValue)
                .ThenBy(i => i.Chave, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// O resumo deve abrir com &lt;projeto&gt;-&lt;numero&gt;, com ou sem asterisco na frente.
        /// </summary>
        private static bool AbreComChamado(string resumo)
        {
            if (string.IsNullOrWhiteSpace(resumo))
                return false;

            // Anchored at the start. With project "TXPDE", "*TXPDE-12 ..." and "  txpde-7" match
            // but "ABC TXPDE-1" does not. The project name is escaped so its characters are
            // literal.
            return Regex.IsMatch(resumo,
                @"\A\s*\*?" + Regex.Escape(Definicao("JiraProjeto", PROJETO_PADRAO)) + @"-\d+",
                RegexOptions.IgnoreCase);
        }

        private static List<string> SepararVersoes(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return new List<string>();

            // Splits on any run of ; , / | or whitespace: "1.2.3; 1.2.4 /1.2.3" gives ["1.2.3",
            // "1.2.4"].
            return Regex.Split(texto, @"[;,/|\s]+")
                .Select(v => v.Trim())
                .Where(v => v.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Citacao segura para a JQL: escapa a contra-barra primeiro e depois as aspas duplas.
        /// </summary>
        private static string EmAspas(string valor)
        {
            // The backslash must be doubled first, or the backslash added before each quote would
            // be doubled too. Example: a"b\ becomes "a\"b\\".
            return "\"" + valor.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private string Consultar(string caminho)
        {
            // HTTPS com autenticacao basica: e-mail + API token
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Basic scheme: "user:token" as UTF-8 bytes, then Base64. Both values are read again
            // on every request.
            string autenticacao = Convert.ToBase64String(Encoding.UTF8.GetBytes(
                Definicao("JiraUsuario", USUARIO_PADRAO) + ":" + Definicao("JiraToken", TOKEN_PADRAO)));

            using (var cliente = new ClienteDoJira())
            {
                cliente.Encoding = Encoding.UTF8;
                cliente.Headers.Add(HttpRequestHeader.Authorization, "Basic " + autenticacao);
                cliente.Headers.Add(HttpRequestHeader.Accept, "application/json");

                // The trailing '/' is trimmed because caminho already starts with one, which would
                // otherwise give "//rest".
                return cliente.DownloadString(Definicao("JiraUrl", URL_PADRAO).TrimEnd('/') + caminho);
            }
        }

        /// <summary>
        /// WebClient não tem Timeout público, mas permite configurar a requisição interna do HttpWebRequest:
        /// aqui a consulta fica limitada a 30 s.
        /// </summary>
        private class ClienteDoJira : WebClient
        {
            protected override WebRequest GetWebRequest(Uri endereco)
            {
                WebRequest webRequest = base.GetWebRequest(endereco);

                // Only HTTP requests get the limit. 30 s is 30000 ms.
                if (webRequest is HttpWebRequest httpRequest)
                    httpRequest.Timeout = (int)TimeSpan.FromSeconds(30).TotalMilliseconds;

                return webRequest;
            }
        }

        private class Busca
        {
            /// <summary>
            /// These JSON names must match the search response exactly, or the properties stay null
            /// and the page looks empty.
            /// </summary>
            [JsonProperty("issues")]
            public List<Chamado> Chamados { get; set; }

            [JsonProperty("nextPageToken")]
            public string ProximaPagina { get; set; }
        }

        private class Chamado
        {
            [JsonProperty("key")]
            public string Chave { get; set; }

            [JsonProperty("fields")]
            public Campos Campos { get; set; }
        }

        private class Campos
        {
            [JsonProperty("labels")]
            public List<string> Categorias { get; set; }

            /// <summary>
            /// Uses the same constants as the requested field list, so one rename covers both.
            /// </summary>
            [JsonProperty(CAMPO_RESUMO)]
            public string Resumo { get; set; }

            [JsonProperty(CAMPO_INCLUSAO)]
            public string IncluidoEm { get; set; }

            [JsonProperty(CAMPO_VERSAO)]
            public string VersaoDoHotfix { get; set; }
        }

        private static DateTime? ConverterData(string texto)
        {
            DateTime data;
            // Only exact yyyy-MM-dd parses. Anything else, including a value with a time part,
            // becomes null: the item then sorts last and shows no date.
            return DateTime.TryParseExact(texto, "yyyy-MM-dd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out data) ? (DateTime?)data : null;
        }

        /// <summary>
        /// Filtra os itens que trazem a versao informada entre as suas versoes do hotfix.
        /// </summary>
        public static List<ItemDoJira> DoHotfix(List<ItemDoJira> itens, string versao)
        {
            // Versions must be equal (ignoring case) after trimming the argument; unlike the JQL
            // '~', a partial version does not match.
            if (itens == null || string.IsNullOrWhiteSpace(versao))
                return new List<ItemDoJira>();

            string procurada = versao.Trim();

            return itens
                .Where(i => i.VersoesDoHotfix != null &&
                    i.VersoesDoHotfix.Any(v => string.Equals(v, procurada, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// Texto que aparece na tela: de cada item, a chave, a data de inclusao (quando houver) e o resumo.
        /// </summary>
        public static string Formatar(List<ItemDoJira> itens)
        {
            if (itens == null || itens.Count == 0)
                return string.Empty;

            StringBuilder texto = new StringBuilder();
            // Singular for one item, plural otherwise.
            texto.AppendLine(itens.Count == 1
                ? "Esta atualização traz 1 item:"
                : string.Format("Esta atualização traz {0} itens:", itens.Count));

            foreach (ItemDoJira item in itens)
            {
                texto.AppendLine();
                texto.Append(item.Chave);
                if (item.IncluidoEm != null)
                    texto.Append(" - ").Append(item.IncluidoEm.Value.ToString("dd/MM/yyyy"));
                texto.AppendLine();
                texto.AppendLine(item.Resumo);
            }

            // TrimEnd drops the final newline added after the last summary.
            return texto.ToString().TrimEnd();
        }

        /// <summary>
        /// O campo fica em wiki markup ("h1. ", "{code:csharp}", "[rótulo|url]"): só removemos a marcação que não
        /// carrega significado e mantemos o rótulo dos links.
        /// </summary>
        private static string LimparMarcacao(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return string.Empty;

            // Turns every line ending into '\n', so the patterns below that use \n, ^ and $ see
            // only one kind.
            texto = texto.Replace("\r\n", "\n").Replace('\r', '\n');

            // primeira linha "CHAVE-123 | ...": a chave já aparece ao lado da nota
            texto = Regex.Replace(texto, @"\A\s*\*?[A-Za-z]+-\d+\*?\s*\|[^\n]*\n+", string.Empty);

            // imagens: !arquivo.png|width=926!  e  !arquivo.jpg!
            texto = Regex.Replace(texto, @"!([^!\n]*\.(?:png|jpe?g|gif|bmp))(\|[^!\n]*)?!", string.Empty, RegexOptions.IgnoreCase);

            // blockquote: "bq. trecho citado"
            texto = Regex.Replace(texto, @"^\s*bq\.\s*", string.Empty, RegexOptions.Multiline);
            // cabeçalho: "h1. ..." até "h6. ..."
            texto = Regex.Replace(texto, @"^\s*h[1-6]\.\s*", string.Empty, RegexOptions.Multiline);
            // lista: "** item" (aninhada), "* item", "# item"
            texto = Regex.Replace(texto, @"^\s*[*#]{1,3}\s+", "- ", RegexOptions.Multiline);
            // monoespaçado: {{texto}}
            texto = Regex.Replace(texto, @"\{\{([^}\n]*)\}\}", "$1");
            // macros sem significado para o leitor: {color:#de350b}…{color}, {panel:title=...}
            texto = Regex.Replace(texto, @"\{(?:color|code|noformat|quote|panel)(?::[^}\n]*)?\}", string.Empty);
            // link: [rótulo|url] fica só com o rótulo
            texto = Regex.Replace(texto, @"\[([^\]|\n]+)\|[^\]\n]*\]", "$1");
            // ênfase de uma única estrela ou sublinhado: só quando o fechamento confere e não está colado em palavra.
            texto = Regex.Replace(texto, @"(?<![\w*])\*([^*\n]+)\*(?![\w*])", "$1");
            // Same rule for underscores: "nome_do_campo" stays, because each '_' touches a word
            // character.
            texto = Regex.Replace(texto, @"(?<![\w_])_([^_\n]+)_(?![\w_])", "$1");

            // espaço que sobrou no fim da linha
            texto = Regex.Replace(texto, @"[ \t]+$", string.Empty, RegexOptions.Multiline);

            // Three or more line breaks become one blank line, so removed lines leave at most one
            // gap.
            return Regex.Replace(texto, @"\n{3,}", "\n\n").Trim();
        }
    }
}
