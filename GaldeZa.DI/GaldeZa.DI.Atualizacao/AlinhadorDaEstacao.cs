/*
 * Keeps this station's add-on installation on the version chosen in the update screen. At startup
 * it compares the installation's effective version with the target returned by
 * ServicoDeAtualizacao. On a mismatch it starts one background thread per process, which waits,
 * takes a file lock and then either reverts to the base version or downloads the hotfix and runs
 * its installer. Progress and outcome are recorded through the service's history calls. A lock
 * file and a failure counter are kept in a per-installation folder under LocalApplicationData, so
 * repeated failures stop the automatic attempts.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Mantém a instalação desta estação na versão escolhida pela tela (hotfix ou versão original).
    /// Quando a versão efetiva da instalação local não bate com o alvo gravado, os arquivos são
    /// trocados em segundo plano.
    /// </summary>
    public class AlinhadorDaEstacao
    {
        /// <summary>
        /// Holds only one version with its attempt count, so a failure for a different version
        /// overwrites it and the count starts again from 1.
        /// </summary>
        private const string ARQUIVO_DE_FALHA = "falha.ini";
        /// <summary>
        /// Counts as held only while its last write time is under MINUTOS_TRAVA minutes old; an
        /// older file is treated as stale and ignored.
        /// </summary>
        private const string ARQUIVO_DE_TRAVA = "em-andamento.lock";
        private const int MAX_TENTATIVAS = 3;
        private const int MINUTOS_TRAVA = 10;
        /// <summary>Depois do login, espera o add-on terminar de montar o menu antes de trocar os arquivos.</summary>
        private const int SEGUNDOS_DE_ESPERA_APOS_LOGIN = 60;
        /// <summary>
        /// Windows error code for a program that requires elevation, which Process.Start reports as
        /// a Win32Exception when UseShellExecute is false.
        /// </summary>
        private const int ERRO_ELEVACAO_NECESSARIA = 740;

        private static readonly ILog Log = LogFactory.GetLog("AlinhadorDaEstacao");

        /// <summary>
        /// Process-wide flag shared by every instance: 0 means idle and 1 means a background
        /// alignment is running, so only one runs per process.
        /// </summary>
        private static int _rodando;

        private readonly ProdutoDeAtualizacao _produto;
        private readonly ServicoDeAtualizacao _servico;

        public AlinhadorDaEstacao(ProdutoDeAtualizacao produto)
        {
            if (produto == null)
                throw new ArgumentNullException("produto");

            _produto = produto;
            _servico = new ServicoDeAtualizacao(produto);
        }

        /// <summary>
        /// Marca o reinício do add-on como concluído se for o caso e, quando a instalação não está no
        /// alvo escolhido na tela, alinha a instalação com ele.
        /// </summary>
        public void AoIniciar(InstalacaoLocal instalacao, string usuario)
        {
            // Runs on every startup before the target is read, whether or not an alignment
            // follows.
            _servico.ConfirmarReinicio(ComponenteAtualizacaoEnum.AddOn, instalacao);

            var alvo = _servico.ObterAlvoDoAddOn();
            if (PrecisaAlinhar(instalacao, alvo))
            {
                Log.Info("Estação na " + instalacao.VersaoEfetiva + "; o alvo definido pela tela é " + alvo.VersaoAplicada + " (por " + alvo.UserName + " em " + alvo.Maquina + "). Alinhando em segundo plano.");
                // When an alignment is scheduled, the method returns here, so
                // RegistrarVersaoEmUsoSeMudou is not called on this startup.
                AlinharEmBackground(instalacao, alvo, usuario);
                return;
            }

            _servico.RegistrarVersaoEmUsoSeMudou(ComponenteAtualizacaoEnum.AddOn, instalacao, usuario);
        }

        private static bool PrecisaAlinhar(InstalacaoLocal instalacao, AtualizacaoHist alvo)
        {
            // A missing target, missing installation, or a folder that cannot take hotfixes never
            // triggers an alignment.
            if (alvo == null || instalacao == null || !instalacao.PodeAplicarHotfix)
                return false;

            // O alvo só governa a instalação da mesma versão base.
            if (!string.Equals(alvo.VersaoBase, instalacao.VersaoBase, StringComparison.OrdinalIgnoreCase))
                return false;

            // Quem definiu o alvo, mas ainda não reiniciou, é a própria sessão desta máquina: alinhar seria
            // mexer na versão "em uso" contra o que ela mesma escolheu. O próprio add-on conclui o reinício.
            if (string.Equals(alvo.Maquina, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                && alvo.StatusEnum == StatusAtualizacaoEnum.AguardandoReinicio)
            {
                return false;
            }

            return !string.Equals(alvo.VersaoAplicada, instalacao.VersaoEfetiva, StringComparison.OrdinalIgnoreCase);
        }

        private void AlinharEmBackground(InstalacaoLocal instalacao, AtualizacaoHist alvo, string usuario)
        {
            // Sets the flag only if it was 0; a call made while another alignment is running
            // returns at once and its target is dropped.
            if (Interlocked.CompareExchange(ref _rodando, 1, 0) != 0)
                return;

            var thread = new Thread(() =>
            {
                try
                {
                    // O add-on precisa ter terminado de montar o menu antes de os arquivos serem
                    // trocados por baixo dele.
                    Thread.Sleep(TimeSpan.FromSeconds(SEGUNDOS_DE_ESPERA_APOS_LOGIN));
                    // Any exception is caught below, so a failure on this thread is only logged
                    // and does not end the process.
                    Alinhar(instalacao, alvo, usuario);
                }
                catch (Exception erro)
                {
                    Log.Warn("Falha ao alinhar a estação com a versão escolhida na tela.", erro);
                }
                finally
                {
                    // Resets the flag in finally so a later startup in the same process can align
                    // again, even after an error.
                    Interlocked.Exchange(ref _rodando, 0);
                }
            })
            {
                // As a background thread, it does not keep the process alive when the add-on
                // exits.
                IsBackground = true,
                Name = "AlinhadorDaEstacao"
            };
            thread.Start();
        }

        private void Alinhar(InstalacaoLocal instalacao, AtualizacaoHist alvo, string usuario)
        {
            var pastaDeControle = PastaDeControle(instalacao.Pasta);
            var trava = Path.Combine(pastaDeControle, ARQUIVO_DE_TRAVA);

            // The file lock spans sessions and processes that share this installation folder,
            // unlike _rodando, which only covers this process.
            if (TravaAtiva(trava))
            {
                Log.Info("Outra sessão já está alinhando esta estação; nada a fazer agora.");
                return;
            }

            var versao = alvo.VersaoAplicada;
            if (Falhas(pastaDeControle, versao) >= MAX_TENTATIVAS)
            {
                Log.Warn("Alinhamento para " + versao + " já falhou " + MAX_TENTATIVAS + " vezes nesta estação; use a tela de atualização.");
                return;
            }

            // A target equal to the base version means the hotfix should be removed, not that a
            // package should be installed.
            var voltarParaBase = string.Equals(versao, instalacao.VersaoBase, StringComparison.OrdinalIgnoreCase);
            var quem = string.Format("{0} em {1}, {2:dd/MM/yyyy HH:mm}", alvo.UserName, alvo.Maquina, alvo.DataInicio);

            try
            {
                CriarTrava(trava);

                if (voltarParaBase)
                {
                    VoltarParaBase(instalacao, alvo, usuario, quem, pastaDeControle);
                    return;
                }

                AplicarHotfix(instalacao, alvo, usuario, quem, pastaDeControle);
            }
            finally
            {
                // Runs on both branches, including the early return after VoltarParaBase.
                RemoverTrava(trava);
            }
        }

        private void AplicarHotfix(InstalacaoLocal instalacao, AtualizacaoHist alvo, string usuario, string quem, string pastaDeControle)
        {
            PacoteDeAtualizacao pacote;
            try
            {
                // If the manifest cannot be read, the method returns before any history is
                // started, and no failure is counted, so the next startup tries again.
                var manifesto = _servico.ObterManifesto();
                // Takes the first applicable package whose version equals the target, compared
                // case-insensitively.
                pacote = _servico.ObterPacotesAplicaveis(manifesto, ComponenteAtualizacaoEnum.AddOn, instalacao, false)
                    .FirstOrDefault(p => string.Equals(p.Versao, alvo.VersaoAplicada, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception erro)
            {
                Log.Warn("Não foi possível ler o manifesto para alinhar a estação.", erro);
                return;
            }

            // No failure is recorded here either, so this check repeats on every startup while the
            // target stays unchanged.
            if (pacote == null)
            {
                Log.Warn("O hotfix " + alvo.VersaoAplicada + " escolhido na tela não está mais no manifesto; a estação fica na " + instalacao.VersaoEfetiva + ".");
                return;
            }

            var historico = _servico.IniciarHistorico(ComponenteAtualizacaoEnum.AddOn, instalacao, pacote, usuario,
                null, "Alinhando esta estação ao hotfix " + pacote.Versao + " escolhido por " + quem + ". Baixando o pacote...",
                OrigemAtualizacaoEnum.Alinhamento);

            string zip = null;
            try
            {
                // Downloads into a "download" subfolder of the control folder; the file is deleted
                // in finally whatever the outcome.
                zip = _servico.BaixarEConferir(pacote, Path.Combine(pastaDeControle, "download"), null);

                _servico.MarcarAplicando(historico, "Pacote baixado e conferido; trocando os arquivos da versão " + pacote.Versao + " nesta estação (alinhamento com " + quem + ")...");
                // The downloaded file itself is run as the installer, and this thread blocks until
                // it exits.
                var codigoDeSaida = RodarInstalador(zip, pastaDeControle);

                // Re-reads hotfix.ini from the same folder. Success needs both exit code 0 and the
                // new effective version matching the package; exit code 0 with the old version
                // still in hotfix.ini counts as a failure.
                var depois = InstalacaoLocal.DaPasta(instalacao.Pasta, instalacao.Versao);
                if (codigoDeSaida == 0 && string.Equals(depois.VersaoEfetiva, pacote.Versao, StringComparison.OrdinalIgnoreCase))
                {
                    _servico.MarcarAguardandoReinicio(historico, depois.PastaDeBackup,
                        "Estação alinhada ao hotfix " + pacote.Versao + " escolhido por " + quem + ": arquivos trocados (os anteriores ficaram na pasta de backup). Entra em uso ao reiniciar o add-on.");

                    LimparFalhas(pastaDeControle);
                    Log.Info("Estação alinhada ao hotfix " + pacote.Versao + "; entra em uso no próximo restart do add-on.");
                }
                else
                {
                    // The failure text appends SituacaoDosArquivosDepoisDaFalha, which tells
                    // whether the file swap was left half done.
                    _servico.FalharHistorico(historico, string.Format(
                        "O alinhamento ao hotfix {0} falhou (código {1}). {2} Use a tela de atualização para aplicar manualmente.",
                        pacote.Versao, codigoDeSaida, depois.SituacaoDosArquivosDepoisDaFalha));

                    RegistrarFalha(pastaDeControle, pacote.Versao);
                }
            }
            catch (Win32Exception erro) when (erro.NativeErrorCode == ERRO_ELEVACAO_NECESSARIA)
            {
                // With definitiva set, the attempt count jumps straight to MAX_TENTATIVAS, so this
                // version is never retried automatically on this station.
                string mensagem = "A pasta do add-on exige elevação (UAC) para trocar os arquivos; o alinhamento automático não se aplica nesta estação. Use a tela de atualização.";
                Log.Info(mensagem);
                _servico.FalharHistorico(historico, mensagem);
                RegistrarFalha(pastaDeControle, pacote.Versao, definitiva: true);
            }
            catch (Exception erro)
            {
                Log.Error("Falha ao alinhar a estação ao hotfix escolhido.", erro);
                _servico.FalharHistorico(historico, "O alinhamento falhou; os arquivos anteriores foram preservados. " + erro.Message);
                RegistrarFalha(pastaDeControle, pacote.Versao);
            }
            finally
            {
                // zip is still null if the download threw; ExcluirSilencioso ignores null paths.
                ExcluirSilencioso(zip);
            }
        }

        private void VoltarParaBase(InstalacaoLocal instalacao, AtualizacaoHist alvo, string usuario, string quem, string pastaDeControle)
        {
            // Without a backup to restore, it only logs: no history entry and no failure are
            // recorded, so the check repeats on each startup.
            if (!instalacao.PodeReverter)
            {
                Log.Warn("O alvo é a versão original " + alvo.VersaoAplicada + ", mas esta estação não tem backup para voltar; fica na " + instalacao.VersaoEfetiva + ".");
                return;
            }

            // No package is passed; the base version is given as the version being applied.
            var historico = _servico.IniciarHistorico(ComponenteAtualizacaoEnum.AddOn, instalacao, null, usuario,
                instalacao.VersaoBase, "Alinhando esta estação à versão original " + instalacao.VersaoBase + ", escolhida por " + quem + ".",
                OrigemAtualizacaoEnum.Alinhamento);

            try
            {
                var resultado = new ReversorDeHotfix().Reverter(instalacao);
                if (resultado.Ok)
                {
                    // instalacao was read before the revert, so VersaoEfetiva here still names the
                    // hotfix that was just replaced.
                    _servico.MarcarAguardandoReinicio(historico, instalacao.PastaDeBackupBase,
                        "Estação alinhada à versão original " + instalacao.VersaoBase + " escolhida por " + quem + ": arquivos recolocados (o hotfix " + instalacao.VersaoEfetiva + " foi guardado na pasta 'revertido_*'). Entra em uso ao reiniciar o add-on.");

                    LimparFalhas(pastaDeControle);
                }
                else
                {
                    _servico.FalharHistorico(historico, "O alinhamento à versão original falhou; os arquivos atuais foram preservados. " + resultado.Mensagem);
                    // Failures are counted under the base version, the same key Alinhar checks
                    // before the revert path.
                    RegistrarFalha(pastaDeControle, instalacao.VersaoBase);
                }
            }
            catch (Exception erro)
            {
                Log.Error("Falha ao voltar a estação para a versão original.", erro);
                _servico.FalharHistorico(historico, "O alinhamento à versão original falhou; os arquivos atuais foram preservados. " + erro.Message);
                RegistrarFalha(pastaDeControle, instalacao.VersaoBase);
            }
        }

        /// <summary>Roda o instalador Inno já extraído, em silêncio, gravando o log na pasta de controle.</summary>
        private static int RodarInstalador(string instalador, string pastaLog)
        {
            // The timestamp to the second gives each run its own log file in the control folder.
            string arquivoDeLog = Path.Combine(pastaLog, "hotfix_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
            var startInfo = new ProcessStartInfo
            {
                FileName = instalador,
                Arguments = "/VERYSILENT /SUPPRESSMSGBOXES /NORESTART /NOCANCEL /LOG=\"" + arquivoDeLog + "\"",
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (var processo = Process.Start(startInfo))
            {
                // -1 is not 0, so the caller treats a process that did not start as a failed
                // alignment.
                if (processo == null)
                    return -1;

                processo.WaitForExit();
                return processo.ExitCode;
            }
        }

        // A pasta de controle é local: guarda o estado DESTA estação (trava e tentativas de
        // alinhamento que falharam).
        private string PastaDeControle(string pastaDoAddOn)
        {
            // Resulting path is LocalApplicationData\<PastaLocal>\Alinhamento\<key>, one folder
            // per add-on installation folder.
            var pasta = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                _produto.PastaLocal,
                "Alinhamento",
                ChaveDaPasta(pastaDoAddOn));

            Directory.CreateDirectory(pasta);
            return pasta;
        }

        /// <summary>
        /// The path is lowercased, hashed with SHA-1 over UTF-8, and the first 6 bytes are kept as
        /// 12 lowercase hex characters. Paths that differ only in case share a key, and null hashes
        /// like an empty path.
        /// </summary>
        private static string ChaveDaPasta(string pasta)
        {
            using (var sha1 = SHA1.Create())
            {
                var bytes = sha1.ComputeHash(Encoding.UTF8.GetBytes((pasta ?? string.Empty).ToLowerInvariant()));
                return BitConverter.ToString(bytes, 0, 6).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        private static bool TravaAtiva(string trava)
        {
            try
            {
                // Both times are UTC, so the 10-minute window is not affected by local time zone
                // changes.
                return File.Exists(trava)
                    && DateTime.UtcNow - File.GetLastWriteTimeUtc(trava) < TimeSpan.FromMinutes(MINUTOS_TRAVA);
            }
            catch (Exception)
            {
                // Any error reading the lock counts as no lock, so the alignment goes ahead.
                return false;
            }
        }

        private static void CriarTrava(string trava)
        {
            try
            {
                // Only the file's write time matters to TravaAtiva; the text written is just a
                // local timestamp. Write errors are ignored and the alignment continues without a
                // lock.
                File.WriteAllText(trava, DateTime.Now.ToString("o"));
            }
            catch (Exception)
            {
            }
        }

        private static void RemoverTrava(string trava)
        {
            ExcluirSilencioso(trava);
        }

        private static void RegistrarFalha(string pasta, string versao, bool definitiva = false)
        {
            var tentativas = definitiva ? MAX_TENTATIVAS : Falhas(pasta, versao) + 1;
            var sb = new StringBuilder();
            sb.AppendLine("[FalhaAlinhamento]");
            sb.AppendLine("Versao=" + versao);
            sb.AppendLine("Tentativas=" + tentativas);
            sb.AppendLine("Data=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                // Rewrites the whole file, replacing any earlier version's record.
                File.WriteAllText(Path.Combine(pasta, ARQUIVO_DE_FALHA), sb.ToString());
            }
            catch (Exception)
            {
            }
        }

        private static void LimparFalhas(string pasta)
        {
            // Called after each successful alignment, so the counter only tracks consecutive
            // failures.
            ExcluirSilencioso(Path.Combine(pasta, ARQUIVO_DE_FALHA));
        }

        private static void ExcluirSilencioso(string arquivo)
        {
            try
            {
                if (!string.IsNullOrEmpty(arquivo) && File.Exists(arquivo))
                    File.Delete(arquivo);
            }
            catch (Exception)
            {
            }
        }

        private static int Falhas(string pasta, string versao)
        {
            var arquivo = Path.Combine(pasta, ARQUIVO_DE_FALHA);
            if (!File.Exists(arquivo))
                return 0;

            // Returns 0 when the file is missing, holds a different version, or has an unparseable
            // count.
            return string.Equals(LerChave(arquivo, "Versao"), versao, StringComparison.OrdinalIgnoreCase)
                ? (int.TryParse(LerChave(arquivo, "Tentativas"), out var n) ? n : 0)
                : 0;
        }

        /// <summary>
        /// Scans every line and returns the first key match, without regard to [section] headers. A
        /// missing key or a read error gives an empty string.
        /// </summary>
        private static string LerChave(string arquivo, string chave)
        {
            try
            {
                foreach (var bruta in File.ReadAllLines(arquivo))
                {
                    var linha = bruta.Trim();
                    var igual = linha.IndexOf('=');
                    if (igual <= 0)
                        continue;

                    if (string.Equals(linha.Substring(0, igual).Trim(), chave, StringComparison.OrdinalIgnoreCase))
                        return linha.Substring(igual + 1).Trim();
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }
    }
}
