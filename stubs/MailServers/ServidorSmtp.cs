// Substituto de um servidor SMTP (o do Gmail ou do Outlook) em 127.0.0.1: EHLO, STARTTLS com o
// certificado dado, AUTH XOAUTH2 com um token emitido pelo ServidorDeToken (ou LOGIN e PLAIN com uma
// das contas de ServidoresDeEmail.Senhas, como o servidor SMTP da entidade), MAIL, RCPT e DATA;
// cada mensagem vai, inteira, para a caixa de entrada de cada destinatário.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace MailServers
{
    internal sealed class ServidorSmtp : ServidorTcp
    {
        private readonly ServidoresDeEmail _servidores;
        private readonly X509Certificate2 _certificado;

        public ServidorSmtp(ServidoresDeEmail servidores, X509Certificate2 certificado)
        {
            _servidores = servidores;
            _certificado = certificado;
        }

        protected override void Atender(Conexao conexao)
        {
            bool tls = false;
            string usuario = null;
            string remetente = null;
            var destinatarios = new List<string>();
            conexao.Escrever("220 127.0.0.1 ESMTP substituto");
            string linha;
            // No EHLO or HELO is needed before MAIL or AUTH in this stub, while Gmail answers a
            // MAIL sent before the greeting with 503.
            while ((linha = conexao.Ler()) != null)
            {
                var comando = linha.Split(' ')[0].ToUpperInvariant();
                var argumento = linha.Length > comando.Length ? linha.Substring(comando.Length + 1) : string.Empty;
                switch (comando)
                {
                    case "EHLO":
                        conexao.Escrever("250-127.0.0.1");
                        if (!tls)
                            conexao.Escrever("250-STARTTLS");
                        // AUTH is advertised here, and the AUTH case accepts it, whether or not
                        // STARTTLS has run; Gmail on port 587 lists AUTH only after STARTTLS.
                        conexao.Escrever("250 AUTH XOAUTH2 LOGIN PLAIN");
                        break;
                    case "HELO":
                    case "NOOP":
                        conexao.Escrever("250 OK");
                        break;
                    case "STARTTLS":
                        conexao.Escrever("220 2.0.0 Pronto para TLS");
                        conexao.Tls(_certificado);
                        tls = true;
                        usuario = null;
                        break;
                    case "AUTH":
                        var partes = argumento.Split(' ');
                        var mecanismo = partes[0].ToUpperInvariant();
                        if (mecanismo != "XOAUTH2" && mecanismo != "LOGIN" && mecanismo != "PLAIN")
                        {
                            conexao.Escrever("504 5.5.4 Só XOAUTH2, LOGIN e PLAIN");
                            break;
                        }
                        var resposta = partes.Length > 1 ? partes[1] : null;
                        if (resposta == null)
                        {
                            conexao.Escrever(mecanismo == "LOGIN" ? "334 VXNlcm5hbWU6" : "334 ");
                            resposta = conexao.Ler();
                        }
                        if (mecanismo == "LOGIN")
                        {
                            conexao.Escrever("334 UGFzc3dvcmQ6");
                            usuario = _servidores.AutenticarSenha(Texto(resposta), Texto(conexao.Ler()));
                        }
                        else if (mecanismo == "PLAIN")
                        {
                            var credenciais = (Texto(resposta) ?? string.Empty).Split('\0');
                            usuario = credenciais.Length == 3 ? _servidores.AutenticarSenha(credenciais[1], credenciais[2]) : null;
                        }
                        else
                            usuario = _servidores.Autenticar(resposta);
                        conexao.Escrever(usuario != null ? "235 2.7.0 Aceito" : "535 5.7.8 Token inválido");
                        break;
                    case "MAIL":
                        if (usuario == null)
                        {
                            conexao.Escrever("530 5.7.0 Autenticação necessária");
                            break;
                        }
                        remetente = Endereco(argumento);
                        destinatarios.Clear();
                        conexao.Escrever("250 2.1.0 OK");
                        break;
                    case "RCPT":
                        if (remetente == null)
                        {
                            conexao.Escrever("503 5.5.1 MAIL antes");
                            break;
                        }
                        destinatarios.Add(Endereco(argumento));
                        conexao.Escrever("250 2.1.5 OK");
                        break;
                    case "DATA":
                        if (destinatarios.Count == 0)
                        {
                            conexao.Escrever("503 5.5.1 RCPT antes");
                            break;
                        }
                        conexao.Escrever("354 Termine com <CRLF>.<CRLF>");
                        // The message is stored exactly as received, with no Received trace header
                        // added; a real SMTP server such as Gmail's prepends its own Received line
                        // before delivering.
                        _servidores.Entregar(destinatarios, LerMensagem(conexao));
                        remetente = null;
                        destinatarios.Clear();
                        conexao.Escrever("250 2.0.0 Entregue");
                        break;
                    case "RSET":
                        remetente = null;
                        destinatarios.Clear();
                        conexao.Escrever("250 OK");
                        break;
                    case "QUIT":
                        conexao.Escrever("221 2.0.0 Até logo");
                        return;
                    default:
                        conexao.Escrever("502 5.5.2 Comando desconhecido");
                        break;
                }
            }
        }

        /// <summary>O texto de uma resposta em base64; null se não for base64.</summary>
        private static string Texto(string base64)
        {
            try
            {
                return base64 == null ? null : System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>"FROM:&lt;a@b&gt; ..." ou "TO:&lt;a@b&gt;" dá "a@b".</summary>
        private static string Endereco(string argumento)
        {
            int inicio = argumento.IndexOf('<'), fim = argumento.IndexOf('>');
            return inicio >= 0 && fim > inicio ? argumento.Substring(inicio + 1, fim - inicio - 1) : argumento.Substring(argumento.IndexOf(':') + 1).Trim();
        }

        private static byte[] LerMensagem(Conexao conexao)
        {
            var mensagem = new MemoryStream();
            byte[] linha;
            while ((linha = conexao.LerBytes()) != null && !(linha.Length == 1 && linha[0] == '.'))
            {
                int inicio = linha.Length > 0 && linha[0] == '.' ? 1 : 0;
                mensagem.Write(linha, inicio, linha.Length - inicio);
                mensagem.WriteByte((byte)'\r');
                mensagem.WriteByte((byte)'\n');
            }
            return mensagem.ToArray();
        }
    }
}
