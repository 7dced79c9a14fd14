/*
 * Builds the HTML fragments for a hotfix card's observations area. Montar writes the heading, the
 * publication details, the optional service guidance and the list of changes. Observacoes writes
 * the service notices and the cumulative-hotfix note, Conferencia turns a ConferenciaDosArquivos
 * result into a coloured block, and Vazio writes a placeholder paragraph. All of them rely on the
 * class names in ESTILO, which Estilo exposes to the caller. Text taken from the package, Jira
 * items or the check result passes through Escapar, and only formatted dates are appended as they
 * are.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>
    /// Monta o HTML que vai para a área de observações do cartão de atualização.
    /// </summary>
    public static class HtmlDasNotas
    {
        /// <summary>
        /// Colour blocks are aviso (yellow), erro (red), ok (green) and info (blue). .compacto
        /// comes after .aviso and .ok with the same specificity, so it overrides their 12px bottom
        /// margin with 8px. Keep that order if rules are moved.
        /// </summary>
        private const string ESTILO = "body{font-family:Segoe UI,Tahoma,Arial,sans-serif;font-size:12px;color:#222;margin:0;padding:10px 12px;background:#fff}h1{font-size:15px;margin:0 0 2px 0}.meta{color:#666;font-size:11px;margin-bottom:10px}.tag{display:inline-block;padding:1px 7px;border-radius:9px;font-size:11px;margin-left:6px;vertical-align:middle}.tag-ok{background:#e3f4e3;color:#1d6b1d;border:1px solid #9fd39f}.aviso{border:1px solid #e0a800;background:#fff6d6;border-left:6px solid #e0a800;padding:9px 11px;margin:0 0 12px 0}.aviso b{color:#7a5a00}.aviso .titulo{font-size:13px;font-weight:bold;color:#7a5a00;margin-bottom:4px}.erro{border:1px solid #d9534f;background:#fdecea;border-left:6px solid #c9302c;padding:7px 11px;margin:0 0 8px 0;color:#7a1f1c}.erro b{color:#6b1512}.erro ul{margin:4px 0 4px 0;padding-left:18px}.ok{border:1px solid #9fd39f;background:#eef9ee;border-left:6px solid #3a9d3a;padding:7px 11px;margin:0 0 12px 0;color:#1d5c1d}.info{border:1px solid #9ec5e8;background:#eaf3fb;border-left:6px solid #2f7fc1;padding:7px 11px;margin:0 0 8px 0;color:#1b4f8a}.info b{color:#123a66}.compacto{margin:0 0 8px 0}.passos{margin:6px 0 0 0;padding-left:18px}.passos li{margin:2px 0}h2{font-size:12px;color:#555;margin:12px 0 6px 0;border-bottom:1px solid #ddd;padding-bottom:3px}.item{padding:6px 0;border-bottom:1px dotted #ddd}.chave{font-weight:bold;color:#1b4f8a}.data{color:#888;font-size:11px;margin-left:6px}.resumo{margin-top:2px}.vazio{color:#777;font-style:italic}";

        public static string Estilo
        {
            get { return ESTILO; }
        }

        /// <summary>
        /// The message is escaped, so a null message gives an empty paragraph.
        /// </summary>
        public static string Vazio(string mensagem)
        {
            return "<p class='vazio'>" + Escapar(mensagem) + "</p>";
        }

        /// <summary>
        /// pacote.VersaoBase is read for the final info block in every call, so pacote must be
        /// non-null. Example: alteraServico false with servicosParaVoltar {"SRV1","SRV2"} gives the
        /// revert warning listing "SRV1; SRV2", no ok block, then the info block.
        /// </summary>
        public static string Observacoes(PacoteDeAtualizacao pacote, bool alteraServico, string nomeDoProduto, IList<string> servicosParaVoltar = null)
        {
            var observacoes = new StringBuilder();

            // A null list and an empty list are treated the same way.
            var temServicoParaVoltar = servicosParaVoltar != null && servicosParaVoltar.Count > 0;
            // This warning is independent of the revert warning, so both can appear together.
            if (alteraServico)
            {
                observacoes.Append("<div class='aviso compacto'>");
                observacoes.Append("<b>&#9888; Este hotfix também altera o serviço ").Append(Escapar(nomeDoProduto)).Append(".</b> ");
                observacoes.Append("Ele <b>não é atualizado automaticamente</b>: depois de atualizar esta estação, abra o <b>Monitor de Serviços</b> no servidor, ");
                observacoes.Append("entre na aba <b>Atualização</b> e clique em <b>Atualizar o serviço para ").Append(Escapar(pacote.Versao)).Append("</b>. ");
                observacoes.Append("Até lá o serviço continua na versão anterior.");
                observacoes.Append("</div>");
            }

            if (temServicoParaVoltar)
            {
                observacoes.Append("<div class='aviso compacto'>");
                observacoes.Append("<b>&#9888; O serviço ").Append(Escapar(nomeDoProduto)).Append(" precisa voltar para a versão original ").Append(Escapar(pacote.VersaoBase)).Append("</b> em: ");
                // The names are joined before escaping, so a line break inside a name is rendered
                // as <br>.
                observacoes.Append("<b>").Append(Escapar(string.Join("; ", servicosParaVoltar))).Append("</b>. ");
                observacoes.Append("Este hotfix não traz pacote para esse serviço, ou seja, o serviço dele é o da versão original. ");
                observacoes.Append("Depois de atualizar esta estação, abra o <b>Monitor de Serviços</b> nesse servidor, entre na aba <b>Atualização</b> ");
                observacoes.Append("e clique em <b>Voltar o serviço para ").Append(Escapar(pacote.VersaoBase)).Append("</b>.");
                observacoes.Append("</div>");
            }
            else if (!alteraServico)
            {
                observacoes.Append("<div class='ok compacto'>&#10004; Este hotfix não altera o serviço. Nada precisa ser feito no servidor.</div>");
            }

            // Os hotfixes são gerados sobre a versão base e cumulativos: aplicar só o mais recente traz tudo.
            observacoes.Append("<div class='info'>");
            observacoes.Append("<b>&#8505; Os hotfixes são cumulativos.</b> Cada um é gerado sobre a versão original ").Append(Escapar(pacote.VersaoBase));
            observacoes.Append(" e já traz todas as correções dos hotfixes anteriores dessa versão. ");
            observacoes.Append("A lista <b>O que mudou</b> mostra só o que entrou neste hotfix; para ter tudo, basta aplicar o mais recente.");
            observacoes.Append("</div>");

            return observacoes.ToString();
        }

        /// <summary>
        /// Bloco com o resultado da conferência da pasta local: divergência, pasta conferida ou hotfix sem registro.
        /// Nas demais situações não há nada a mostrar.
        /// </summary>
        public static string Conferencia(ConferenciaDosArquivos conferencia)
        {
            // Null gives an empty string, so a caller can append the result without checking.
            if (conferencia == null)
                return string.Empty;

            var bloco = new StringBuilder();

            // SemHotfix has no case and yields an empty string.
            switch (conferencia.Situacao)
            {
                case ConferenciaDosArquivos.SituacaoEnum.Divergente:
                    bloco.Append("<div class='erro'>");
                    bloco.Append("<b>&#9888; Arquivos trocados fora da tela de atualização.</b> ");
                    bloco.Append("Esta pasta está registrada com o hotfix <b>").Append(Escapar(conferencia.VersaoDoHotfix)).Append("</b>");
                    // AplicadoEm is shown as stored and is not reformatted as a date. It is
                    // omitted when blank.
                    if (!string.IsNullOrWhiteSpace(conferencia.AplicadoEm))
                        bloco.Append(" (aplicado em ").Append(Escapar(conferencia.AplicadoEm)).Append(")");
                    bloco.Append(", mas estes arquivos não são os que ele colocou:");
                    bloco.Append("<ul>");
                    // Items appear in Divergencias order, which is the order Conferir added them
                    // while walking the hotfix file list.
                    foreach (var divergencia in conferencia.Divergencias)
                    {
                        bloco.Append("<li><b>").Append(Escapar(divergencia.Arquivo)).Append("</b>: ").Append(Escapar(divergencia.Motivo)).Append("</li>");
                    }
                    bloco.Append("</ul>");
                    bloco.Append("Misturar DLLs de versões diferentes causa erros como <i>Method not found</i>. ");
                    bloco.Append("Aplique o hotfix de novo por esta tela (ou volte para a versão original) para deixar a pasta consistente.");
                    bloco.Append("</div>");
                    break;
                case ConferenciaDosArquivos.SituacaoEnum.Conferida:
                    // Conferida and SemRegistro reuse Resumo, so their wording lives in
                    // ConferenciaDosArquivos.Resumo.
                    bloco.Append("<div class='ok compacto'>&#10004; ").Append(Escapar(conferencia.Resumo)).Append("</div>");
                    break;
                case ConferenciaDosArquivos.SituacaoEnum.SemRegistro:
                    bloco.Append("<div class='info'>&#8505; ").Append(Escapar(conferencia.Resumo)).Append("</div>");
                    break;
            }

            return bloco.ToString();
        }

        /// <summary>
        /// Observações do hotfix, montadas com o que o pacote e o Jira informam.
        /// </summary>
        public static string Montar(PacoteDeAtualizacao pacote, List<ItemDoJira> itens, bool jaAplicado, bool alteraServico, string nomeDoProduto, bool orientarSobreOServico = true)
        {
            // Passing false for orientarSobreOServico leaves out both the service warning and the
            // "no change" block, so the card has no service section at all.
            var observacoes = new StringBuilder();
            observacoes.Append("<h1>Hotfix ").Append(Escapar(pacote.Versao));
            if (jaAplicado)
                observacoes.Append("<span class='tag tag-ok'>já aplicado nesta estação</span>");
            observacoes.Append("</h1>");

            observacoes.Append("<div class='meta'>");
            // DateTime.MinValue means no publication date, and the line is skipped. ToLocalTime
            // treats a value whose Kind is Unspecified as UTC. In the pattern, '/' and ':' are
            // replaced by the current culture's separators.
            if (pacote.PublicadoEm != DateTime.MinValue)
                observacoes.Append("Publicado em ").Append(pacote.PublicadoEm.ToLocalTime().ToString("dd/MM/yyyy HH:mm")).Append(" · ");
            observacoes.Append("Sobre a versão ").Append(Escapar(pacote.VersaoBase)).Append(" · ").Append(Escapar(pacote.TamanhoFormatado));
            observacoes.Append("</div>");

            // The warning needs both flags. When orientarSobreOServico is true but alteraServico
            // is false, the ok block below is written instead.
            if (orientarSobreOServico && alteraServico)
            {
                observacoes.Append("<div class='aviso'>");
                observacoes.Append("<div class='titulo'>&#9888; Este hotfix também altera o serviço ").Append(Escapar(nomeDoProduto)).Append("</div>");
                observacoes.Append("Se você usa o serviço, ele <b>não é atualizado automaticamente</b>. Depois de atualizar esta estação, atualize o serviço manualmente no servidor:");
                observacoes.Append("<ol class='passos'>");
                observacoes.Append("<li>abra o <b>Monitor de Serviços</b> no servidor;</li>");
                observacoes.Append("<li>entre na aba <b>Atualização</b>;</li>");
                observacoes.Append("<li>clique em <b>Atualizar o serviço para ").Append(Escapar(pacote.Versao)).Append("</b>.</li>");
                observacoes.Append("</ol>");
                observacoes.Append("Enquanto isso não for feito, o serviço continua na versão anterior.");
                observacoes.Append("</div>");
            }
            else if (orientarSobreOServico)
            {
                observacoes.Append("<div class='ok'>&#10004; Este hotfix não altera o serviço. Nada precisa ser feito no servidor.</div>");
            }

            observacoes.Append("<h2>O que mudou</h2>");

            // Jira items take priority. Package notes are used only when the list is null or
            // empty, and the placeholder only when the notes are blank too.
            if (itens != null && itens.Count > 0)
            {
                foreach (var item in itens)
                {
                    observacoes.Append("<div class='item'><span class='chave'>").Append(Escapar(item.Chave)).Append("</span>");
                    // The inclusion date is written only when present and is formatted without
                    // escaping, since it is a formatted date.
                    if (item.IncluidoEm.HasValue)
                        observacoes.Append("<span class='data'>").Append(item.IncluidoEm.Value.ToString("dd/MM/yyyy")).Append("</span>");
                    observacoes.Append("<div class='resumo'>").Append(Escapar(item.Resumo)).Append("</div></div>");
                }
            }
            else if (!string.IsNullOrWhiteSpace(pacote.Notas))
            {
                // The notes pass through Escapar, so their line breaks become <br> and the
                // paragraphs are kept.
                observacoes.Append("<div class='resumo'>").Append(Escapar(pacote.Notas)).Append("</div>");
            }
            else
            {
                observacoes.Append("<p class='vazio'>Sem detalhes publicados para este hotfix.</p>");
            }

            return observacoes.ToString();
        }

        /// <summary>
        /// Null becomes an empty string. CRLF is folded into LF before LF becomes &lt;br&gt;, so
        /// "a\r\nb" gives "a&lt;br&gt;b" and not a stray carriage return before the break.
        /// </summary>
        private static string Escapar(string texto)
        {
            return (texto ?? string.Empty).Replace("<", "&lt;").Replace(">", "&gt;")
                .Replace("\r\n", "\n").Replace("\n", "<br>");
        }
    }
}
