/*
 * Obtains an access token from the Microsoft identity platform by redeeming the configured refresh
 * token for the tenant named in the settings. The token endpoint is built on each call from the
 * static base address and TenantId. The requested scope covers the Office 365 mail servers, which
 * matches the IMAP and SMTP logins that use the token.
 */
using MailKit;
using MailKit.Net.Imap;
using RestSharp;
using System;
using GaldeZa.Comum.Email.Modelo;

namespace GaldeZa.Comum.Email.ProvedoresOAuth2
{
    /// <summary>
    /// Código utilizado para obtenção de acesso a API
    /// https://learn.microsoft.com/pt-br/entra/identity-platform/quickstart-configure-app-access-web-apis
    /// https://learn.microsoft.com/en-us/microsoft-365/security/office-365-security/authenticate-with-modern-authentication?view=o365-worldwide#application-authentication
    /// </summary>
    public class ProvedorMicrosoftAuth2(ConfiguracoesDeEmail configuracaoDeEmail) : IProvedorOAuth2
    {
        private readonly ConfiguracoesDeEmail _configuracaoDeEmail = configuracaoDeEmail;
        /// <summary>
        /// Must end with a slash, because the tenant is appended with no separator; the value is
        /// shared by all instances.
        /// </summary>
        public static string EnderecoDoToken { get; set; } = "https://login.microsoftonline.com/";

        public string ObterAccesToken()
        {
            try
            {
                // With TenantId common the URL is the base, then common, then /oauth2/v2.0/token;
                // a null TenantId leaves the tenant segment empty.
                var url = EnderecoDoToken + _configuracaoDeEmail.TenantId + "/oauth2/v2.0/token";
                RestClient client = new(url);
                RestRequest request = new(Method.POST)
                {
                    RequestFormat = DataFormat.Json
                };

                request.AddParameter("grant_type", "refresh_token");
                request.AddParameter("client_id", _configuracaoDeEmail.ClientId);
                request.AddParameter("client_secret", _configuracaoDeEmail.ClientSecret);
                request.AddParameter("refresh_token", _configuracaoDeEmail.RefreshToken);
                // The .default scope asks for every permission already granted to the app on that
                // resource.
                request.AddParameter("scope", "https://outlook.office365.com/.default");

                var response = client.Post<TokenResponseMicrosoft>(request);
                string accessToken = response?.Data?.access_token ?? string.Empty;
                // Same failure rule as the Google provider: no access token means an exception
                // carrying the status and body, which the catch below wraps again.
                if (string.IsNullOrEmpty(accessToken))
                {
                    throw new Exception($"Erro ao Obter Token. Erro: [{response.StatusCode}] - [{response.Content}]");
                }
                return accessToken;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao tentar obter o token de autorização. " + ex.Message, ex);
            }
        }
    }

    public class TokenResponseMicrosoft
    {
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public string scope { get; set; }
        public string access_token { get; set; }
        public string refresh_token { get; set; }
    }

}
