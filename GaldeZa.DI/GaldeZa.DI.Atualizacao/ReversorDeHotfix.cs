/*
 * Restores a local installation's files from the backup taken when a hotfix was applied. Reverter
 * first repairs an interrupted application through DesfazerAplicacaoInterrompida and re-reads the
 * installation. It then puts each file's .old backup back in place, moving the hotfix copy aside
 * into a timestamped revertido_ folder. Completed steps push inverse actions onto a list. When a
 * later step fails, Desfazer replays that list in reverse order to return the folder to its prior
 * state. File operations retry with growing waits so that locked files get time to be released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace GaldeZa.DI.Atualizacao
{
    public class ReversorDeHotfix
    {
        public Resultado Reverter(InstalacaoLocal instalacao)
        {
            Resultado resultado = new Resultado();

            if (instalacao == null || string.IsNullOrWhiteSpace(instalacao.Pasta))
            {
                resultado.Mensagem = "Instalação não identificada.";
                return resultado;
            }

            // The interrupted swap is cleaned up first, and pending items stop the method with
            // that cleanup's message. After success, the installation is re-read from disk because
            // the repair may have changed which hotfix is active. If nothing is left to revert,
            // the repair itself is the result.
            if (instalacao.AplicacaoInterrompida)
            {
                if (!DesfazerAplicacaoInterrompida(instalacao, resultado))
                    return resultado;

                instalacao = InstalacaoLocal.DaPasta(instalacao.Pasta, instalacao.Versao);
                if (!instalacao.PodeReverter)
                {
                    resultado.Ok = true;
                    resultado.Mensagem = $"A troca de arquivos interrompida foi desfeita ({resultado.ArquivosRestaurados} arquivo(s) recolocado(s)); a pasta voltou para a versão {instalacao.VersaoEfetiva}.";
                    return resultado;
                }
            }

            if (!instalacao.PodeReverter)
            {
                resultado.Mensagem = "Não há hotfix aplicado (ou o backup não está mais no disco) para voltar atrás.";
                return resultado;
            }

            string pasta = instalacao.Pasta;
            string backup = Path.Combine(pasta, instalacao.PastaDeBackupBase);
            // The timestamp keeps repeated reversions from colliding. Hotfix files are kept in
            // this folder instead of being deleted.
            string revertidos = Path.Combine(pasta, $"revertido_{instalacao.VersaoEfetiva}_para_{instalacao.VersaoBase}_{DateTime.Now:yyyy-MM-dd_HHmmss}");

            var desfazer = new List<Func<bool>>();

            foreach (string relativo in instalacao.ArquivosDoHotfix)
            {
                // Manifest entries may use forward slashes or a leading slash. Normalizing them
                // stops Path.Combine from treating an entry as rooted and dropping the
                // installation folder.
                string arquivo = relativo.Replace('/', '\\').TrimStart('\\');
                string atual = Path.Combine(pasta, arquivo);
                string original = Path.Combine(backup, arquivo + ".old");

                if (!File.Exists(original))
                {
                    resultado.Avisos.Add($"Backup não encontrado para {arquivo} — arquivo mantido como está.");
                    continue;
                }

                try
                {
                    // The current file is moved aside before the original goes in, and its inverse
                    // moves it back. If the file did not exist, the inverse deletes whatever the
                    // restore put there.
                    if (File.Exists(atual))
                    {
                        string guardado = Path.Combine(revertidos, arquivo + ".hotfix");
                        Directory.CreateDirectory(Path.GetDirectoryName(guardado) ?? revertidos);

                        if (!MoverComRetentativa(atual, guardado))
                        {
                            resultado.Mensagem = "Não foi possível tirar do lugar o arquivo atual: " + arquivo + ". " + Desfazer(desfazer, revertidos);
                            return resultado;
                        }
                        desfazer.Add(() => MoverComRetentativa(guardado, atual));
                    }
                    else
                    {
                        desfazer.Add(() => ApagarComRetentativa(atual));
                    }

                    string dir = Path.GetDirectoryName(atual);
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);

                    // Preferimos mover o backup para o lugar; se não der, copiamos o conteúdo.
                    if (MoverComRetentativa(original, atual))
                    {
                        // The move consumed the backup, so its inverse returns the file to the
                        // backup folder.
                        desfazer.Add(() => MoverComRetentativa(atual, original));
                    }
                    else
                    {
                        // The copy fallback leaves the backup in place and registers no inverse.
                        // If a later step fails, the earlier inverse overwrites or deletes the
                        // copied file.
                        if (!CopiarComRetentativa(original, atual))
                        {
                            resultado.Mensagem = "Não foi possível restaurar o backup de " + arquivo + ". " + Desfazer(desfazer, revertidos);
                            return resultado;
                        }
                    }

                    resultado.ArquivosRestaurados++;
                }
                catch (Exception ex)
                {
                    // Any other exception also replays the inverses. The message then ends with
                    // Desfazer's account of whether that worked.
                    resultado.Mensagem = "Falha ao restaurar " + arquivo + ": " + ex.Message + " " + Desfazer(desfazer, revertidos);
                    return resultado;
                }
            }

            try
            {
                // The control file is removed only after the loop finishes, so a failure midway
                // leaves it naming the active hotfix. File.Delete does not throw when the file is
                // absent.
                File.Delete(Path.Combine(pasta, "hotfix.ini"));
            }
            catch (IOException)
            {
                resultado.Avisos.Add("Não foi possível apagar o hotfix.ini; apague manualmente para evitar reaplicar.");
            }

            resultado.Ok = true;
            resultado.Mensagem = $"Versão original restaurada ({resultado.ArquivosRestaurados} arquivo(s)). A versão base {instalacao.VersaoBase} entra em uso quando o add-on for reiniciado.";
            return resultado;
        }

        /// <summary>
        /// Errou no desfazer? Entao os arquivos nao estao inteiros na pasta, mas NADA se perde: os originais estao no
        /// backup e os trocados, em <c>pastaRevertidos</c> com a extensao .hotfix. A mensagem diz isso, porque "falhou"
        /// sozinho deixava a pessoa sem saber se a pasta tinha ficado destruida de vez.
        /// </summary>
        private static string Desfazer(List<Func<bool>> desfazer, string pastaRevertidos)
        {
            bool semFalha = true;
            // Inverses run newest first, so later steps are undone before earlier ones. One
            // failing inverse does not stop the rest; it only switches the message to the partial
            // one.
            for (int i = desfazer.Count - 1; i >= 0; i--)
            {
                try { if (!desfazer[i]()) semFalha = false; }
                catch (Exception) { semFalha = false; }
            }
            return semFalha
                ? "Nada foi alterado: os arquivos que já tinham sido trocados voltaram para o lugar."
                : "NÃO foi possível desfazer por completo: os arquivos do hotfix estão em " + pastaRevertidos
                  + " (extensão .hotfix) e os da versão original no backup.";
        }

        /// <summary>
        /// Desfaz uma troca de arquivos que nao chegou ao fim.
        /// </summary>
        private static bool DesfazerAplicacaoInterrompida(InstalacaoLocal instalacao, Resultado r)
        {
            string pasta = instalacao.Pasta;
            string manifesto = instalacao.CaminhoDaAplicacaoEmAndamento;

            // The in-progress manifest names the backup folder and holds pipe-separated lists: all
            // touched files, files that did not exist before (Novos), and files whose new version
            // was already placed (Colocados).
            string pastaBackup = InstalacaoLocal.LerChave(manifesto, "PastaBackup");
            string backup = Path.Combine(pasta, pastaBackup);

            var novos = new HashSet<string>(Lista(InstalacaoLocal.LerChave(manifesto, "Novos")), StringComparer.OrdinalIgnoreCase);
            var colocados = new HashSet<string>(Lista(InstalacaoLocal.LerChave(manifesto, "Colocados")), StringComparer.OrdinalIgnoreCase);
            var pendentes = new List<string>();

            // For each file, a leftover .novo copy is deleted first. With a backup present, the
            // original is restored if the file is gone or its new version was already placed;
            // otherwise the current file is still the original and is kept. Without a backup, a
            // file listed as new is deleted.
            foreach (string relativo in Lista(InstalacaoLocal.LerChave(manifesto, "Arquivos")))
            {
                string atual = Path.Combine(pasta, relativo);
                string guardado = Path.Combine(backup, relativo + ".old");

                // Havendo backup, o original esta la.
                ApagarComRetentativa(atual + ".novo");

                if (pastaBackup.Length > 0 && File.Exists(guardado))
                {
                    if (!File.Exists(atual) || colocados.Contains(relativo))
                    {
                        if (MoverComRetentativa(guardado, atual) || CopiarComRetentativa(guardado, atual))
                            r.ArquivosRestaurados++;
                        else
                            pendentes.Add("Não foi possível recolocar " + relativo + " (o original está em " + guardado + ").");
                    }
                }
                else if (novos.Contains(relativo) && !ApagarComRetentativa(atual))
                {
                    r.Avisos.Add("Não foi possível apagar " + atual + ", que não existia antes do hotfix.");
                }
            }

            // hotfix.ini: se a pasta ja o tinha, volta o do backup; senao, o gravado pela troca eh apagado.
            string arquivoDeControle = Path.Combine(pasta, "hotfix.ini");
            // The value "1" means hotfix.ini existed before the swap, so its backup is restored.
            // Any other value means the swap created the file, so it is deleted.
            if (InstalacaoLocal.LerChave(manifesto, "TinhaControle") == "1")
            {
                if (!CopiarComRetentativa(Path.Combine(backup, "hotfix.ini.old"), arquivoDeControle))
                    pendentes.Add("Não foi possível recolocar o hotfix.ini (o original está em " + backup + ").");
            }
            else if (!ApagarComRetentativa(arquivoDeControle))
            {
                pendentes.Add("Não foi possível apagar o hotfix.ini gravado pela troca interrompida.");
            }

            // Pending items keep the manifest in place, and Reverter returns with this message.
            // Warnings alone do not block the cleanup.
            if (pendentes.Count > 0)
            {
                // O manifesto NAO eh apagado nesse caso, para a proxima tentativa poder retomar de onde parou.
                r.Mensagem = "A troca de arquivos interrompida nesta pasta não pôde ser desfeita por completo. " + string.Join(" ", pendentes);
                return false;
            }

            if (!ApagarComRetentativa(manifesto))
                r.Avisos.Add("Não foi possível apagar o hotfix-aplicando.ini; apague manualmente.");

            // Pasta de backup posta de lado (old_): eh apagada.
            if (pastaBackup.StartsWith("old_", StringComparison.OrdinalIgnoreCase))
            {
                // Only a backup folder set aside with the old_ prefix is removed here. A failed
                // deletion leaves the folder in place without a warning.
                try { Directory.Delete(backup, recursive: true); }
                catch (IOException) { } // backup com arquivo aberto: fica ali
                catch (UnauthorizedAccessException) { }
            }

            return true;
        }

        private static IEnumerable<string> Lista(string texto)
        {
            // Splits on '|', drops blank entries and applies the same slash normalization as
            // Reverter. Null gives an empty sequence. For example, "a/b.dll| |/c.dll" yields
            // a\b.dll and c.dll.
            return (texto ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Trim().Replace('/', '\\').TrimStart('\\'))
                .Where(a => a.Length > 0);
        }

        /// <summary>
        /// Makes up to seven tries, catching IOException and UnauthorizedAccessException. The waits
        /// are 100, 200, 400, 800, 1600, 3200 and 3200 ms, because doubling stops at 3200, for
        /// about 9.5 s in all. An absent file counts as success, and the final check reports
        /// whether the file is gone.
        /// </summary>
        private static bool ApagarComRetentativa(string arquivo)
        {
            int espera = 100;
            for (int tentativa = 0; tentativa < 7; tentativa++)
            {
                try
                {
                    if (!File.Exists(arquivo))
                        return true;

                    File.Delete(arquivo);
                    return true;
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }

                Thread.Sleep(espera);
                if (espera < 3200)
                    espera *= 2;
            }

            return !File.Exists(arquivo);
        }

        /// <summary>
        /// Uses the same retry schedule. An existing target is deleted first because File.Move does
        /// not overwrite. A missing source throws FileNotFoundException, which is an IOException,
        /// so it is retried like a lock and ends in false.
        /// </summary>
        private static bool MoverComRetentativa(string origem, string alvo)
        {
            int espera = 100;
            for (int tentativa = 0; tentativa < 7; tentativa++)
            {
                try
                {
                    if (File.Exists(alvo))
                        File.Delete(alvo);

                    File.Move(origem, alvo);
                    return true;
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }

                Thread.Sleep(espera);
                if (espera < 3200)
                    espera *= 2;
            }

            return false;
        }

        /// <summary>
        /// Uses the same retry schedule and the same caught exception types, and overwrites any
        /// existing target.
        /// </summary>
        private static bool CopiarComRetentativa(string origem, string alvo)
        {
            int espera = 100;
            for (int tentativa = 0; tentativa < 7; tentativa++)
            {
                try
                {
                    File.Copy(origem, alvo, overwrite: true);
                    return true;
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }

                Thread.Sleep(espera);
                if (espera < 3200)
                    espera *= 2;
            }

            return false;
        }

        /// <summary>
        /// Ok is set only on success. Mensagem carries either the outcome or the failure text, and
        /// Avisos collects non-fatal problems even when Ok is true.
        /// </summary>
        public class Resultado
        {
            public bool Ok { get; set; }

            public string Mensagem { get; set; }

            public int ArquivosRestaurados { get; set; }

            public List<string> Avisos { get; } = new List<string>();
        }
    }
}
