/*
 * Talks to the WelmeLor HTTP API in two steps. ObterUrlDeDownload asks the API for the notes file
 * of one company, period and status, then reduces the returned URL to a hash. DownLoadDoMovimento
 * then fetches that hash from the separate file host and saves it as a zip in the configured
 * folder. API calls go through ExecuteUrl or Execute, which refresh the bearer token in _token
 * when it is blank or older than three minutes, add headers, log request and response, and turn
 * error statuses into exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using RestSharp;
using RestSharp.Serializers;
using JsonSerializer = RestSharp.Serialization.Json.JsonSerializer;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class ServicoWelmeLorApi
    {
        private readonly ILog _log = LogFactory.GetLog<ServicoWelmeLorApi>();

        /// <summary>Endereços do portal (chaves WelmeLorApi, WelmeLorArquivos e WelmeLorAutenticacao do App.config; sem elas, os do portal).</summary>
        public static string EnderecoDaApi = System.Configuration.ConfigurationManager.AppSettings["WelmeLorApi"] ?? "https://www.portalmenew.com.br";
        public static string EnderecoDosArquivos = System.Configuration.ConfigurationManager.AppSettings["WelmeLorArquivos"] ?? "https://d1n1cptjrkb33y.cloudfront.net";
        /// <summary>
        /// The {0} placeholder is filled with _usuario in Autenticar, so each user name gets its
        /// own authentication host.
        /// </summary>
        public static string EnderecoDaAutenticacao = System.Configuration.ConfigurationManager.AppSettings["WelmeLorAutenticacao"] ?? "https://{0}.portalmenew.com.br";

        private readonly string _baseUrl;
        private readonly string _baseUrlDownload;
        private readonly string _empresa;
        private readonly string _usuario;
        private readonly string _senha;
        private readonly string _situacao;
        private readonly string _caminho;
        private readonly string _dscConsulta;
        private readonly string _dataformatada;
        private readonly DateTime _data;
        private readonly bool _filtrarPoDataDeSaida;

        /// <summary>
        /// Cached bearer token and the moment it was obtained. MinValue makes the first
        /// TempoExpirado check true, so the first call authenticates.
        /// </summary>
        private string _token;
        private DateTime _horaDaAuthenticacao = DateTime.MinValue;

        /// <summary>
        /// Leaves every setting unset; only the other constructor fills the fields the request and
        /// folder methods use.
        /// </summary>
        public ServicoWelmeLorApi()
        {
        }

        /// <summary>
        /// Copies the integration settings once into readonly fields. A Periodo of 0 selects the
        /// anoMes query key and any other value selects data; DataFormatada is sent as that key's
        /// value.
        /// </summary>
        public ServicoWelmeLorApi(IntegracaoPdv integracaoPdv)
        {
            _baseUrl = EnderecoDaApi;
            _baseUrlDownload = EnderecoDosArquivos;
            _empresa = integracaoPdv.CdEmpresa;
            _usuario = integracaoPdv.Usuario;
            _senha = integracaoPdv.Senha;
            _situacao = integracaoPdv.Situacao.To<string>();
            _caminho = integracaoPdv.Caminho;
            _dataformatada = integracaoPdv.DataFormatada;
            _data = integracaoPdv.DataConsulta;
            _dscConsulta = integracaoPdv.Periodo == 0 ? "anoMes" : "data";
            _filtrarPoDataDeSaida = integracaoPdv.FiltrarDocMvPorDataDeSaida;
        }

        public RashDownload ObterUrlDeDownload()
        {
            // Query parameters are the company id, the period key with the preformatted date, and
            // the status. porDataSaida is added only when filtering by exit date is on.
            var request = new RestRequest("/public-api/xml-nfce", Method.GET);
            // Concatenating with an empty string turns a null company into an empty id.
            request.AddParameter("id", _empresa + "");
            request.AddParameter($"{_dscConsulta}", _dataformatada);
            request.AddParameter("situacao", _situacao);
            if (_filtrarPoDataDeSaida)
            {
                request.AddParameter("porDataSaida", true);
            }

            // ExecuteUrl already maps a no-notes reply to naoExisteMovimento true with an empty
            // URL, so the check below covers that case and a blank URL.
            var retornoDaConsultaApi = ExecuteUrl(request);

            if (retornoDaConsultaApi.naoExisteMovimento || string.IsNullOrEmpty(retornoDaConsultaApi.arquivoUrl))
            {
                // On the path where the no-notes text replaced missing data, ExecuteUrl leaves
                // Content null, so Menssagem is null there.
                return new RashDownload {Codigohash = string.Empty, TemMovimento = false, Menssagem = retornoDaConsultaApi.Content};
            }

            var codigoDaHash = ObterHashDoArquivo(retornoDaConsultaApi.arquivoUrl);

            return new RashDownload {Codigohash = codigoDaHash, TemMovimento = true};
        }

        private RetornoDaConsultaApi ExecuteUrl(RestRequest request)
        {
            try
            {
                // Authenticate first so the Authorization header below carries a current token.
                AutenticarUsuari();

                var client = new RestClient();
                client.BaseUrl = new Uri(_baseUrl);

                request.AddParameter("Authorization", $"Bearer {_token}", ParameterType.HttpHeader);
                request.AddParameter("Content-Type", "application/json", ParameterType.HttpHeader);
                request.AddParameter("Accept", "*/*", ParameterType.HttpHeader);

                // LogRequest writes the Authorization value as asterisks, so the token does not
                // reach the debug log.
                LogRequest(request);

                var response = client.Execute<RetornoDaConsultaApi>(request);

                LogResponse(response);

                // A 401 clears the token so the next call authenticates again. 401 is also in
                // IsError, so this call still throws below.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LimparAuthenticate();
                }

                // Statuses not listed in IsError, such as 2xx, 3xx or 429, fall through and are
                // judged by the body.
                if (IsError(response.StatusCode))
                {
                    throw new Exception($"Erro ao executar operação no servidor. [Status:{response.StatusCode}:{response.StatusCode.To<int>()}] [{response.Content}]");
                }

                // An empty or non-JSON body leaves Data null. The API's no-notes text is then
                // mapped to an empty result instead of an error, and any other body throws with
                // status and content.
                if (response.Data == null)
                {
                    if (response.Content.Contains("foram encontradas notas."))
                    {
                        response.Data = new RetornoDaConsultaApi { arquivoUrl = string.Empty, naoExisteMovimento = true };

                        return response.Data;
                    }
                    else throw new Exception($"Erro ao executar operação no servidor. [Status:{response.StatusCode}:{response.StatusCode.To<int>()}] [{response.Content}]");
                }

                // A reply flagged as empty or without a URL is normalized to naoExisteMovimento
                // true, and the body is kept in Content for the caller's message.
                if (response.ErrorException == null)
                {
                    if (response.Data.naoExisteMovimento || string.IsNullOrEmpty(response.Data.arquivoUrl))
                    {
                        response.Data = new RetornoDaConsultaApi { arquivoUrl = string.Empty, naoExisteMovimento = true, Content = response.Content};
                    }

                    return response.Data;
                }

                // Data that came with a transport or parse error is wrapped, keeping the original
                // exception as inner.
                throw new ApplicationException("Erro ao executar operação no servidor. [" + response.ErrorException.Message + "]", response.ErrorException);
            }
            catch (Exception e)
            {
                // Every failure, including the exceptions thrown above, is logged here. It is then
                // rethrown with throw; so the original stack trace is kept.
                _log.Error(e.Message, e);

                throw;
            }
        }

        public string ObterDiretorioMes()
        {
            // Gives the last two digits of the year and the month padded to two digits, so month 3
            // becomes "03". The result is _caminho, then year, then month.
            var ano = _data.Year.To<string>().Substring(2);
            var mes = _data.Month.To<string>();

            if (mes.Length == 1)
            {
                mes = "0" + mes;
            }

            return Path.Combine(_caminho, ano, mes);
        }

        public string ObterDiretorioAno()
        {
            // Same two-digit year as ObterDiretorioMes, without the month level.
            var ano = _data.Year.To<string>().Substring(2);

            return Path.Combine(_caminho, ano);
        }

        public string DownLoadDoMovimento(string codigohash)
        {
            // Uses the file host instead of the API host, with no authentication and no bearer
            // token.
            var client = new RestClient();
            client.BaseUrl = new Uri(_baseUrlDownload);

            var request = new RestRequest($"/notas/{codigohash}", Method.GET);

            var fileBytes = client.DownloadData(request);

            // The zip goes directly into _caminho, not the year or month folders, named with the
            // company and the local time to the second. Two downloads for the same company within
            // one second get the same name, and File.WriteAllBytes replaces the first.
            var fileName = Path.Combine(_caminho, $"{_empresa}_{DateTime.Now:dd_MM_yyyy_HH_mm_ss}.zip");

            File.WriteAllBytes(fileName, fileBytes);

            return fileName;
        }

        /// <summary>
        /// Returns the piece after the first "notas/" up to any later one, so a URL ending in
        /// "/notas/abc123" gives "abc123". A URL without that segment has no element 1, and the
        /// indexing throws.
        /// </summary>
        private string ObterHashDoArquivo(string arquivoUrl)
        {
            return arquivoUrl.Split(new[] { "notas/" }, StringSplitOptions.None)[1];
        }

        /// <summary>
        /// Generic form of ExecuteUrl for callers with their own request and result type. It shares
        /// the authentication, headers, logging and error handling. A no-notes reply yields a new
        /// empty T, and a deserialized result is returned as is, without the URL normalization.
        /// </summary>
        public T Execute<T>(IRestRequest request) where T : new()
        {
            try
            {
                AutenticarUsuari();

                var client = new RestClient();
                client.BaseUrl = new Uri(_baseUrl);

                request.AddParameter("Authorization", $"Bearer {_token}", ParameterType.HttpHeader);
                request.AddParameter("Content-Type", "application/json", ParameterType.HttpHeader);
                request.AddParameter("Accept", "*/*", ParameterType.HttpHeader);

                LogRequest(request);

                var response = client.Execute<T>(request);

                LogResponse(response);

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LimparAuthenticate();
                }

                if (IsError(response.StatusCode))
                {
                    throw new Exception($"Erro ao executar operação no servidor. [Status:{response.StatusCode}:{response.StatusCode.To<int>()}] [{response.Content}]");
                }

                if (response.Data == null)
                {
                    if (response.Content.Contains("foram encontradas notas."))
                    {
                        return response.Data = new T();
                    }
                    else throw new Exception($"Erro ao executar operação no servidor. [Status:{response.StatusCode}:{response.StatusCode.To<int>()}] [{response.Content}]");
                }

                if (response.ErrorException == null)
                {
                    return response.Data;
                }

                throw new ApplicationException("Erro ao executar operação no servidor. [" + response.ErrorException.Message + "]", response.ErrorException);
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);

                throw;
            }
        }

        /// <summary>
        /// Reuses the cached token until it is blank or older than three minutes.
        /// </summary>
        private void AutenticarUsuari()
        {
            if (string.IsNullOrWhiteSpace(_token) || TempoExpirado())
            {
                Autenticar();
            }
        }

        private void Autenticar()
        {
            // The user name picks the authentication host. The stored password value is sent as
            // the client__id parameter of a GET with response_type token.
            var client = new RestClient(string.Format(EnderecoDaAutenticacao, _usuario));

            var request = new RestRequest("/oauth/authenticate", Method.GET)
            {
                RequestFormat = DataFormat.Json,
                JsonSerializer = new JsonSerializer()
            };

            request.AddParameter("response_type", "token");
            request.AddParameter("client__id", _senha);

            var response = client.Get<RetornoDaAutenticacao>(request);

            // Only a 200 stores the token and restarts the three-minute window. Any other status
            // throws, with the server's Message and Error when the body deserialized, or the
            // transport error and raw content when it did not.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                _token = response.Data.access_token;
                _horaDaAuthenticacao = DateTime.Now;
            }
            else
            {
                if (response.Data == null) throw new Exception("Não foi possível autenticar o usuário, verifique os dados de autorização da API.\n" + response.ErrorException?.Message + "\n" + response.Content);
                throw new Exception(response.Data.Message + "\nError: " + response.Data.Error);
            }
        }

        private void LogResponse(IRestResponse response)
        {
            _log.Debug($"{response.StatusCode}-{response.StatusDescription}\n{response.Content}");
        }

        /// <summary>
        /// Blanking the token and resetting the time to MinValue makes both checks in
        /// AutenticarUsuari force a new authentication.
        /// </summary>
        private void LimparAuthenticate()
        {
            _token = string.Empty;
            _horaDaAuthenticacao = DateTime.MinValue;
        }

        private bool TempoExpirado()
        {
            // Example: authenticated at 10:00:00 and called at 10:03:30 gives 3.5 minutes, which
            // is over 3, so the token is refreshed; at 10:02:59 it is reused. Both sides use local
            // time.
            return DateTime.Now.Subtract(_horaDaAuthenticacao).TotalMinutes > 3;
        }

        private void LogRequest(IRestRequest request)
        {
            // Each parameter becomes a "name = value" line, with the Authorization value replaced
            // by asterisks. The host logged is always _baseUrl.
            var join = string.Join("\n", request.Parameters.Select(x => $"{x.Name} = {(x.Name == "Authorization" ? "***" : x.Value)}"));
            _log.Debug($"{request.Method} {_baseUrl} {request.Resource}\n{join}");
        }

        private bool IsError(HttpStatusCode responseStatusCode)
        {
            // The listed client errors are 400 to 417 and 422, and the server errors are 500 to
            // 505. Every other code returns false, including 2xx, 3xx, 418 to 421 and 429.
            switch ((int) responseStatusCode)
            {
                case 400:
                case 401:
                case 402:
                case 403:
                case 404:
                case 405:
                case 406:
                case 407:
                case 408:
                case 409:
                case 410:
                case 411:
                case 412:
                case 413:
                case 414:
                case 415:
                case 416:
                case 417:
                case 422:
                case 500:
                case 501:
                case 502:
                case 503:
                case 504:
                case 505:
                    return true;
            }

            return false;
        }
    }
}
