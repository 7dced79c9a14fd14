/*
 * Keeps the local service and monitor installation on the same hotfix version that the add-on
 * chose, as recorded in the update history in the database. ObterAlvo reads the history of every
 * SAP base, switching the shared connection between bases and then restoring it. It takes the most
 * recent add-on choice and, using the installed versions and the manifest, picks an action.
 * Aplicar or Reverter then stop the running services (monitor last), swap the files, restart the
 * same services (monitor first) and close the history entry. Every history call goes through the
 * Historico wrappers, so a database problem never aborts a file swap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Obberel.DI.B1.Integracao.BancoServicoB1;
using GaldeZa.Dominio.Comando;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Aplica e reverte o hotfix do serviço/monitor num servidor que o instalador não cobre, lendo a versão
    /// do add-on no banco em vez de uma versão passada na mão.
    /// O add-on é a âncora: o serviço acompanha a escolha feita pelo usuário na tela do add-on.
    /// </summary>
    public class AtualizadorDoServicoLocal
    {
        /// <summary>
        /// Maximum seconds PararServicos waits, polling once per second, for stopped services to
        /// leave the running state; after that it carries on and only logs the ones still running.
        /// </summary>
        const int SEGUNDOS_PARA_PARAR = 90;

        readonly ContextoDoServicoLocal _contexto;
        readonly ServicoDeAtualizacao _servico;
        /// <summary>
        /// Cached connection result: null means not tested yet. It is filled on the first read of
        /// BancoDisponivel and cleared by TestarBancoDeNovo.
        /// </summary>
        bool? _bancoDisponivel;
        /// <summary>
        /// Bases whose history could not be read in the latest HistoricoDasBases call. It is
        /// replaced as a whole on each call, and ObterAlvo reads it right afterwards to build its
        /// warning.
        /// </summary>
        List<string> _basesComFalha = new List<string>();

        public AtualizadorDoServicoLocal(ContextoDoServicoLocal contexto)
        {
            if (contexto == null)
                throw new ArgumentNullException(nameof(contexto));
            contexto.Validar();
            _contexto = contexto;
            // One update service per instance, bound to the context's product; all history,
            // manifest and download calls go through it.
            _servico = new ServicoDeAtualizacao(contexto.Produto);
        }

        public ProdutoDeAtualizacao Produto => _contexto.Produto;
        /// <summary>
        /// Rebuilt from the folder on every read, so reading it again after a swap (the "depois"
        /// variables) shows the new state rather than the earlier snapshot.
        /// </summary>
        public InstalacaoLocal Instalacao => InstalacaoLocal.DaPasta(_contexto.Pasta, _contexto.Versao);

        /// <summary>
        /// Há conexão com o banco. Sem isso o histórico será mostrado vazio e não dá
        /// para ler a versão do add-on; a tela avisa para o usuário configurar a conexão antes de aplicar.
        /// </summary>
        public bool BancoDisponivel
        {
            get
            {
                if (_bancoDisponivel == null)
                {
                    try
                    {
                        // Without a ConectarBanco delegate the database counts as available. An
                        // exception is cached as false just like a false return, so the delegate
                        // is not called again until TestarBancoDeNovo.
                        _bancoDisponivel = _contexto.ConectarBanco == null || _contexto.ConectarBanco();
                    }
                    catch (Exception erro)
                    {
                        Log.Warn("Sem conexão com o banco; o histórico de atualização não será gravado.", erro);
                        _bancoDisponivel = false;
                    }
                }
                return _bancoDisponivel.Value;
            }
        }

        /// <summary>
        /// Faz a conexão ser tentada de novo (na próxima vez que a situação for consultada), para o caso de o
        /// usuário ter ligado o SAP ou trocado a base só depois de aberta a tela,
        /// sem precisar fechar e abrir o monitor.
        /// </summary>
        public void TestarBancoDeNovo()
        {
            _bancoDisponivel = null;
        }

        /// <summary>
        /// As bases do SAP em que o histórico é lido, sem nomes vazios e sem repetições (ignorando
        /// maiúsculas e minúsculas).
        /// </summary>
        public List<string> BasesDoSap()
        {
            // Without either delegate there is no way to list or switch bases, so the result is
            // empty. HistoricoDasBases and DescricaoDoBanco handle that like the single-base case.
            if (_contexto.BasesDoSap == null || _contexto.ConectarNaBase == null)
            {
                return new List<string>();
            }
            // A null from the delegate counts as empty. Example: {"SBO_A", "sbo_a", " ", "SBO_B"}
            // becomes ["SBO_A", "SBO_B"], because Distinct keeps the first spelling it meets.
            var distintas = _contexto.BasesDoSap() ?? Enumerable.Empty<string>();
            return distintas.Where(b => !string.IsNullOrWhiteSpace(b))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// O banco de onde o histórico é lido: com uma única base, o banco do SAP; com
        /// mais, a lista separada por vírgula das bases, com o servidor (quando informado).
        /// </summary>
        public string DescricaoDoBanco
        {
            get
            {
                var bases = BasesDoSap();
                // Zero or one base falls back to the update service's own description of the
                // connected database.
                if (bases.Count <= 1)
                {
                    return _servico.DescricaoDoBanco;
                }
                var servidor = ServicoDeAtualizacao.Servidor;
                var lista = string.Join(", ", bases);
                // Example: bases SBO_A and SBO_B with server SRV give "SBO_A, SBO_B em SRV"; with
                // a blank server, only "SBO_A, SBO_B".
                return string.IsNullOrWhiteSpace(servidor) ? lista : string.Format("{0} em {1}", lista, servidor);
            }
        }

        /// <summary>
        /// O que fazer para alinhar o serviço ao add-on, conforme o histórico das bases e a versão instalada
        /// nesta máquina. O hotfix efetivo é o mais recente entre as escolhas do add-on de cada base.
        /// </summary>
        public Alvo ObterAlvo()
        {
            // The folder is read once here, and the whole decision in Decidir compares against
            // this single snapshot.
            var instalacao = Instalacao;
            var alvo = new Alvo();

            // Without a database, the history is not read at all and the only possible answer is
            // Indisponivel.
            if (!BancoDisponivel)
            {
                alvo.Acao = AcaoDoAlvo.Indisponivel;
                alvo.Descricao = "Sem conexão com o banco de dados: não dá para saber qual versão o add-on está usando. " +
                    "Configure e teste a conexão na aba Monitor de Serviço.";
                return alvo;
            }

            var historico = HistoricoDasBases();
            // Groups the records by base (case-insensitive, with a null base counted as empty) and
            // asks AlvoDoAddOn for each base's add-on choice. Across bases, the choice with the
            // latest DataInicio wins. Example: base A chose 1.2 on day 3 and base B chose 1.3 on
            // day 5, so 1.3 from B is the target.
            var addOn = historico.GroupBy(r => r.Base ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                                 .Select(g => ServicoDeAtualizacao.AlvoDoAddOn(g.Select(r => r.Historico)))
                                 .Where(h => h != null)
                                 .OrderByDescending(h => h.DataInicio)
                                 .FirstOrDefault();

            // _basesComFalha was just refreshed by HistoricoDasBases above. Failed bases only
            // contribute the warning text here, because they gave no records to choose from.
            var avisoBases = _basesComFalha.Count == 0 ? string.Empty
                : " Atenção: não foi possível ler o histórico da(s) base(s) " + string.Join(", ", _basesComFalha) +
                  "; a escolha do add-on feita nela(s) não foi considerada.";

            if (addOn == null)
            {
                alvo.Acao = AcaoDoAlvo.SemAddOn;
                alvo.Descricao = "Nenhum usuário aplicou hotfix pela tela do add-on ainda. " +
                    "Aplique (ou volte) o hotfix por lá primeiro; o serviço acompanha essa escolha." + avisoBases;
                return alvo;
            }

            alvo.VersaoDoAddOn = addOn.VersaoAplicada;
            alvo.MaquinaDoAddOn = addOn.Maquina;
            alvo.QuandoDoAddOn = addOn.DataInicio;
            // The chosen entry is found by reference, so the base reported is the one that exact
            // record came from, even when two bases hold the same version.
            alvo.BaseDoAddOn = historico.First(r => ReferenceEquals(r.Historico, addOn)).Base;

            // Decidir sets Acao and Descricao; the warning about unread bases is appended to
            // whatever description it wrote.
            alvo = Decidir(alvo, addOn, instalacao);
            alvo.Descricao += avisoBases;
            return alvo;
        }

        /// <summary>
        /// Checks run in this order and the first match wins. Same as the effective version gives
        /// Alinhado. Same as the base version gives Reverter if a backup allows it, else Alinhado.
        /// An applicable package with that version gives Aplicar. A service hotfix with that
        /// version on another base gives BaseDiferente. An add-on-only hotfix on this base, while
        /// the server carries a hotfix, gives Reverter or SemBackup. Anything else gives SemPacote.
        /// </summary>
        Alvo Decidir(Alvo alvo, AtualizacaoHist addOn, InstalacaoLocal instalacao)
        {
            // Example: add-on on 2.1.3 and folder effective version 2.1.3 gives Alinhado, whether
            // or not 2.1.3 is a hotfix.
            if (string.Equals(addOn.VersaoAplicada, instalacao.VersaoEfetiva, StringComparison.OrdinalIgnoreCase))
            {
                alvo.Acao = AcaoDoAlvo.Alinhado;
                alvo.Descricao = $"O serviço já está na mesma versão do add-on ({instalacao.VersaoEfetiva}). Nada a fazer.";
                return alvo;
            }

            // The add-on is back on the original version. Reverting only makes sense when
            // PodeReverter says there is a hotfix with its backup to undo; otherwise the server is
            // already on the original.
            if (string.Equals(addOn.VersaoAplicada, instalacao.VersaoBase, StringComparison.OrdinalIgnoreCase))
            {
                if (instalacao.PodeReverter)
                {
                    alvo.Acao = AcaoDoAlvo.Reverter;
                    alvo.VersaoDoServico = instalacao.VersaoBase;
                    alvo.Descricao = $"O add-on voltou para a versão original {instalacao.VersaoBase}; " +
                                     $"este servidor ainda está com o hotfix {instalacao.VersaoEfetiva}.";
                }
                else
                {
                    alvo.Acao = AcaoDoAlvo.Alinhado;
                    alvo.Descricao = $"O add-on está na versão original {instalacao.VersaoBase} e este servidor também.";
                }
                return alvo;
            }

            var manifesto = _servico.ObterManifesto();
            // Only packages the update service returns as applicable to this component and
            // installation are considered. Of those, only the one whose version equals the
            // add-on's, case-insensitively, is taken.
            var pacote = _servico.ObterPacotesAplicaveis(manifesto, _contexto.Componente, instalacao, false)
                                 .FirstOrDefault(p => string.Equals(p.Versao, addOn.VersaoAplicada, StringComparison.OrdinalIgnoreCase));

            if (pacote != null)
            {
                alvo.Acao = AcaoDoAlvo.Aplicar;
                alvo.VersaoDoServico = pacote.Versao;
                alvo.Pacote = pacote;
                alvo.Descricao = $"O add-on está no hotfix {addOn.VersaoAplicada}; este servidor está na {instalacao.VersaoEfetiva}.";
                return alvo;
            }

            // Reached when the manifest lists a hotfix of this component and product with the
            // add-on's version, but it was not among the applicable packages. A null manifest or
            // hotfix list skips this check.
            if (manifesto != null && manifesto.Hotfixes != null && manifesto.Hotfixes.Any(p =>
                    p.ComponenteEnum == _contexto.Componente &&
                    _contexto.Produto.Corresponde(p.Produto) &&
                    string.Equals(p.Versao, addOn.VersaoAplicada, StringComparison.OrdinalIgnoreCase)))
            {
                alvo.Acao = AcaoDoAlvo.BaseDiferente;
                alvo.Descricao = $"O hotfix {addOn.VersaoAplicada} do add-on foi gerado sobre outra versão base; " +
                                 $"este servidor está na base {instalacao.VersaoBase}. Atualize o serviço para a mesma versão do add-on antes.";
                return alvo;
            }

            // The add-on's version exists in the manifest only as an add-on hotfix on this same
            // base version, so the matching service is the original one. This branch acts only
            // when this server has a hotfix applied (HotfixAplicado not blank).
            if (manifesto != null && manifesto.Hotfixes != null && manifesto.Hotfixes.Any(p =>
                    p.ComponenteEnum == ComponenteAtualizacaoEnum.AddOn &&
                    _contexto.Produto.Corresponde(p.Produto) &&
                    string.Equals(p.VersaoBase, instalacao.VersaoBase, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(p.Versao, addOn.VersaoAplicada, StringComparison.OrdinalIgnoreCase))
                && !string.IsNullOrWhiteSpace(instalacao.HotfixAplicado))
            {
                if (instalacao.PodeReverter)
                {
                    alvo.Acao = AcaoDoAlvo.Reverter;
                    alvo.VersaoDoServico = instalacao.VersaoBase;
                    alvo.Descricao = $"O hotfix {addOn.VersaoAplicada} do add-on não altera o serviço, " +
                                     $"ou seja, o serviço dele é o da versão original {instalacao.VersaoBase}; " +
                                     $"este servidor ainda está com o hotfix {instalacao.VersaoEfetiva}.";
                }
                else
                {
                    // The service should return to the original, but without the backup there is
                    // no way back, so no action is offered.
                    alvo.Acao = AcaoDoAlvo.SemBackup;
                    alvo.Descricao = $"O hotfix {addOn.VersaoAplicada} do add-on não altera o serviço, " +
                                     $"mas este servidor está com o hotfix {instalacao.VersaoEfetiva} " +
                                     $"e não tem mais o backup da versão original {instalacao.VersaoBase} para voltar.";
                }
                return alvo;
            }

            // Fallback when no check above matched, including a null manifest: the add-on's hotfix
            // leaves the service as it is.
            alvo.Acao = AcaoDoAlvo.SemPacote;
            alvo.Descricao = $"O hotfix {addOn.VersaoAplicada} do add-on não altera arquivos do serviço; " +
                             $"este servidor pode continuar na {instalacao.VersaoEfetiva}.";
            return alvo;
        }

        /// <summary>
        /// History for the screen. It is empty rather than failing when there is no database, and,
        /// as a side effect, it refreshes _basesComFalha.
        /// </summary>
        public List<RegistroDoHistorico> ObterHistorico()
        {
            if (!BancoDisponivel)
            {
                return new List<RegistroDoHistorico>();
            }
            return HistoricoDasBases();
        }

        // O histórico de cada base, juntado e ordenado do mais recente para o mais antigo; cada registro
        // indica de qual base veio. Quando há uma base só, lê a base conectada e a varredura é pulada.
        List<RegistroDoHistorico> HistoricoDasBases()
        {
            var bases = BasesDoSap();
            var falhas = new List<string>();

            // Single base: the connection is not switched and the failure list is cleared. An
            // exception from ObterHistorico reaches the caller here, unlike in the multi-base
            // loop.
            if (bases.Count <= 1)
            {
                var conectada = ServicoDeAtualizacao.BaseConectada;
                _basesComFalha = falhas;
                return _servico.ObterHistorico().Select(h => new RegistroDoHistorico { Base = conectada, Historico = h }).ToList();
            }

            // Remembered before the loop, because each ConectarNaBase moves the shared connection
            // that ObterHistorico reads from.
            var conectada2 = ServicoDeAtualizacao.BaseConectada;
            var registros = new List<RegistroDoHistorico>();

            try
            {
                foreach (var nome in bases)
                {
                    // Per-base try: a failing base is logged and listed while the others are still
                    // read. A false return is turned into an exception so that both kinds of
                    // failure end up in the same list.
                    try
                    {
                        if (!_contexto.ConectarNaBase(nome))
                        {
                            throw new InvalidOperationException($"Sem conexão com a base {nome}.");
                        }
                        registros.AddRange(_servico.ObterHistorico().Select(h => new RegistroDoHistorico { Base = nome, Historico = h }));
                    }
                    catch (Exception erro)
                    {
                        Log.Warn($"Não foi possível ler o histórico de atualização da base {nome}.", erro);
                        falhas.Add(nome);
                    }
                }
            }
            finally
            {
                // Volta a conexão para a base em que estava antes da varredura.
                if (!string.IsNullOrWhiteSpace(conectada2))
                {
                    try
                    {
                        // With a blank original base nothing is restored, and the connection stays
                        // on whichever base the loop connected last.
                        _contexto.ConectarNaBase(conectada2);
                    }
                    catch (Exception erro)
                    {
                        Log.Warn($"Não foi possível voltar a conexão para a base {conectada2}.", erro);
                    }
                }
            }

            // Assigned only after the whole scan, so readers never see a half-filled list from
            // this call.
            _basesComFalha = falhas;

            // Merges the bases newest first by DataInicio. The single-base path keeps the order
            // ObterHistorico returns.
            return registros.OrderByDescending(r => r.Historico.DataInicio).ToList();
        }

        /// <summary>
        /// Grava no histórico a versão em uso deste componente, se ela mudou. Sem conexão com o banco,
        /// não faz nada.
        /// </summary>
        public void RegistrarVersaoEmUso(string usuario)
        {
            if (!BancoDisponivel)
            {
                return;
            }

            // Uses a fresh folder reading, so the version recorded is the one on disk now.
            _servico.RegistrarVersaoEmUsoSeMudou(_contexto.Componente, Instalacao, usuario);
        }

        /// <summary>
        /// Baixa e confere o pacote, para os serviços, roda o instalador sobre a instalação e inicia os
        /// serviços novamente.
        /// </summary>
        public Resultado Aplicar(PacoteDeAtualizacao pacote, string usuario, Action<string, long, long> progresso)
        {
            var resultado = new Resultado();
            var instalacao = Instalacao;
            // The history entry is opened before the download. hist is null when the database is
            // unavailable or the write failed; later steps still pass it, always through the
            // Historico wrappers.
            var hist = Historico(() => _servico.IniciarHistorico(_contexto.Componente, instalacao, pacote, usuario,
                                                            null, null, OrigemAtualizacaoEnum.Comando));

            string instalador;
            try
            {
                Informar(progresso, "Baixando o pacote...", 0, 0);
                // Downloads into the work folder and returns the path of the checked installer.
                // Any failure returns before a service is touched, so the installation is
                // unchanged.
                instalador = _servico.BaixarEConferir(pacote, PastaDeTrabalho(),
                    (baixado, total) => Informar(progresso, "Baixando o pacote...", baixado, total));
                Log.Info($"Pacote baixado e conferido: {instalador}");
            }
            catch (Exception erro)
            {
                Log.Error("Falha ao baixar o pacote de atualização do serviço.", erro);
                resultado.Mensagem = "Não foi possível baixar o pacote; nada foi alterado. " + erro.Message;
                Historico(() => _servico.FalharHistorico(hist, resultado.Mensagem));
                return resultado;
            }

            // Services are stopped only after a successful download, which keeps downtime to the
            // file swap. rodavam holds only services that were running and accepted the stop call,
            // and only these are restarted.
            var rodavam = PararServicos(progresso);
            try
            {
                Informar(progresso, $"Trocando os arquivos da versão {pacote.Versao}...", 0, 0);
                Historico(() => _servico.MarcarAplicando(hist,
                    "Pacote baixado e conferido; trocando os arquivos da versão " + pacote.Versao + " com os serviços parados..."));

                // A new log file per run, named by local time down to the second, inside the work
                // folder.
                var logDoInstalador = Path.Combine(PastaDeTrabalho(), $"instalador_{DateTime.Now:yyyyMMdd_HHmmss}.log");
                var codigo = RodarInstalador(instalador, logDoInstalador);

                var depois = Instalacao;
                // Success needs both exit code 0 and the folder reporting the package version
                // afterwards. Exit 0 with the old version still in place is reported as a failure
                // that points to the log.
                if (codigo == 0 && string.Equals(depois.VersaoEfetiva, pacote.Versao, StringComparison.OrdinalIgnoreCase))
                {
                    resultado.Ok = true;
                    resultado.VersaoEmUso = depois.VersaoEfetiva;
                    resultado.Mensagem = $"Arquivos da versão {pacote.Versao} trocados em {DateTime.Now:dd/MM/yyyy HH:mm} " +
                                         $"(os anteriores ficaram na pasta {depois.PastaDeBackup}).";
                    // The installer is deleted only on success; after a failure it stays in the
                    // work folder.
                    ExcluirSilencioso(instalador);
                }
                else if (codigo == 0)
                {
                    resultado.Mensagem = "O instalador terminou sem erro, mas a versão registrada na pasta continua " +
                                         $"{depois.VersaoEfetiva} (esperada {pacote.Versao}). Veja o log em {logDoInstalador}.";
                }
                else
                {
                    // ExplicarCodigo adds text only for codes it knows. The -1 returned when
                    // Process.Start gives null gets no explanation.
                    resultado.Mensagem = $"A troca de arquivos falhou (código {codigo}){ExplicarCodigo(codigo)}. " +
                                         $"{depois.SituacaoDosArquivosDepoisDaFalha} Log em {logDoInstalador}.";
                }
            }
            catch (Exception erro)
            {
                Log.Error("Falha ao aplicar o hotfix do serviço.", erro);
                resultado.Mensagem = "Não foi possível trocar os arquivos; os anteriores foram preservados. " + erro.Message;
            }
            finally
            {
                // The restart sits in finally, so the services stopped above are started again
                // whether the swap succeeded, failed or threw.
                IniciarServicos(rodavam, progresso, resultado);
            }

            // Concluir runs after the restart, so the text saved to history and returned to the
            // caller includes the restart summary.
            Concluir(hist, resultado, rodavam);
            return resultado;
        }

        /// <summary>
        /// Volta os arquivos da versão original, a partir da pasta de backup do hotfix. Os serviços ficam
        /// parados nesse intervalo e religados ao final; o hotfix fica guardado na pasta 'revertido_*'.
        /// </summary>
        public Resultado Reverter(string usuario, Action<string, long, long> progresso)
        {
            var resultado = new Resultado();
            var instalacao = Instalacao;
            // Checked before history or services are touched, so nothing is recorded or stopped
            // when there is nothing to revert.
            if (!instalacao.PodeReverter)
            {
                resultado.Mensagem = "Não há hotfix aplicado neste servidor (ou o backup da versão original não está mais no disco); nada foi alterado.";
                return resultado;
            }

            // Opened with no package and with the base version as the target, which marks the
            // entry as a reversion.
            var hist = Historico(() => _servico.IniciarHistorico(_contexto.Componente, instalacao, null, usuario,
                                                            instalacao.VersaoBase, "Reversão para a versão original.",
                                                            OrigemAtualizacaoEnum.Comando));
            var rodavam = PararServicos(progresso);
            try
            {
                Informar(progresso, $"Recolocando os arquivos da versão original {instalacao.VersaoBase}...", 0, 0);
                Historico(() => _servico.MarcarAplicando(hist,
                    "Recolocando os arquivos da versão original " + instalacao.VersaoBase + " a partir de " +
                    instalacao.PastaDeBackupBase + ", com os serviços parados..."));

                // ReversorDeHotfix does the file work. Its Ok alone is not enough: the folder read
                // afterwards must also report the base version.
                var reversao = new ReversorDeHotfix().Reverter(instalacao);

                var depois = Instalacao;
                if (reversao.Ok && string.Equals(depois.VersaoEfetiva, instalacao.VersaoBase, StringComparison.OrdinalIgnoreCase))
                {
                    resultado.Ok = true;
                    resultado.VersaoEmUso = depois.VersaoEfetiva;
                    resultado.Mensagem = $"Arquivos da versão original {instalacao.VersaoBase} recolocados em {DateTime.Now:dd/MM/yyyy HH:mm} " +
                                         $"(o hotfix {instalacao.VersaoEfetiva} foi guardado na pasta 'revertido_*').";
                    if (reversao.Avisos.Count > 0)
                    {
                        // Warnings from the reversion are appended only on success; on failure,
                        // reversao.Mensagem is used instead.
                        resultado.Mensagem += " Avisos: " + string.Join(" ", reversao.Avisos);
                    }
                }
                else
                {
                    resultado.Mensagem = "A reversão falhou; confira a pasta antes de usar o serviço. " + reversao.Mensagem;
                }
            }
            catch (Exception erro)
            {
                Log.Error("Falha ao reverter o hotfix do serviço.", erro);
                resultado.Mensagem = "A reversão falhou; confira a pasta antes de usar o serviço. " + erro.Message;
            }
            finally
            {
                IniciarServicos(rodavam, progresso, resultado);
            }

            Concluir(hist, resultado, rodavam);
            return resultado;
        }

        /// <summary>
        /// Appends the restart summary and closes history. Example: 3 services were running and 2
        /// came back, so the text adds that 1 did not restart. VersaoEmUso is null after a failure,
        /// so the message falls back to a fresh reading of the folder. Ok goes to ConcluirHistorico
        /// with the backup folder; any other result goes to FalharHistorico.
        /// </summary>
        void Concluir(AtualizacaoHist hist, Resultado resultado, List<string> rodavam)
        {
            var religados = resultado.ServicosReligados.Count;
            var texto = resultado.Mensagem;
            if (rodavam.Count > 0)
            {
                texto += religados == rodavam.Count
                    ? $" {religados} serviço(s) reiniciado(s); a versão {resultado.VersaoEmUso ?? Instalacao.VersaoEfetiva} está em uso."
                    : $" Atenção: {rodavam.Count - religados} serviço(s) não voltaram sozinhos; inicie-os pelo monitor.";
            }
            else
            {
                texto += " Nenhum serviço estava em execução; a versão entra em uso quando eles forem iniciados.";
            }
            resultado.Mensagem = texto;

            if (resultado.Ok)
            {
                Historico(() => _servico.ConcluirHistorico(hist, Instalacao.PastaDeBackup, texto));
            }
            else
            {
                Historico(() => _servico.FalharHistorico(hist, texto));
            }
        }

        List<string> PararServicos(Action<string, long, long> progresso)
        {
            var rodavam = new List<string>();
            // Stop order puts every other service first and the monitor last.
            foreach (var nome in NomesOrdenados(monitorPrimeiro: false))
            {
                if (!EstaRodando(nome))
                    continue;
                Informar(progresso, $"Parando {nome}...", 0, 0);
                try
                {
                    // A service whose stop call throws is logged and left out of rodavam, so it is
                    // neither waited on nor restarted.
                    _contexto.PararServico(nome);
                    rodavam.Add(nome);
                }
                catch (Exception erro)
                {
                    Log.Warn($"Não foi possível parar o serviço [{nome}].", erro);
                }
            }

            var fim = DateTime.Now.AddSeconds(SEGUNDOS_PARA_PARAR);
            // Only Stopped counts as not running, so services still in StopPending keep the loop
            // polling until the deadline.
            while (DateTime.Now < fim && rodavam.Any(EstaRodando))
            {
                Thread.Sleep(1000);
            }

            // After the deadline the caller goes ahead anyway; services still running are only
            // logged.
            var ainda = rodavam.Where(EstaRodando).ToList();
            if (ainda.Count > 0)
            {
                Log.Warn("Serviços ainda em execução após a espera: " + string.Join(", ", ainda));
            }
            return rodavam;
        }

        void IniciarServicos(List<string> nomes, Action<string, long, long> progresso, Resultado resultado)
        {
            // Start order is the monitor first, then the others, limited to the names in the given
            // list.
            foreach (var nome in NomesOrdenados(monitorPrimeiro: true).Where(nomes.Contains))
            {
                Informar(progresso, $"Iniciando {nome}...", 0, 0);
                try
                {
                    _contexto.IniciarServico(nome);
                    // Only starts that did not throw are counted. Concluir compares this count
                    // with the number of services that were stopped.
                    resultado.ServicosReligados.Add(nome);
                }
                catch (Exception erro)
                {
                    Log.Error($"Não foi possível iniciar o serviço [{nome}].", erro);
                }
            }
        }

        IEnumerable<string> NomesOrdenados(bool monitorPrimeiro)
        {
            // Names are deduplicated and compared with ordinal, case-sensitive equality. Example:
            // names [A, M, B] with monitor M give the stop order A, B, M and the start order M, A,
            // B. A monitor name missing from the list is left out entirely.
            var nomes = _contexto.NomesDosServicos().Distinct().ToList();
            var monitor = _contexto.NomeDoServicoMonitor;
            var outros = nomes.Where(n => n != monitor);
            return monitorPrimeiro
                ? new[] { monitor }.Where(nomes.Contains).Concat(outros)
                : outros.Concat(new[] { monitor }.Where(nomes.Contains));
        }

        static bool EstaRodando(string nome)
        {
            try
            {
                using (var servico = new ServiceController(nome))
                {
                    // Any status other than Stopped counts as running, including StartPending,
                    // StopPending and Paused.
                    return servico.Status != ServiceControllerStatus.Stopped;
                }
            }
            catch (InvalidOperationException)
            {
                // serviço não instalado
                return false;
            }
        }

        int RodarInstalador(string instalador, string log)
        {
            // Runs the installer silently with the installation folder as the destination and the
            // given log path, and waits for it.
            var info = new ProcessStartInfo
            {
                FileName = instalador,
                Arguments = $"/VERYSILENT /SUPPRESSMSGBOXES /NORESTART /NOCANCEL /DESTINO=\"{_contexto.Pasta}\" /LOG=\"{log}\"",
                UseShellExecute = true
            };
            using (var processo = Process.Start(info))
            {
                // A null process is reported as -1, which ExplicarCodigo leaves unexplained.
                if (processo == null)
                    return -1;
                // Waits with no timeout. The services stay stopped for as long as the installer
                // runs.
                processo.WaitForExit();
                return processo.ExitCode;
            }
        }

        /// <summary>
        /// Known exit codes map to text that starts with ": " so it can follow "(código N)"
        /// directly; unknown codes add nothing.
        /// </summary>
        static string ExplicarCodigo(int codigo)
        {
            switch (codigo)
            {
                case 1: return ": o instalador não encontrou a pasta do serviço ou a versão instalada não é a base do hotfix";
                case 2: return ": o instalador foi cancelado";
                case 3:
                case 4: return ": o instalador não conseguiu trocar os arquivos (arquivo em uso ou sem permissão na pasta)";
                default: return string.Empty;
            }
        }

        string PastaDeTrabalho()
        {
            // Subfolder "atualizacao" of the installation folder, created on demand; it holds the
            // downloads and the installer logs.
            var pasta = Path.Combine(_contexto.Pasta, "atualizacao");
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);
            return pasta;
        }

        static void Informar(Action<string, long, long> progresso, string texto, long feito, long total)
        {
            // A null callback is allowed, and progress reporting is then skipped.
            progresso?.Invoke(texto, feito, total);
        }

        /// <summary>
        /// Both overloads skip the call when the database is unavailable and log and swallow any
        /// exception. A history problem therefore never stops Aplicar or Reverter. The first use
        /// may trigger the cached connection test.
        /// </summary>
        AtualizacaoHist Historico(Func<AtualizacaoHist> acao)
        {
            if (!BancoDisponivel)
            {
                return null;
            }
            try
            {
                return acao();
            }
            catch (Exception erro)
            {
                Log.Warn("Falha ao gravar o histórico de atualização.", erro);
                return null;
            }
        }

        /// <summary>
        /// Same rules as the overload above, for history calls that return nothing.
        /// </summary>
        void Historico(Action acao)
        {
            if (!BancoDisponivel)
            {
                return;
            }
            try
            {
                acao();
            }
            catch (Exception erro)
            {
                Log.Warn("Falha ao gravar o histórico de atualização.", erro);
            }
        }

        /// <summary>
        /// A failed delete is ignored; the file just stays in the work folder.
        /// </summary>
        static void ExcluirSilencioso(string arquivo)
        {
            try
            {
                if (File.Exists(arquivo))
                    File.Delete(arquivo);
            }
            catch (Exception)
            {
                // sobra só o download dentro da pasta de atualização
            }
        }

        static readonly ILog Log = LogFactory.GetLog("AtualizadorDoServicoLocal");

        /// <summary>
        /// Ok stays false unless a swap or reversion is confirmed by the folder. Concluir extends
        /// Mensagem with the restart summary.
        /// </summary>
        public class Resultado
        {
            public bool Ok { get; set; }
            public string Mensagem { get; set; }
            public string VersaoEmUso { get; set; }
            public List<string> ServicosReligados { get; } = new List<string>();
        }

        /// <summary>
        /// Explicit numeric values, one per outcome of ObterAlvo and Decidir.
        /// </summary>
        public enum AcaoDoAlvo
        {
            Indisponivel = 0,
            SemAddOn = 1,
            Alinhado = 2,
            Aplicar = 3,
            Reverter = 4,
            SemPacote = 5,
            BaseDiferente = 6,
            SemBackup = 7
        }

        /// <summary>
        /// Filled partly, depending on Acao. Pacote is set only for Aplicar, and VersaoDoServico
        /// only for Aplicar and Reverter. The add-on fields are left unset for Indisponivel and
        /// SemAddOn.
        /// </summary>
        public class Alvo
        {
            public AcaoDoAlvo Acao { get; set; }
            public string VersaoDoAddOn { get; set; }
            public string MaquinaDoAddOn { get; set; }
            public DateTime QuandoDoAddOn { get; set; }
            public string VersaoDoServico { get; set; }
            public string BaseDoAddOn { get; set; }
            public PacoteDeAtualizacao Pacote { get; set; }
            public string Descricao { get; set; }
        }

        /// <summary>
        /// Base is the base the record was read from. In the single-base path it is the connected
        /// base, which may be blank.
        /// </summary>
        public class RegistroDoHistorico
        {
            public string Base { get; set; }
            public AtualizacaoHist Historico { get; set; }
        }
    }
}
