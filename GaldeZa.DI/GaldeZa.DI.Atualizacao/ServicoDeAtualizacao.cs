using Obberel.DI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Info = System.Diagnostics.Process;
namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Serviço de atualização de um produto: obtém o manifesto, escolhe os pacotes aplicáveis, controla o
    /// histórico (TaxAtualizacaoHist) e cuida do download. <para/>
    /// Não conhece nenhum produto em particular: recebe a definição dele por injeção (<see cref="ProdutoDeAtualizacao"/>).
    /// </summary>
    public class ServicoDeAtualizacao
    {
        private readonly ProdutoDeAtualizacao _produto;
        public ServicoDeAtualizacao(ProdutoDeAtualizacao produto)
        {
            if (produto == null) throw new ArgumentNullException(nameof(produto));
            _produto = produto;
        }
        public ProdutoDeAtualizacao Produto => _produto;
        /// <summary>Cria um DataObject já direcionado à base do produto.</summary>
        private T Criar<T>() where T : TableAdapter, new()
        {
            T objeto = new T();
            objeto.DBName = _produto.Banco.DataBaseName;
            return objeto;
        }
        /// <summary>Lista os registros da tabela que batem com os filtros informados.</summary>
        private List<T> Listar<T>(params KeyValuePair<string, object>[] parametros) where T : TableAdapter, new()
        {
            T objeto = Criar<T>();
            TableQuery consulta = new TableQuery(objeto);
            foreach (KeyValuePair<string, object> parametro in parametros)
            {
                consulta.Where.Add(new QueryParam(objeto.Collumns[parametro.Key], parametro.Value));
            }
            return objeto.FillCollection<T>(consulta);
        }
        #region Tabelas de história

        // As tabelas de história são garantidas uma única vez por banco, sob lock, porque as chamadas
        // podem vir de threads diferentes.
        private static readonly object _travaDasTabelas = new object();
        /// <summary>
        /// This set is static and shared by every instance for the life of the process. A table
        /// dropped later in the same process is not recreated. Names are compared ignoring case, so
        /// "Base" and "BASE" are checked once.
        /// </summary>
        private static readonly HashSet<string> _bancosGarantidos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Cria TaxAtualizacaoHist na base do produto, caso ela ainda não exista.</summary>
        private void GarantirTabelas()
        {
            DataBaseAdapter banco = _produto.Banco;
            string nomeDoBanco = banco.DataBaseName;
            string chave = nomeDoBanco;
            lock (_travaDasTabelas)
            {
                // The check, the creation and the Add below stay inside the same lock, so two
                // threads never both try to create the table.
                if (_bancosGarantidos.Contains(chave)) return;
                Connection conexao = Connection.Instance;
                AtualizacaoHist hist = Criar<AtualizacaoHist>();
                if (!conexao.ExistsTable(nomeDoBanco, AtualizacaoHist.Definition.TableName))
                {
                    hist.Create();
                }
                else
                {
                    // Base já migrada: só acrescenta o que faltar, campo a campo.
                    IEnumerable<string> faltando = new[] { AtualizacaoHist.FieldsName.Produto, AtualizacaoHist.FieldsName.Origem }
                        .Where(c => !conexao.ExistsColumn(nomeDoBanco, AtualizacaoHist.Definition.TableName, c));
                    TableAdapterField[] campos = faltando.Select(c => hist.GetTableField(c)).ToArray();
                    // Only Produto and Origem are checked. Other columns are expected to exist
                    // already.
                    if (campos.Length > 0) banco.AlterTable(hist, campos);
                }
                // Recorded only after Create or AlterTable returns. If either throws, the next
                // call tries again.
                _bancosGarantidos.Add(chave);
            }
        }
        #endregion
        #region Manifesto

        /// <summary>
        /// Endereço do manifesto pelo qual a atualização vai ser aplicada: o configurado em
        /// <c>UrlManifestoAtualizacao</c> ou, na falta dele, o endereço padrão do produto.
        /// </summary>
        public string UrlDoManifesto
        {
            get
            {
                string configurado = ConfigurationManager.AppSettings["UrlManifestoAtualizacao"];
                if (!string.IsNullOrWhiteSpace(configurado)) return configurado.Trim();
                return _produto.UrlPadraoDoManifesto;
            }
        }

        /// <summary>
        /// Cliente web que mantém os cookies devolvidos pelo servidor entre as requisições, envia o
        /// user agent informado e usa um timeout de 10 minutos.
        /// </summary>
        private class ClienteWeb : WebClient
        {
            private readonly string _userAgent;
            private readonly CookieContainer _cookies = new CookieContainer();

            public ClienteWeb(string userAgent)
            {
                _userAgent = userAgent;
            }

            protected override WebRequest GetWebRequest(Uri endereco)
            {
                WebRequest requisicao = base.GetWebRequest(endereco);
                if (requisicao is HttpWebRequest http)
                {
                    http.CookieContainer = _cookies;
                    http.UserAgent = _userAgent;
                    http.Timeout = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;
                }
                return requisicao;
            }
        }

        public ManifestoDeAtualizacao ObterManifesto()
        {
            string url = UrlDoManifesto;
            // Replaces the protocol setting for the whole process, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Only a 404 is absorbed. Timeouts, other HTTP errors and JSON errors reach the
            // caller.
            try
            {
                // PastaLocal is sent as the user agent.
                using (ClienteWeb cliente = new ClienteWeb(_produto.PastaLocal))
                {
                    cliente.Encoding = System.Text.Encoding.UTF8;
                    // Asks intermediaries not to answer from cache, so a newly published manifest
                    // is seen at once.
                    cliente.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
                    string conteudo = cliente.DownloadString(url);
                    // An empty or "null" body yields an empty manifest instead of null. Hotfixes
                    // can still be null if the JSON lacks it, which the readers check.
                    return JsonConvert.DeserializeObject<ManifestoDeAtualizacao>(conteudo) ?? ManifestoVazio();
                }
            }
            catch (WebException excecao) when (EhNaoEncontrado(excecao))
            {
                // Manifesto inexistente (404) é tratado como "nada a atualizar".
                return ManifestoVazio();
            }
        }

        private static ManifestoDeAtualizacao ManifestoVazio()
        {
            return new ManifestoDeAtualizacao { Hotfixes = new List<PacoteDeAtualizacao>() };
        }

        private static bool EhNaoEncontrado(WebException excecao)
        {
            // Connection failures carry no response, so they never count as "not found".
            return excecao.Response is HttpWebResponse resposta && resposta.StatusCode == HttpStatusCode.NotFound;
        }

        /// <summary>
        /// Pacotes de um componente que podem ser aplicados sobre a instalação que está no PC: do produto,
        /// da versão-base certa e, opcionalmente, com versão diferente da que está instalada. Os pacotes
        /// publicados mais recentemente vêm primeiro.
        /// </summary>
        public List<PacoteDeAtualizacao> ObterPacotesAplicaveis(ManifestoDeAtualizacao manifesto, ComponenteAtualizacaoEnum componente, InstalacaoLocal instalacao, bool excluirVersaoInstalada = true)
        {
            // instalacao must not be null once a manifest with hotfixes is passed.
            if (manifesto == null || manifesto.Hotfixes == null) return new List<PacoteDeAtualizacao>();
            return manifesto.Hotfixes
                .Where(p => _produto.Corresponde(p.Produto))
                .Where(p => p.ComponenteEnum == componente)
                .Where(p => string.Equals(p.VersaoBase, instalacao.VersaoBase, StringComparison.OrdinalIgnoreCase))
                .Where(p => !excluirVersaoInstalada || !string.Equals(p.Versao, instalacao.VersaoEfetiva, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(p => p.PublicadoEm)
                .ToList();
        }
        #endregion
        #region Banco da instalação

        /// <summary>
        /// Nome da base da empresa conectada quando o ambiente é hospedado; fora dele, o resultado é nulo.
        /// </summary>
        public static string BaseConectada
        {
            get
            {
                ConnectionParameter parametro = Connection.Instance.ConnectionParameter;
                // Null unless the environment is hosted and CompanyDb is not blank.
                if (parametro == null || !parametro.IsHostedEnvironment || string.IsNullOrWhiteSpace(parametro.CompanyDb)) return null;
                return parametro.CompanyDb;
            }
        }

        /// <summary>Servidor de banco da conexão vigente.</summary>
        public static string Servidor
        {
            get
            {
                ConnectionParameter parametro = Connection.Instance.ConnectionParameter;
                return parametro == null ? null : parametro.Server;
            }
        }

        /// <summary>
        /// Base em que o produto opera: a base conectada, quando houver, ou a padrão de
        /// <c>ProdutoDeAtualizacao</c>.
        /// </summary>
        public string NomeDoBanco
        {
            get { return BaseConectada ?? _produto.Banco.DataBaseName; }
        }

        /// <summary>"base em servidor", para a tela de status e para as mensagens de história.</summary>
        public string DescricaoDoBanco
        {
            get
            {
                string servidor = Servidor;
                // Example: "Base1 em Srv1", or just "Base1" when there is no server.
                return string.IsNullOrWhiteSpace(servidor) ? NomeDoBanco : $"{NomeDoBanco} em {servidor}";
            }
        }
        #endregion
        #region Histórico de instalações

        /// <summary>Todas as instalações do produto na base, da mais recente para a mais antiga.</summary>
        public List<AtualizacaoHist> ObterHistorico()
        {
            // The table must exist before it is queried.
            GarantirTabelas();
            AtualizacaoHist objeto = Criar<AtualizacaoHist>();
            TableQuery consulta = new TableQuery(objeto);
            // The whole table is read and filtered in memory by product, since rows of other
            // products share it.
            return objeto.FillCollection<AtualizacaoHist>(consulta)
                .Where(h => _produto.Corresponde(h.Produto))
                .OrderByDescending(h => h.Id)
                .ToList();
        }

        /// <summary>Instalações que levaram à versão em uso.</summary>
        public List<AtualizacaoHist> ObterHistorico(InstalacaoLocal instalacao)
        {
            if (instalacao == null) return ObterHistorico();
            return ObterHistorico()
                .Where(h => string.Equals(h.VersaoAplicada, instalacao.VersaoEfetiva, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// A instalação mais recente do add-on, feita por comando, concluída ou aguardando reinício e com
        /// versão aplicada informada.
        /// </summary>
        public AtualizacaoHist ObterAlvoDoAddOn()
        {
            return AlvoDoAddOn(ObterHistorico());
        }

        /// <summary>
        /// Mesma regra do <see cref="ObterAlvoDoAddOn"/>, sem tocar no banco.
        /// </summary>
        public static AtualizacaoHist AlvoDoAddOn(IEnumerable<AtualizacaoHist> historico)
        {
            // Static so a caller that already holds the history can apply the rule without another
            // query.
            return historico
                .Where(h => h.ComponenteEnum == ComponenteAtualizacaoEnum.AddOn)
                .Where(h => h.EhComando)
                .Where(h => h.StatusEnum == StatusAtualizacaoEnum.Concluida ||
                            h.StatusEnum == StatusAtualizacaoEnum.AguardandoReinicio)
                .Where(h => !string.IsNullOrWhiteSpace(h.VersaoAplicada))
                .OrderByDescending(h => h.Id)
                .FirstOrDefault();
        }

        /// <summary>Histórico de um componente em uma máquina.</summary>
        public List<AtualizacaoHist> ObterHistoricoDaMaquina(string maquina, ComponenteAtualizacaoEnum componente)
        {
            return ObterHistorico().Where(h => string.Equals(h.Maquina, maquina, StringComparison.OrdinalIgnoreCase))
                .Where(h => h.ComponenteEnum == componente)
                .ToList();
        }

        /// <summary>
        /// Última instalação concluída de cada serviço (por máquina e componente), desde que ela seja da
        /// versão-base informada.
        /// </summary>
        public List<AtualizacaoHist> ObterVersoesDosServicos(string versaoBase)
        {
            // Grouping upper-cases the machine, so "pc1" and "PC1" fall into one group. A null
            // machine groups as empty.
            return ObterHistorico()
                .Where(h => h.ComponenteEnum == ComponenteAtualizacaoEnum.Servico || h.ComponenteEnum == ComponenteAtualizacaoEnum.ProvedorExterno)
                .Where(h => h.StatusEnum == StatusAtualizacaoEnum.Concluida)
                .Where(h => !string.IsNullOrWhiteSpace(h.VersaoAplicada))
                .GroupBy(h => new { Maquina = (h.Maquina ?? string.Empty).ToUpperInvariant(), h.ComponenteEnum })
                .Select(g => g.OrderByDescending(h => h.Id).First())
                .Where(h => string.Equals(h.VersaoBase, versaoBase, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// Serviços cuja versão aplicada difere da informada e para os quais o manifesto não traz pacote
        /// do componente na versão-base e versão do add-on.
        /// </summary>
        public List<AtualizacaoHist> ServicosQuePrecisamVoltar(List<AtualizacaoHist> versoesDosServicos, ManifestoDeAtualizacao manifesto, string versaoBase, string versaoDoAddOn)
        {
            if (versoesDosServicos == null) return new List<AtualizacaoHist>();
            return versoesDosServicos
                .Where(h => !string.Equals(h.VersaoAplicada, versaoBase, StringComparison.OrdinalIgnoreCase))
                .Where(h => !TemPacote(manifesto, h.ComponenteEnum, versaoBase, versaoDoAddOn))
                .ToList();
        }

        private bool TemPacote(ManifestoDeAtualizacao manifesto, ComponenteAtualizacaoEnum componente, string versaoBase, string versao)
        {
            return manifesto != null && manifesto.Hotfixes != null && manifesto.Hotfixes.Any(p =>
                p.ComponenteEnum == componente && _produto.Corresponde(p.Produto) &&
                string.Equals(p.VersaoBase, versaoBase, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(p.Versao, versao, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Abre um registro de instalação no estado em que ela começa (baixando) e o grava.</summary>
        public AtualizacaoHist IniciarHistorico(ComponenteAtualizacaoEnum componente, InstalacaoLocal instalacao, PacoteDeAtualizacao pacote, string usuario, string versaoAlvo = null, string mensagem = null, OrigemAtualizacaoEnum origem = OrigemAtualizacaoEnum.Comando)
        {
            // Ensures the table exists before Add.
            GarantirTabelas();
            AtualizacaoHist hist = Criar<AtualizacaoHist>();
            hist.Produto = _produto.Nome;
            hist.ComponenteEnum = componente;
            hist.OrigemEnum = origem;
            hist.Maquina = Environment.MachineName;
            hist.UserName = usuario;
            hist.VersaoBase = instalacao.VersaoBase;
            hist.VersaoAnterior = instalacao.VersaoEfetiva;
            // A versão alvo é a do pacote; sem pacote, vale a versão alvo informada.
            hist.VersaoAplicada = pacote == null ? versaoAlvo ?? string.Empty : pacote.Versao;
            hist.DataInicio = DateTime.Now;
            hist.StatusEnum = StatusAtualizacaoEnum.Baixando;
            // Every message written here is cut to 4000 characters.
            hist.Mensagem = Truncar(mensagem ?? "Baixando o pacote...", 4000);
            hist.Add();
            return hist;
        }

        public void MarcarAplicando(AtualizacaoHist hist, string mensagem)
        {
            // A null record is ignored here and in the other status methods.
            if (hist == null) return;
            hist.StatusEnum = StatusAtualizacaoEnum.Aplicando;
            hist.Mensagem = Truncar(mensagem, 4000);
            hist.Update();
        }

        public void ConcluirHistorico(AtualizacaoHist hist, string pastaDeBackup, string mensagem = null)
        {
            if (hist == null) return;
            hist.DataFim = DateTime.Now;
            hist.StatusEnum = StatusAtualizacaoEnum.Concluida;
            hist.PastaBackup = pastaDeBackup ?? string.Empty;
            // Unlike the other status methods, a null message keeps the previous text. There,
            // Truncar turns null into an empty message.
            if (mensagem != null) hist.Mensagem = Truncar(mensagem, 4000);
            hist.Update();
        }

        /// <summary>
        /// Instalação cujo desfecho depende de reinício. É o ponto de partida de <see cref="ConfirmarReinicio"/>.
        /// </summary>
        public void MarcarAguardandoReinicio(AtualizacaoHist hist, string pastaDeBackup, string mensagem, DateTime? quando = null)
        {
            if (hist == null) return;
            // DataFim is what ConfirmarReinicio compares with the start of the process, so quando
            // sets that boundary.
            hist.DataFim = quando ?? DateTime.Now;
            hist.StatusEnum = StatusAtualizacaoEnum.AguardandoReinicio;
            hist.PastaBackup = pastaDeBackup ?? string.Empty;
            hist.Mensagem = Truncar(mensagem, 4000);
            hist.Update();
        }

        public void FalharHistorico(AtualizacaoHist hist, string mensagem)
        {
            if (hist == null) return;
            hist.DataFim = DateTime.Now;
            hist.StatusEnum = StatusAtualizacaoEnum.Erro;
            hist.Mensagem = Truncar(mensagem, 4000);
            hist.Update();
        }

        /// <summary>
        /// Confirma, num processo iniciado depois do registro que aguarda reinício, se a versão em uso é a
        /// esperada: o registro mais recente passa a Concluida ou Erro, e os demais que aguardavam
        /// reinício são cancelados como substituídos.
        /// </summary>
        public AtualizacaoHist ConfirmarReinicio(ComponenteAtualizacaoEnum componente, InstalacaoLocal instalacao)
        {
            List<AtualizacaoHist> pendentes = ObterHistoricoDaMaquina(Environment.MachineName, componente)
                .Where(h => h.StatusEnum == StatusAtualizacaoEnum.AguardandoReinicio)
                .OrderByDescending(h => h.DataFim)
                .ToList();
            AtualizacaoHist aguardando = pendentes.FirstOrDefault();
            if (aguardando == null) return null;
            // Só o processo iniciado depois de o registro passar a aguardar reinício pode confirmá-lo.
            if (InicioDoProcesso() <= aguardando.DataFim) return null;
            string acao = componente == ComponenteAtualizacaoEnum.AddOn ? "Add-on reiniciado" : "Serviços reiniciados";
            DateTime agora = DateTime.Now;
            if (string.Equals(aguardando.VersaoAplicada, instalacao.VersaoEfetiva, StringComparison.OrdinalIgnoreCase))
            {
                aguardando.StatusEnum = StatusAtualizacaoEnum.Concluida;
                aguardando.Mensagem = Truncar($"{aguardando.Mensagem} {acao} em {agora:dd/MM/yyyy HH:mm}: versão {instalacao.VersaoEfetiva} em uso.", 4000);
            }
            else
            {
                aguardando.StatusEnum = StatusAtualizacaoEnum.Erro;
                aguardando.Mensagem = Truncar($"{aguardando.Mensagem} {acao} em {agora:dd/MM/yyyy HH:mm}, mas a versão em uso é {instalacao.VersaoEfetiva} (esperada {aguardando.VersaoAplicada}). Confira a pasta e o hotfix.ini.", 4000);
            }
            aguardando.Update();
            // Os registros anteriores que ainda aguardavam reinício ficam cancelados, substituídos pelo mais recente.
            foreach (AtualizacaoHist anterior in pendentes.Skip(1))
            {
                anterior.StatusEnum = StatusAtualizacaoEnum.Cancelada;
                anterior.Mensagem = Truncar($"{anterior.Mensagem} Substituída pela atualização de {aguardando.DataInicio:dd/MM/yyyy HH:mm}.", 4000);
                anterior.Update();
            }
            return aguardando;
        }

        /// <summary>Momento em que o processo atual iniciou; na falta dele, o momento atual.</summary>
        private static DateTime InicioDoProcesso()
        {
            // StartTime can throw, for example when access is denied. Falling back to now lets the
            // check in ConfirmarReinicio pass for any DataFim already in the past.
            try { return Info.GetCurrentProcess().StartTime; } catch (Exception) { return DateTime.Now; }
        }

        /// <summary>
        /// Confirma o que aguardava reinício e, se a versão em uso nesta máquina for diferente da última
        /// instalação concluída do componente, registra a versão em uso como instalação concluída.
        /// </summary>
        public AtualizacaoHist RegistrarVersaoEmUsoSeMudou(ComponenteAtualizacaoEnum componente, InstalacaoLocal instalacao, string usuario)
        {
            // Runs first so a record it moves to Concluida is seen by the lookup below, and no
            // duplicate is written.
            ConfirmarReinicio(componente, instalacao);
            AtualizacaoHist mais = ObterHistoricoDaMaquina(Environment.MachineName, componente)
                .Where(h => h.StatusEnum == StatusAtualizacaoEnum.Concluida)
                .OrderByDescending(h => h.Id)
                .FirstOrDefault();
            // Null when the latest concluded install already has the version in use.
            if (mais != null && string.Equals(mais.VersaoAplicada, instalacao.VersaoEfetiva, StringComparison.OrdinalIgnoreCase)) return null;
            string acao = componente == ComponenteAtualizacaoEnum.AddOn ? "o add-on" : "o serviço";
            AtualizacaoHist hist = Criar<AtualizacaoHist>();
            hist.Produto = _produto.Nome;
            hist.ComponenteEnum = componente;
            // Origin Inicio, not Comando, so AlvoDoAddOn never picks these detected records.
            hist.OrigemEnum = OrigemAtualizacaoEnum.Inicio;
            hist.Maquina = Environment.MachineName;
            hist.UserName = usuario;
            hist.VersaoBase = instalacao.VersaoBase;
            hist.VersaoAnterior = mais == null ? string.Empty : mais.VersaoAplicada;
            hist.VersaoAplicada = instalacao.VersaoEfetiva;
            hist.DataInicio = DateTime.Now;
            hist.DataFim = DateTime.Now;
            hist.StatusEnum = StatusAtualizacaoEnum.Concluida;
            hist.PastaBackup = instalacao.PastaDeBackup ?? string.Empty;
            hist.Mensagem = string.IsNullOrWhiteSpace(instalacao.HotfixAplicado)
                ? $"Versão {instalacao.Versao} em uso nesta máquina (detectada ao iniciar {acao})."
                : $"Hotfix {instalacao.HotfixAplicado} sobre a base {instalacao.VersaoBase} em uso nesta máquina (aplicado em {instalacao.HotfixAplicadoEm}; detectado ao iniciar {acao}).";
            // The table was already ensured by the history reads above.
            hist.Add();
            return hist;
        }
        #endregion
        #region Download

        /// <summary>
        /// Baixa o pacote para a pasta informada, reportando progresso, e confere o SHA-256 publicado no manifesto.
        /// </summary>
        public string BaixarEConferir(PacoteDeAtualizacao pacote, string pastaDeDestino, Action<long, long> progresso = null)
        {
            if (pacote == null || string.IsNullOrWhiteSpace(pacote.Url)) throw new InvalidOperationException("Pacote de atualização sem endereço de download.");
            if (!Directory.Exists(pastaDeDestino)) Directory.CreateDirectory(pastaDeDestino);
            // Fallback name when the manifest has none.
            string destino = Path.Combine(pastaDeDestino, string.IsNullOrWhiteSpace(pacote.Arquivo) ? "atualizacao.exe" : pacote.Arquivo);
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            BaixarComProgresso(pacote.Url, destino, pacote.Tamanho, progresso);

            string sha = CalcularSha256(destino);
            // The computed hash is lowercase hex, so the comparison ignores case. A missing Sha256
            // in the manifest never matches, so the download is deleted and rejected.
            if (!string.Equals(sha, pacote.Sha256, StringComparison.OrdinalIgnoreCase))
            {
                // A file that fails the check does not stay on disk.
                File.Delete(destino);
                throw new InvalidOperationException($"O arquivo baixado não confere com o publicado.{Environment.NewLine}Esperado: {pacote.Sha256}{Environment.NewLine}Obtido:   {sha}");
            }
            // Arquivo recebido pela internet sai com Zone.Identifier; a marca é removida após a conferência.
            RemoverMarcaDeArquivoBaixado(destino);
            return destino;
        }

        private void BaixarComProgresso(string url, string destino, long tamanhoEsperado, Action<long, long> progresso)
        {
            HttpWebRequest requisicao = (HttpWebRequest)WebRequest.Create(url);
            requisicao.UserAgent = _produto.PastaLocal;
            // Timeout covers waiting for the response (2 minutes). ReadWriteTimeout covers each
            // read of the body (10 minutes).
            requisicao.Timeout = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
            requisicao.ReadWriteTimeout = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;
            // With a container, cookies set during redirects are sent on the following requests.
            requisicao.CookieContainer = new CookieContainer();
            using (HttpWebResponse resposta = (HttpWebResponse)requisicao.GetResponse())
            using (Stream fluxo = resposta.GetResponseStream())
            using (FileStream arquivo = new FileStream(destino, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // ContentLength do servidor vale mais que o informado no manifesto.
                long total = resposta.ContentLength > 0 ? resposta.ContentLength : tamanhoEsperado;
                // Reads in blocks of 64 × 1024 = 65536 bytes.
                byte[] bloco = new byte[64 * 1024];
                long lido = 0;
                // Reports 0 first, so callers learn the total before any block arrives.
                progresso?.Invoke(0, total);
                int quantidade;
                while ((quantidade = fluxo.Read(bloco, 0, bloco.Length)) > 0)
                {
                    arquivo.Write(bloco, 0, quantidade);
                    lido += quantidade;
                    progresso?.Invoke(lido, total);
                }
            }
        }

        public static string CalcularSha256(string arquivo)
        {
            using (SHA256 sha = SHA256.Create())
            using (FileStream fluxo = File.OpenRead(arquivo))
            {
                // Example: "A1-B2-…" becomes "a1b2…", 64 hex characters for SHA-256.
                return BitConverter.ToString(sha.ComputeHash(fluxo)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        private static void RemoverMarcaDeArquivoBaixado(string arquivo)
        {
            try
            {
                string stream = arquivo + ":Zone.Identifier"; // ADS da marca de origem da internet
                if (File.Exists(stream)) File.Delete(stream);
            }
            catch (IOException)
            {
                // A marca pode nem existir: nada a fazer.
            }
            catch (UnauthorizedAccessException)
            {
                // Sem permissão de escrita no arquivo, não tem como remover a marca.
            }
        }
        #endregion
        #region Util

        private static string Truncar(string texto, int tamanho)
        {
            // Null or empty gives an empty string, never null.
            if (string.IsNullOrEmpty(texto)) return string.Empty;
            return texto.Length > tamanho ? texto.Substring(0, tamanho) : texto;
        }
        #endregion
    }
}
