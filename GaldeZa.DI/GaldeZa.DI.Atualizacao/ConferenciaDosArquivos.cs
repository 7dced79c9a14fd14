using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Confere se a pasta do produto na estação bate com o que o registro de instalação diz que foi aplicado.
    ///
    /// Para cada arquivo do hotfix (.dll e .exe) compara o que está agora na pasta com o que o registro guarda para ele:
    ///  - bate com o registro do hotfix → está no lugar certo;
    ///  - é igual ao .old da versão original → é da versão base (a substituição se perdeu);
    ///  - qualquer outra coisa → outro hotfix, fora de ordem, ou colocado na mão.
    /// Quando algum arquivo não confere, a situação vai para «Divergente».
    /// </summary>
    public class ConferenciaDosArquivos
    {
        /// <summary>
        /// Only these extensions are compared. Other files listed for the hotfix are skipped and
        /// counted nowhere, so a list with none of them ends as SemHotfix.
        /// </summary>
        private static readonly string[] EXTENSOES_CONFERIDAS = { ".dll", ".exe" };

        /// <summary>
        /// Instances only come from Conferir, which fills the private setters through the
        /// initializer.
        /// </summary>
        private ConferenciaDosArquivos() { }

        public enum SituacaoEnum
        {
            /// <summary>O registro não diz que hotfix está na pasta (instalação antiga ou cancelada no meio).</summary>
            SemHotfix,
            /// <summary>A pasta tem arquivos do hotfix mas o registro não os conhece.</summary>
            SemRegistro,
            /// <summary>Todos os arquivos do hotfix da pasta são os que ele colocou.</summary>
            Conferida,
            /// <summary>Algum arquivo do hotfix foi trocado depois da aplicação.</summary>
            Divergente
        }

        public SituacaoEnum Situacao { get; private set; }
        public string VersaoDoHotfix { get; private set; }
        public string AplicadoEm { get; private set; }
        public string VersaoBase { get; private set; }
        public List<Divergencia> Divergencias { get; } = new List<Divergencia>();
        public int Conferidos { get; private set; }
        public bool TemDivergencia { get { return this.Situacao == SituacaoEnum.Divergente; } }

        public string Resumo
        {
            get
            {
                // SemHotfix has no summary. HtmlDasNotas.Conferencia also shows nothing for it.
                switch (this.Situacao)
                {
                    case SituacaoEnum.Divergente:
                        return string.Format("{0} arquivo(s) desta pasta não são os que o hotfix {1} colocou: foram trocados fora da tela de atualização ({2}).",
                            this.Divergencias.Count, this.VersaoDoHotfix,
                            string.Join(", ", this.Divergencias.Select(d => d.Arquivo)));
                    case SituacaoEnum.Conferida:
                        return string.Format("Os {0} arquivo(s) do hotfix {1} são os que a tela de atualização colocou.", this.Conferidos, this.VersaoDoHotfix);
                    case SituacaoEnum.SemRegistro:
                        return string.Format("O hotfix {0} foi aplicado antes da conferência de arquivos existir; aplique um hotfix novo pela tela para passar a conferir.", this.VersaoDoHotfix);
                }
                return string.Empty;
            }
        }

        /// <summary>Texto curto para o card: só aparece quando há divergência.</summary>
        public string Aviso
        {
            get
            {
                if (!this.TemDivergencia)
                    return string.Empty;
                return string.Format("{0} arquivo(s) foram trocados fora da tela de atualização (detalhe nas observações). Aplique o hotfix {1} de novo.", this.Divergencias.Count, this.VersaoDoHotfix);
            }
        }

        /// <summary>
        /// Never throws for a null installation: it returns SemHotfix with empty texts. A missing
        /// or unreadable file becomes a divergence rather than an exception.
        /// </summary>
        public static ConferenciaDosArquivos Conferir(InstalacaoLocal instalacao)
        {
            var resultado = new ConferenciaDosArquivos
            {
                Situacao = SituacaoEnum.SemHotfix,
                VersaoDoHotfix = instalacao == null ? string.Empty : instalacao.HotfixAplicado,
                AplicadoEm = instalacao == null ? string.Empty : instalacao.HotfixAplicadoEm,
                VersaoBase = instalacao == null ? string.Empty : instalacao.VersaoBase,
            };

            // Aplicação interrompida deixa o registro de manutenção no lugar de propósito: não conclui nada daí.
            if (instalacao == null || string.IsNullOrWhiteSpace(instalacao.HotfixAplicado) || instalacao.AplicacaoInterrompida || instalacao.ArquivosDoHotfix.Count == 0)
                return resultado;

            int semRegistro = 0;

            foreach (var caminho in instalacao.ArquivosDoHotfix)
            {
                // Normalizes "/bin/x.dll" to "bin\x.dll". The leading separator must go, because
                // Path.Combine ignores the folder when the second part is rooted. This same form
                // is the dictionary key and the name shown to the user.
                var relativo = caminho.Replace('/', '\\').TrimStart('\\');

                if (!EXTENSOES_CONFERIDAS.Contains(Path.GetExtension(relativo), StringComparer.OrdinalIgnoreCase))
                    continue;

                var destino = Path.Combine(instalacao.Pasta, relativo);
                if (!File.Exists(destino))
                {
                    resultado.Divergir(relativo, "não está na pasta");
                    continue;
                }

                var shaAtual = Sha256(destino);
                // Only I/O and access errors arrive here as null, so a locked file counts as
                // divergent instead of stopping the whole check.
                if (shaAtual == null)
                {
                    resultado.Divergir(relativo, "não foi possível ler o arquivo para conferir");
                    continue;
                }

                string shaDoHotfix;
                if (instalacao.Sha256DosArquivosDoHotfix.TryGetValue(relativo, out shaDoHotfix))
                {
                    if (string.Equals(shaAtual, shaDoHotfix, StringComparison.OrdinalIgnoreCase))
                        resultado.Conferidos++;
                    else
                        resultado.Divergir(relativo, EhDaVersaoBase(instalacao, relativo, shaAtual)
                            ? "está com o arquivo da versão original " + instalacao.VersaoBase
                            : "não é o arquivo do hotfix " + instalacao.HotfixAplicado);
                    continue;
                }

                // Arquivo do hotfix que o registro não guarda: só diverge se for o da versão original.
                if (EhDaVersaoBase(instalacao, relativo, shaAtual))
                    resultado.Divergir(relativo, "está com o arquivo da versão original " + instalacao.VersaoBase);
                else
                    semRegistro++;
            }

            // Any divergence wins. Unregistered files give SemRegistro only when none was
            // confirmed. Example: 3 confirmed plus 2 unregistered gives Conferida with Conferidos
            // = 3, and the 2 are not reported. With nothing compared, the situation stays
            // SemHotfix.
            if (resultado.Divergencias.Count > 0)
                resultado.Situacao = SituacaoEnum.Divergente;
            else if (semRegistro > 0 && resultado.Conferidos == 0)
                resultado.Situacao = SituacaoEnum.SemRegistro;
            else if (resultado.Conferidos > 0)
                resultado.Situacao = SituacaoEnum.Conferida;

            return resultado;
        }

        private void Divergir(string arquivo, string motivo)
        {
            this.Divergencias.Add(new Divergencia { Arquivo = arquivo, Motivo = motivo });
        }

        private static bool EhDaVersaoBase(InstalacaoLocal instalacao, string relativo, string shaAtual)
        {
            if (string.IsNullOrWhiteSpace(instalacao.PastaDeBackupBase))
                return false;

            // The backup of "bin\x.dll" is Pasta\PastaDeBackupBase\bin\x.dll.old.
            var backup = Path.Combine(instalacao.Pasta, instalacao.PastaDeBackupBase, relativo + ".old");
            if (!File.Exists(backup))
                return false;

            // If the backup cannot be read, Sha256 gives null and the comparison is false, since
            // shaAtual is never null here.
            return string.Equals(Sha256(backup), shaAtual, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns null instead of throwing only for IOException and UnauthorizedAccessException.
        /// Any other exception reaches the caller.
        /// </summary>
        private static string Sha256(string arquivo)
        {
            try
            {
                return ServicoDeAtualizacao.CalcularSha256(arquivo);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        public class Divergencia
        {
            public string Arquivo { get; set; }
            public string Motivo { get; set; }
        }
    }
}
