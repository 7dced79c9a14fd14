// Substituto do serviço de entrada (OAuth2) do Google e da Microsoft, que não se reconstrói aqui:
// um endereço HTTP em 127.0.0.1 que, a um POST .../token com grant_type=refresh_token e o refresh
// token da conta, responde com um access token novo, o que o SMTP e o IMAP aceitam.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MailServers
{
    internal sealed class ServidorDeToken : ServidorTcp
    {
        private readonly string _refreshToken;
        private readonly ConcurrentDictionary<string, bool> _tokens;

        public ServidorDeToken(string refreshToken, ConcurrentDictionary<string, bool> tokens)
        {
            _refreshToken = refreshToken;
            _tokens = tokens;
        }

        public string Endereco => $"http://127.0.0.1:{Porta}/";

        protected override void Atender(Conexao conexao)
        {
            var inicio = conexao.Ler()?.Split(' ');
            if (inicio == null || inicio.Length < 2)
                return;
            var cabecalhos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string linha;
            while (!string.IsNullOrEmpty(linha = conexao.Ler()))
            {
                var i = linha.IndexOf(':');
                if (i > 0)
                    cabecalhos[linha.Substring(0, i).Trim()] = linha.Substring(i + 1).Trim();
            }
            if (cabecalhos.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                conexao.Escrever(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            cabecalhos.TryGetValue("Content-Length", out var tamanho);
            var corpo = Encoding.UTF8.GetString(conexao.LerExatos(int.TryParse(tamanho, out var n) ? n : 0));
            var formulario = corpo.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Decodificar(p[0]), p => p.Length > 1 ? Decodificar(p[1]) : string.Empty);

            // Any path ending in /token is accepted, and client_id and client_secret are never
            // read. The Google and Microsoft token endpoints reject a request that does not name a
            // registered client.
            if (inicio[0] != "POST" || !inicio[1].Split('?')[0].EndsWith("/token"))
                Responder(conexao, "404 Not Found", "{\"error\":\"not_found\"}");
            else if (!formulario.TryGetValue("grant_type", out var tipo) || tipo != "refresh_token")
                Responder(conexao, "400 Bad Request", "{\"error\":\"unsupported_grant_type\"}");
            else if (!formulario.TryGetValue("refresh_token", out var refresh) || refresh != _refreshToken)
                Responder(conexao, "400 Bad Request", "{\"error\":\"invalid_grant\",\"error_description\":\"Refresh token desconhecido.\"}");
            else
            {
                var token = Guid.NewGuid().ToString("N");
                _tokens[token] = true;
                // The scope is always the Gmail one, even for a Microsoft account. Microsoft's
                // endpoint would answer with its own Outlook scopes.
                Responder(conexao, "200 OK", $"{{\"access_token\":\"{token}\",\"token_type\":\"Bearer\",\"expires_in\":3599,\"scope\":\"https://mail.google.com/\"}}");
            }
        }

        private static string Decodificar(string valor) => Uri.UnescapeDataString(valor.Replace('+', ' '));

        private static void Responder(Conexao conexao, string situacao, string json)
        {
            var corpo = Encoding.UTF8.GetBytes(json);
            conexao.Escrever(Encoding.ASCII.GetBytes($"HTTP/1.1 {situacao}\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: {corpo.Length}\r\nConnection: close\r\n\r\n"));
            conexao.Escrever(corpo);
        }
    }
}
