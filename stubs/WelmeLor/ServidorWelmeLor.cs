// Substituto do portal da WelmeLor (o servidor do PDV, que não se reconstrói aqui): um endereço HTTP em
// 127.0.0.1 que autentica a conta (GET /oauth/authenticate com o client__id dela devolve um token), responde
// à consulta das NFC-e de uma empresa num mês ou num dia (GET /public-api/xml-nfce, com o token) com o
// endereço de um arquivo compactado e entrega esse arquivo (GET /notas/{hash}): os XML guardados para a
// empresa no período e na situação pedidos, em pastas aa/mm, como o portal os entrega.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ionic.Zip;
using Newtonsoft.Json;

namespace WelmeLor
{
    public sealed class ServidorWelmeLor : IDisposable
    {
        private sealed class Nota
        {
            public string Empresa;
            public DateTime Data;
            public string Arquivo;
            public string Xml;
            public bool Cancelada;
        }

        private readonly string _clientId;
        private readonly HttpListener _ouvinte = new HttpListener();
        private readonly List<Nota> _notas = new List<Nota>();
        private readonly ConcurrentDictionary<string, bool> _tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, byte[]> _arquivos = new ConcurrentDictionary<string, byte[]>();
        private readonly Thread _atendimento;

        /// <summary>Inicia o portal numa porta livre; só o client__id dado se autentica.</summary>
        public ServidorWelmeLor(string clientId)
        {
            _clientId = clientId;
            var porta = PortaLivre();
            Endereco = $"http://127.0.0.1:{porta}";
            _ouvinte.Prefixes.Add(Endereco + "/");
            _ouvinte.Start();
            _atendimento = new Thread(Atender) { IsBackground = true };
            _atendimento.Start();
        }

        /// <summary>O endereço da API, da autenticação e dos arquivos.</summary>
        public string Endereco { get; }

        /// <summary>Guarda o XML de uma NFC-e da empresa, emitida (ou cancelada) na data.</summary>
        public void AdicionarNota(string empresa, DateTime data, string arquivo, string xml, bool cancelada = false)
        {
            lock (_notas)
                _notas.Add(new Nota { Empresa = empresa, Data = data, Arquivo = arquivo, Xml = xml, Cancelada = cancelada });
        }

        private static int PortaLivre()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var porta = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return porta;
        }

        private void Atender()
        {
            while (_ouvinte.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = _ouvinte.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Responder(contexto.Request, contexto.Response);
                }
                catch (Exception e)
                {
                    Escrever(contexto.Response, 500, Encoding.UTF8.GetBytes(e.Message), "text/plain");
                }
            }
        }

        private void Responder(HttpListenerRequest pedido, HttpListenerResponse resposta)
        {
            var caminho = pedido.Url.AbsolutePath;
            if (caminho == "/oauth/authenticate")
            {
                if (pedido.QueryString["response_type"] != "token" || pedido.QueryString["client__id"] != _clientId)
                {
                    Json(resposta, 401, new { Error = "invalid_client", Message = "Cliente não autorizado." });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                _tokens[token] = true;
                Json(resposta, 200, new { token_type = "bearer", expires_in = 300, access_token = token });
                return;
            }

            if (caminho == "/public-api/xml-nfce")
            {
                var autorizacao = pedido.Headers["Authorization"] ?? string.Empty;
                if (!autorizacao.StartsWith("Bearer ") || !_tokens.ContainsKey(autorizacao.Substring(7)))
                {
                    Json(resposta, 401, new { Error = "invalid_token", Message = "Token inválido." });
                    return;
                }
                Consultar(pedido, resposta);
                return;
            }

            if (caminho.StartsWith("/notas/") && _arquivos.TryGetValue(caminho.Substring(7), out var zip))
            {
                Escrever(resposta, 200, zip, "application/zip");
                return;
            }

            Json(resposta, 404, new { Error = "not_found", Message = "Recurso não encontrado." });
        }

        private void Consultar(HttpListenerRequest pedido, HttpListenerResponse resposta)
        {
            var consulta = pedido.QueryString;
            var porMes = consulta["anoMes"] != null;
            if (!DateTime.TryParseExact(consulta["anoMes"] ?? consulta["data"],
                    porMes ? new[] { "yyyy-MM", "yyyyMM", "MM/yyyy", "MMyyyy" } : new[] { "yyyy-MM-dd", "yyyyMMdd", "dd/MM/yyyy" },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var periodo))
            {
                Json(resposta, 400, new { Error = "invalid_request", Message = "Período inválido." });
                return;
            }
            var situacao = consulta["situacao"] ?? "0";

            List<Nota> notas;
            lock (_notas)
                notas = _notas.Where(n => n.Empresa == consulta["id"]
                                          && (porMes ? n.Data.Year == periodo.Year && n.Data.Month == periodo.Month : n.Data.Date == periodo.Date)
                                          && (situacao == "0" || (situacao == "2") == n.Cancelada)).ToList();
            if (notas.Count == 0)
            {
                Json(resposta, 200, new { naoExisteMovimento = true, arquivoUrl = string.Empty, message = "Não foram encontradas notas." });
                return;
            }

            using (var zip = new ZipFile())
            using (var memoria = new MemoryStream())
            {
                foreach (var nota in notas)
                    zip.AddEntry($"{nota.Data:yy}/{nota.Data:MM}/{nota.Arquivo}", Encoding.UTF8.GetBytes(nota.Xml));
                zip.Save(memoria);
                var hash = Guid.NewGuid().ToString("N");
                _arquivos[hash] = memoria.ToArray();
                Json(resposta, 200, new { naoExisteMovimento = false, arquivoUrl = $"{Endereco}/notas/{hash}" });
            }
        }

        private static void Json(HttpListenerResponse resposta, int status, object corpo) =>
            Escrever(resposta, status, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(corpo)), "application/json");

        private static void Escrever(HttpListenerResponse resposta, int status, byte[] corpo, string tipo)
        {
            resposta.StatusCode = status;
            resposta.ContentType = tipo;
            resposta.ContentLength64 = corpo.Length;
            resposta.OutputStream.Write(corpo, 0, corpo.Length);
            resposta.OutputStream.Close();
        }

        public void Dispose()
        {
            _ouvinte.Stop();
            _ouvinte.Close();
        }
    }
}
