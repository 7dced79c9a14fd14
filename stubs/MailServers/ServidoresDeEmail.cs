// Substitutos, nesta máquina, dos serviços de entrada do Google e da Microsoft e dos seus servidores
// de e-mail, para o serviço de e-mail do produto (GaldeZa.Comum.Email): um endereço de token OAuth2,
// um servidor SMTP e um IMAP em 127.0.0.1 que aceitam XOAUTH2 com o token emitido (o SMTP também
// LOGIN e PLAIN com as contas de Senhas), guardam o que é
// enviado e o devolvem. Quem os usa (um teste, o exemplo do README) os inicia e para.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace MailServers
{
    public sealed class ServidoresDeEmail : IDisposable
    {
        private readonly ServidorDeToken _token;
        private readonly ServidorSmtp _smtp;
        private readonly ServidorImap _imap;

        /// <param name="refreshToken">O refresh token da conta, o único que o endereço de token aceita.</param>
        /// <param name="certificado">O certificado (com a chave) que o SMTP (STARTTLS) e o IMAP apresentam.</param>
        public ServidoresDeEmail(string refreshToken, X509Certificate2 certificado)
        {
            _token = new ServidorDeToken(refreshToken, Tokens);
            _smtp = new ServidorSmtp(this, certificado);
            _imap = new ServidorImap(this, certificado);
        }

        public string Host => "127.0.0.1";

        /// <summary>O endereço base do token: para ProvedorGmaiOAuth2.EnderecoDoToken e ProvedorMicrosoftAuth2.EnderecoDoToken.</summary>
        public string EnderecoDoToken => _token.Endereco;

        public int PortaSmtp => _smtp.Porta;

        public int PortaImap => _imap.Porta;

        /// <summary>As contas (usuário e senha) que o SMTP aceita por AUTH LOGIN e PLAIN, como o servidor SMTP de uma entidade.</summary>
        public ConcurrentDictionary<string, string> Senhas { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>Os access tokens emitidos, que o SMTP e o IMAP aceitam.</summary>
        internal ConcurrentDictionary<string, bool> Tokens { get; } = new ConcurrentDictionary<string, bool>();

        /// <summary>A caixa de entrada de cada endereço: as mensagens na ordem em que chegaram.</summary>
        internal Dictionary<string, List<byte[]>> Caixas { get; } = new Dictionary<string, List<byte[]>>(StringComparer.OrdinalIgnoreCase);

        internal void Entregar(IEnumerable<string> destinatarios, byte[] mensagem)
        {
            lock (Caixas)
            {
                foreach (var destinatario in destinatarios)
                {
                    if (!Caixas.TryGetValue(destinatario, out var caixa))
                        Caixas[destinatario] = caixa = new List<byte[]>();
                    caixa.Add(mensagem);
                }
            }
        }

        internal byte[][] Caixa(string endereco)
        {
            lock (Caixas)
            {
                return Caixas.TryGetValue(endereco, out var caixa) ? caixa.ToArray() : new byte[0][];
            }
        }

        /// <summary>O usuário de um XOAUTH2 ("user=...\x01auth=Bearer ...\x01\x01") cujo token foi emitido aqui; null se não.</summary>
        internal string Autenticar(string base64)
        {
            string texto;
            try
            {
                texto = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64));
            }
            catch (FormatException)
            {
                return null;
            }
            string usuario = null, token = null;
            foreach (var parte in texto.Split('\x01'))
            {
                if (parte.StartsWith("user="))
                    usuario = parte.Substring(5);
                else if (parte.StartsWith("auth=Bearer "))
                    token = parte.Substring(12);
            }
            return usuario != null && token != null && Tokens.ContainsKey(token) ? usuario : null;
        }

        /// <summary>O usuário, se a senha é a da sua conta em Senhas; null se não.</summary>
        internal string AutenticarSenha(string usuario, string senha) =>
            usuario != null && Senhas.TryGetValue(usuario, out var certa) && certa == senha ? usuario : null;

        public void Dispose()
        {
            _token.Dispose();
            _smtp.Dispose();
            _imap.Dispose();
        }
    }
}
