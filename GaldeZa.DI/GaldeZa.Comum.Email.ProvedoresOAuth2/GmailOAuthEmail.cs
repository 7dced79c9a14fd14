/*
 * Exchanges the stored refresh token for a fresh access token at the Google OAuth2 token endpoint,
 * for XOAUTH2 logins to mail servers. Each call makes one synchronous POST and returns only the
 * access token; nothing is cached, so every caller makes its own round trip.
 */
using MailKit;
using MailKit.Net.Imap;
using RestSharp;
using RestSharp.Serialization.Json;
using System;
using System.Web;
using GaldeZa.Comum.Email.Modelo;

namespace GaldeZa.Comum.Email.ProvedoresOAuth2
{
    /// <summary>
    /// Código utilizado para obtenção de acesso a API
    /// https://developers.google.com/identity/protocols/oauth2/web-server?authuser=1&hl=pt-br#httprest
    /// </summary>
    public class ProvedorGmaiOAuth2(ConfiguracoesDeEmail configuracaoDeEmail) : IProvedorOAuth2
    {
        private readonly ConfiguracoesDeEmail _configuracaoDeEmail = configuracaoDeEmail;
        /// <summary>
        /// Static, so changing it redirects token requests for every instance; the /token path is
        /// appended to it.
        /// </summary>
        public static string EnderecoDoToken { get; set; } = "https://oauth2.googleapis.com";

        public string ObterAccesToken()
        {
            try
            {
                var accessBaseUrl = EnderecoDoToken;
                RestClient client = new(accessBaseUrl);
                RestRequest request = new("/token", Method.POST)
                {
                    RequestFormat = DataFormat.Json,
                    JsonSerializer = new JsonSerializer()
                };

                request.AddParameter("client_id", _configuracaoDeEmail.ClientId);
                request.AddParameter("client_secret", _configuracaoDeEmail.ClientSecret);
                request.AddParameter("refresh_token", _configuracaoDeEmail.RefreshToken);
                // The refresh-token grant needs no user interaction, but a refresh token must
                // already be present in the settings.
                request.AddParameter("grant_type", "refresh_token");

                var response = client.Post<TokenResponseGmail>(request);
                string accessToken = response?.Data?.access_token ?? string.Empty;
                // A missing response body, a failed deserialization and an error status all end
                // here as an empty token, which is reported with the HTTP status and the raw body.
                if (string.IsNullOrEmpty(accessToken))
                {
                    throw new Exception($"Erro ao Obter Token. Erro: [{response.StatusCode}] - [{response.Content}]");
                }
                return accessToken;
            }
            catch (Exception ex)
            {
                // This also catches the exception thrown above, so that message follows this
                // prefix; the original stays as InnerException.
                throw new Exception("Erro ao tentar obter o token de autorização. " + ex.Message, ex);
            }
        }
    }

    public class TokenResponseGmail
    {
        public string access_token { get; set; }
        public string expires_in { get; set; }
        public string scope { get; set; }
        public string token_type { get; set; }
    }

}
