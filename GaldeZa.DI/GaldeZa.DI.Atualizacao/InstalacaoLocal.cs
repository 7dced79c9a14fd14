using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Descreve a instalação do add-on numa pasta: versão base, hotfix aplicado por cima (se houver)
    /// e se a pasta pode receber hotfix.
    /// </summary>
    public class InstalacaoLocal
    {
        /// <summary>
        /// Keys read from this file are VersaoBase, VersaoAplicada, AplicadoEm, PastaBackup,
        /// PastaBackupBase and Arquivos, plus the [Sha256] section.
        /// </summary>
        public const string ARQUIVO_DE_CONTROLE = "hotfix.ini";

        /// <summary>
        /// Gravado na pasta enquanto a aplicação de um hotfix está em andamento; a aplicação termina
        /// regravando-o com Concluida=1.
        /// </summary>
        public const string ARQUIVO_DE_APLICACAO_EM_ANDAMENTO = "hotfix-aplicando.ini";

        private InstalacaoLocal()
        {
            ArquivosDoHotfix = new List<string>();
            Sha256DosArquivosDoHotfix = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string Pasta { get; private set; }

        /// <summary>Versão do produto instalada na pasta.</summary>
        public string Versao { get; private set; }

        /// <summary>
        /// Versão base da instalação: igual a Versao enquanto o hotfix.ini não indicar outra.
        /// </summary>
        public string VersaoBase { get; private set; }

        /// <summary>
        /// Versão em uso de fato: o hotfix aplicado por cima, se houver, ou a Versao.
        /// </summary>
        public string VersaoEfetiva
        {
            // A HotfixAplicado made only of whitespace counts as no hotfix.
            get { return string.IsNullOrWhiteSpace(HotfixAplicado) ? Versao : HotfixAplicado; }
        }

        /// <summary>Versão do hotfix aplicado nesta pasta, se houver.</summary>
        public string HotfixAplicado { get; private set; }

        public string HotfixAplicadoEm { get; private set; }

        /// <summary>Pasta da versão que estava em uso antes do hotfix, guardada para permitir reverter.</summary>
        public string PastaDeBackup { get; private set; }

        /// <summary>
        /// Pasta com o backup da versão base; quando o hotfix.ini não a indica, é a PastaDeBackup.
        /// </summary>
        public string PastaDeBackupBase { get; private set; }
        /// <summary>
        /// DaPasta always sets this to true. DoAddOn decides it from the folder path.
        /// </summary>
        public bool PodeAplicarHotfix { get; private set; }

        /// <summary>Explica por que a pasta não pode receber o hotfix (vazio quando pode).</summary>
        public string MotivoDeNaoPoder { get; private set; }

        /// <summary>
        /// Verdadeiro quando há uma aplicação interrompida ou um hotfix aplicado cujo backup da base
        /// ainda existe na pasta.
        /// </summary>
        public bool PodeReverter
        {
            get
            {
                // An interrupted application always allows reverting, even when hotfix.ini is
                // incomplete, so the half-done swap can be undone.
                if (AplicacaoInterrompida)
                    return true;

                // PastaDeBackupBase is combined with Pasta. Per Path.Combine, an absolute value
                // replaces Pasta.
                return !string.IsNullOrWhiteSpace(HotfixAplicado)
                    && !string.IsNullOrWhiteSpace(PastaDeBackupBase)
                    && ArquivosDoHotfix.Count > 0
                    && Directory.Exists(Path.Combine(Pasta ?? string.Empty, PastaDeBackupBase));
            }
        }

        public string CaminhoDaAplicacaoEmAndamento
        {
            get
            {
                return Path.Combine(Pasta ?? string.Empty, ARQUIVO_DE_APLICACAO_EM_ANDAMENTO);
            }
        }

        /// <summary>
        /// O arquivo de aplicação em andamento ainda está na pasta e ninguém concluiu a troca.
        /// </summary>
        public bool AplicacaoInterrompida
        {
            get
            {
                var arquivo = CaminhoDaAplicacaoEmAndamento;
                // Only Concluida=1 exactly (after trimming) marks completion. A missing key or any
                // other value means interrupted.
                return File.Exists(arquivo)
                    && LerChave(arquivo, "Concluida") != "1";
            }
        }

        public string PastaDaAplicacaoInterrompida
        {
            get
            {
                // When PastaBackup is missing from the file, this is just Pasta.
                return Path.Combine(
                    Pasta ?? string.Empty,
                    LerChave(CaminhoDaAplicacaoEmAndamento, "PastaBackup"));
            }
        }

        /// <summary>
        /// Frase para a mensagem de falha, conforme a troca tenha sido interrompida ou não.
        /// </summary>
        public string SituacaoDosArquivosDepoisDaFalha
        {
            get
            {
                if (!AplicacaoInterrompida)
                    return "Os arquivos anteriores foram preservados.";

                return "A troca NÃO pôde ser desfeita por completo: os arquivos originais estão em " + PastaDaAplicacaoInterrompida
                    + " (extensão .old). Aplique o hotfix de novo ou volte para a versão original: os dois terminam de desfazer a troca interrompida antes.";
            }
        }

        /// <summary>Arquivos que o hotfix aplicado trocou (vazio quando a estação está na base).</summary>
        public List<string> ArquivosDoHotfix { get; private set; }

        /// <summary>SHA-256 de cada arquivo do hotfix aplicado, lido da seção [Sha256] do hotfix.ini.</summary>
        public Dictionary<string, string> Sha256DosArquivosDoHotfix { get; private set; }

        /// <summary>Instalação em que o add-on está rodando agora (pasta do assembly em execução).</summary>
        public static InstalacaoLocal DoAddOn()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // CodeBase is a URI; LocalPath turns it into a file path. The version comes from
            // Location instead.
            string pasta = Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);

            var instalacao = new InstalacaoLocal
            {
                Pasta = pasta,
                Versao = FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion
            };

            instalacao.LerControleDeHotfix();
            instalacao.AvaliarSeEhAtualizavel();
            return instalacao;
        }

        /// <summary>Instalação de outra pasta, tida como apta a receber hotfix.</summary>
        public static InstalacaoLocal DaPasta(string pasta, string versao)
        {
            // AvaliarSeEhAtualizavel is skipped, so PodeAplicarHotfix is true for any path and
            // MotivoDeNaoPoder stays null.
            var instalacao = new InstalacaoLocal
            {
                Pasta = pasta,
                Versao = versao,
                PodeAplicarHotfix = true
            };

            instalacao.LerControleDeHotfix();
            return instalacao;
        }

        private void LerControleDeHotfix()
        {
            // Set before the early return, so a folder without hotfix.ini has VersaoBase equal to
            // Versao.
            VersaoBase = Versao;

            string arquivo = Path.Combine(Pasta ?? string.Empty, ARQUIVO_DE_CONTROLE);
            if (!File.Exists(arquivo))
                return;

            string versaoBase = LerChave(arquivo, "VersaoBase");
            if (!string.IsNullOrWhiteSpace(versaoBase))
                VersaoBase = versaoBase;

            HotfixAplicado = LerChave(arquivo, "VersaoAplicada");
            HotfixAplicadoEm = LerChave(arquivo, "AplicadoEm");
            PastaDeBackup = LerChave(arquivo, "PastaBackup");
            PastaDeBackupBase = LerChave(arquivo, "PastaBackupBase");
            // Without PastaBackupBase, the base backup is taken to be PastaBackup.
            if (string.IsNullOrWhiteSpace(PastaDeBackupBase))
                PastaDeBackupBase = PastaDeBackup;

            string arquivos = LerChave(arquivo, "Arquivos");
            if (!string.IsNullOrWhiteSpace(arquivos))
            {
                // Example: "a.dll| b.dll||" gives ["a.dll", "b.dll"].
                ArquivosDoHotfix = arquivos.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(a => a.Trim())
                    .Where(a => a.Length > 0)
                    .ToList();
            }

            foreach (var hash in LerSecao(arquivo, "Sha256"))
                Sha256DosArquivosDoHotfix[hash.Key.Replace('/', '\\').TrimStart('\\')] = hash.Value;
        }

        private void AvaliarSeEhAtualizavel()
        {
            // The markers need a backslash on both sides. "...\AddOns\Inv\Produto" matches, while
            // "...\AddOns\Inv" with nothing after it does not.
            string pasta = (Pasta ?? string.Empty).Replace('/', '\\');

            // Pastas de add-ons do SAP Business One: AddOns\Inv ou AddOns\FT.
            if (pasta.IndexOf("\\AddOns\\Inv\\", StringComparison.OrdinalIgnoreCase) >= 0
                || pasta.IndexOf("\\AddOns\\FT\\", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                PodeAplicarHotfix = true;
                return;
            }

            PodeAplicarHotfix = false;
            MotivoDeNaoPoder = "Esta instalação não está na pasta de add-ons do SAP Business One (provavelmente foi instalada pelo Extension Manager). Nesse caso o SAP redistribui os arquivos no próximo login e desfaz o hotfix: a atualização precisa ser feita pelo Extension Manager." + Environment.NewLine + Environment.NewLine + "Pasta atual: " + Pasta;
        }

        internal static string LerChave(string arquivo, string chave)
        {
            try
            {
                foreach (var bruta in File.ReadAllLines(arquivo))
                {
                    var linha = bruta.Trim();
                    // Keys are read from any section, and the first match in the file wins. Only
                    // IOException is caught; other exceptions reach the caller.
                    if (linha.StartsWith(";") || linha.StartsWith("[") || linha.Length == 0)
                        continue;

                    var igual = linha.IndexOf('=');
                    if (igual <= 0)
                        continue;

                    if (string.Equals(linha.Substring(0, igual).Trim(), chave, StringComparison.OrdinalIgnoreCase))
                        return linha.Substring(igual + 1).Trim();
                }
            }
            catch (IOException)
            {
            }

            return string.Empty;
        }

        private static IEnumerable<KeyValuePair<string, string>> LerSecao(string arquivo, string secao)
        {
            var resultado = new List<KeyValuePair<string, string>>();

            try
            {
                var naSecao = false;
                foreach (var bruta in File.ReadAllLines(arquivo))
                {
                    var linha = bruta.Trim();
                    if (linha.StartsWith("["))
                    {
                        // A header like "[ Sha256 ]" still matches after the brackets and spaces
                        // are trimmed.
                        naSecao = string.Equals(linha.Trim('[', ']').Trim(), secao, StringComparison.OrdinalIgnoreCase);
                        continue;
                    }

                    if (!naSecao || linha.StartsWith(";") || linha.Length == 0)
                        continue;

                    int igual = linha.IndexOf('=');
                    if (igual <= 0)
                        continue;

                    resultado.Add(new KeyValuePair<string, string>(
                        linha.Substring(0, igual).Trim(),
                        linha.Substring(igual + 1).Trim()));
                }
            }
            catch (IOException)
            {
            }

            return resultado;
        }
    }
}
