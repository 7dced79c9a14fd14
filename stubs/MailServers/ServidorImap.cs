// Substituto de um servidor IMAP (o do Gmail ou do Outlook) em 127.0.0.1, com TLS desde o primeiro
// byte e o certificado dado: AUTHENTICATE XOAUTH2 com um token emitido pelo ServidorDeToken, LIST,
// SELECT/EXAMINE da INBOX do usuário e FETCH/UID FETCH de UID e do corpo inteiro (BODY[]).
// A UID de cada mensagem é a sua posição na caixa, que só cresce.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace MailServers
{
    internal sealed class ServidorImap : ServidorTcp
    {
        /// <summary>
        /// Only these capabilities are advertised. Gmail also lists others, such as IDLE and
        /// UIDPLUS, so a client that relies on them finds them missing here.
        /// </summary>
        private const string Capacidades = "IMAP4rev1 SASL-IR AUTH=XOAUTH2";
        private readonly ServidoresDeEmail _servidores;
        private readonly X509Certificate2 _certificado;

        public ServidorImap(ServidoresDeEmail servidores, X509Certificate2 certificado)
        {
            _servidores = servidores;
            _certificado = certificado;
        }

        protected override void Atender(Conexao conexao)
        {
            conexao.Tls(_certificado);
            conexao.Escrever($"* OK [CAPABILITY {Capacidades}] IMAP substituto pronto");
            string usuario = null;
            byte[][] caixa = null;
            string linha;
            while ((linha = conexao.Ler()) != null)
            {
                var partes = linha.Split(new[] { ' ' }, 3);
                var tag = partes[0];
                var comando = partes.Length > 1 ? partes[1].ToUpperInvariant() : string.Empty;
                var argumentos = partes.Length > 2 ? partes[2] : string.Empty;
                bool porUid = comando == "UID";
                if (porUid)
                {
                    var resto = argumentos.Split(new[] { ' ' }, 2);
                    comando = resto[0].ToUpperInvariant();
                    argumentos = resto.Length > 1 ? resto[1] : string.Empty;
                }

                if (comando == "CAPABILITY")
                {
                    conexao.Escrever($"* CAPABILITY {Capacidades}");
                    conexao.Escrever($"{tag} OK CAPABILITY concluído");
                }
                else if (comando == "NOOP" || comando == "CLOSE" || comando == "UNSELECT")
                    conexao.Escrever($"{tag} OK {comando} concluído");
                else if (comando == "LOGOUT")
                {
                    conexao.Escrever("* BYE Até logo");
                    conexao.Escrever($"{tag} OK LOGOUT concluído");
                    return;
                }
                else if (comando == "AUTHENTICATE")
                {
                    var sasl = argumentos.Split(' ');
                    if (!sasl[0].Equals("XOAUTH2", StringComparison.OrdinalIgnoreCase))
                    {
                        conexao.Escrever($"{tag} NO Só XOAUTH2");
                        continue;
                    }
                    var resposta = sasl.Length > 1 ? sasl[1] : null;
                    if (resposta == null)
                    {
                        conexao.Escrever("+ ");
                        resposta = conexao.Ler();
                    }
                    usuario = _servidores.Autenticar(resposta);
                    // A rejected token gets NO at once. Gmail first sends a base64 error challenge
                    // that the client must answer with an empty line before the NO.
                    conexao.Escrever(usuario != null ? $"{tag} OK Autenticado" : $"{tag} NO [AUTHENTICATIONFAILED] Token inválido");
                }
                else if (usuario == null)
                    conexao.Escrever($"{tag} NO Autentique antes");
                else if (comando == "LIST")
                {
                    // Only INBOX is ever listed, for the patterns *, % and INBOX. Gmail and
                    // Outlook list their other folders as well.
                    var nomes = Argumentos(argumentos);
                    var padrao = nomes.Count > 1 ? nomes[1] : string.Empty;
                    if (padrao.Length == 0)
                        conexao.Escrever("* LIST (\\Noselect) \"/\" \"\"");
                    else if (padrao == "*" || padrao == "%" || padrao.Equals("INBOX", StringComparison.OrdinalIgnoreCase))
                        conexao.Escrever("* LIST (\\HasNoChildren) \"/\" INBOX");
                    conexao.Escrever($"{tag} OK LIST concluído");
                }
                else if (comando == "SELECT" || comando == "EXAMINE")
                {
                    if (!string.Equals(Argumentos(argumentos).FirstOrDefault(), "INBOX", StringComparison.OrdinalIgnoreCase))
                    {
                        conexao.Escrever($"{tag} NO Só existe a INBOX");
                        continue;
                    }
                    caixa = _servidores.Caixa(usuario);
                    // No flags exist here, so a FETCH of BODY[] never marks a message \Seen. A
                    // real server sets \Seen on such a fetch and reports its flags on SELECT.
                    conexao.Escrever("* FLAGS ()");
                    conexao.Escrever($"* {caixa.Length} EXISTS");
                    conexao.Escrever("* 0 RECENT");
                    conexao.Escrever("* OK [UIDVALIDITY 1] UIDs válidas");
                    conexao.Escrever($"* OK [UIDNEXT {caixa.Length + 1}] Próxima UID");
                    conexao.Escrever("* OK [PERMANENTFLAGS ()] Sem marcas");
                    conexao.Escrever($"{tag} OK [{(comando == "EXAMINE" ? "READ-ONLY" : "READ-WRITE")}] {comando} concluído");
                }
                else if (comando == "FETCH" && caixa != null)
                    Buscar(conexao, tag, caixa, argumentos, porUid);
                else
                    conexao.Escrever($"{tag} BAD Comando não suportado: {comando}");
            }
        }

        /// <summary>FETCH conjunto (itens): os itens UID e BODY[]/BODY.PEEK[]/RFC822.</summary>
        private static void Buscar(Conexao conexao, string tag, byte[][] caixa, string argumentos, bool porUid)
        {
            var partes = argumentos.Split(new[] { ' ' }, 2);
            var itens = (partes.Length > 1 ? partes[1] : string.Empty).Trim('(', ')').ToUpperInvariant()
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (porUid && !itens.Contains("UID"))
                itens.Insert(0, "UID");
            if (itens.Count == 0 || itens.Any(i => i != "UID" && i != "BODY[]" && i != "BODY.PEEK[]" && i != "RFC822"))
            {
                conexao.Escrever($"{tag} BAD Itens não suportados: {partes.ElementAtOrDefault(1)}");
                return;
            }
            foreach (var numero in Conjunto(partes[0], caixa.Length))
            {
                var resposta = new StringBuilder($"* {numero} FETCH (");
                var corpo = (byte[])null;
                foreach (var item in itens)
                {
                    if (resposta[resposta.Length - 1] != '(')
                        resposta.Append(' ');
                    if (item == "UID")
                        resposta.Append($"UID {numero}");
                    else
                    {
                        corpo = caixa[numero - 1];
                        resposta.Append(item == "RFC822" ? "RFC822" : "BODY[]").Append($" {{{corpo.Length}}}\r\n");
                    }
                }
                conexao.Escrever(Encoding.UTF8.GetBytes(resposta.ToString()));
                if (corpo != null)
                    conexao.Escrever(corpo);
                conexao.Escrever(")");
            }
            conexao.Escrever($"{tag} OK FETCH concluído");
        }

        /// <summary>"1:*", "2,4:5": os números que existem, em ordem. Número e UID são a mesma posição.</summary>
        private static IEnumerable<int> Conjunto(string conjunto, int maximo)
        {
            int Numero(string s) => s == "*" ? maximo : int.Parse(s);
            return conjunto.Split(',').SelectMany(faixa =>
            {
                var limites = faixa.Split(':');
                int a = Numero(limites[0]), b = Numero(limites[limites.Length - 1]);
                return Enumerable.Range(Math.Min(a, b), Math.Abs(b - a) + 1);
            }).Where(n => n >= 1 && n <= maximo).Distinct().OrderBy(n => n);
        }

        /// <summary>Os argumentos de LIST/SELECT, sem as aspas.</summary>
        private static List<string> Argumentos(string texto)
        {
            var lista = new List<string>();
            int i = 0;
            while (i < texto.Length)
            {
                if (texto[i] == ' ')
                {
                    i++;
                    continue;
                }
                if (texto[i] == '"')
                {
                    var fim = texto.IndexOf('"', i + 1);
                    lista.Add(texto.Substring(i + 1, fim - i - 1));
                    i = fim + 1;
                }
                else
                {
                    var fim = texto.IndexOf(' ', i);
                    if (fim < 0)
                        fim = texto.Length;
                    lista.Add(texto.Substring(i, fim - i));
                    i = fim;
                }
            }
            return lista;
        }
    }
}
