/*
 * Holds the deserialized reply of the authentication call. Its access_token becomes the bearer
 * token for later API calls, and it also has fields for the HTTP status and the error and message
 * text the server may send.
 */
using System.Net;

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class RetornoDaAutenticacao
    {
        public string token_type { get; set; }

        public int expires_in { get; set; }

        public string access_token { get; set; }

        public HttpStatusCode Status { get; set; }

        public string Error { get; set; }

        public string Message { get; set; }
    }
}
