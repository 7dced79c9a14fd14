// Substituto do STA do Banco Central (o servidor de transferência de arquivos, que não se reconstrói aqui): um endereço
// HTTP nesta máquina, o que a configuração dá ao produto, que aceita só a autorização Basic da conta. POST no endereço com
// os parâmetros do arquivo (XML Parametros) dá o protocolo (XML Resultado); PUT em {protocolo}/conteudo recebe o arquivo,
// que fica "Transmissão finalizada" (10) quando o tamanho e o hash SHA-256 conferem com os parâmetros e "Arquivo
// inconsistente" (55) quando não; GET com tipoConsulta=PROT e protocolos={protocolo} devolve o arquivo e o seu estado atual.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace BacenSta
{
    public sealed class ServidorStaBacen : IDisposable
    {
        private sealed class Arquivo
        {
            public string Documento;
            public string Nome;
            public string Hash;
            public long Tamanho;
            public byte[] Conteudo;
            public int Estado = 1;
            public string Descricao = "Protocolo gerado";
        }

        private readonly string _autorizacao;
        private readonly string _caminho;
        private readonly HttpListener _ouvinte = new HttpListener();
        private readonly ConcurrentDictionary<int, Arquivo> _arquivos = new ConcurrentDictionary<int, Arquivo>();
        /// <summary>
        /// Protocol numbers are counted in memory from this value, so the first POST gets 1001, and
        /// every file and state is gone once the process ends, unlike the real STA, which keeps
        /// them on the Central Bank's server.
        /// </summary>
        private int _ultimoProtocolo = 1000;

        /// <summary>Inicia o STA no endereço dado (http://127.0.0.1:porta/caminho); só a autorização Basic dada entra.</summary>
        public ServidorStaBacen(string endereco, string autorizacao)
        {
            var uri = new Uri(endereco);
            _caminho = uri.AbsolutePath.TrimEnd('/');
            _autorizacao = "Basic " + autorizacao;
            _ouvinte.Prefixes.Add(uri.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/");
            _ouvinte.Start();
            new Thread(Atender) { IsBackground = true }.Start();
        }

        /// <summary>O conteúdo recebido no protocolo, ou nada.</summary>
        public byte[] Conteudo(int protocolo) => _arquivos.TryGetValue(protocolo, out var arquivo) ? arquivo.Conteudo : null;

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
                    Escrever(contexto.Response, 500, Erro(500, e.Message));
                }
            }
        }

        private void Responder(HttpListenerRequest pedido, HttpListenerResponse resposta)
        {
            if (pedido.Headers["Authorization"] != _autorizacao)
            {
                Escrever(resposta, 401, Erro(401, "Credenciais inválidas."));
                return;
            }
            var resto = pedido.Url.AbsolutePath.TrimEnd('/').Substring(_caminho.Length).Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (pedido.HttpMethod == "POST" && resto.Length == 0)
            {
                XElement parametros;
                using (var leitor = new StreamReader(pedido.InputStream, Encoding.UTF8))
                    parametros = XElement.Parse(leitor.ReadToEnd());
                var protocolo = Interlocked.Increment(ref _ultimoProtocolo);
                _arquivos[protocolo] = new Arquivo
                {
                    Documento = (string)parametros.Element("IdentificadorDocumento"), Nome = (string)parametros.Element("NomeArquivo"),
                    Hash = (string)parametros.Element("Hash"), Tamanho = long.Parse((string)parametros.Element("Tamanho") ?? "0")
                };
                Escrever(resposta, 201, $"<Resultado><Protocolo>{protocolo}</Protocolo></Resultado>");
                return;
            }
            if (pedido.HttpMethod == "PUT" && resto.Length == 2 && resto[1] == "conteudo" && int.TryParse(resto[0], out var enviado) && _arquivos.TryGetValue(enviado, out var destino))
            {
                using (var conteudo = new MemoryStream())
                {
                    pedido.InputStream.CopyTo(conteudo);
                    destino.Conteudo = conteudo.ToArray();
                }
                string hash;
                using (var sha = SHA256.Create())
                    hash = string.Concat(sha.ComputeHash(destino.Conteudo).Select(b => b.ToString("x2")));
                var confere = destino.Conteudo.Length == destino.Tamanho && string.Equals(hash, destino.Hash, StringComparison.OrdinalIgnoreCase);
                destino.Estado = confere ? 10 : 55;
                destino.Descricao = confere ? "Transmissão finalizada" : "Arquivo inconsistente";
                Escrever(resposta, 200, string.Empty);
                return;
            }
            if (pedido.HttpMethod == "GET" && resto.Length == 0 && pedido.QueryString["tipoConsulta"] == "PROT"
                && int.TryParse(pedido.QueryString["protocolos"], out var consultado) && _arquivos.TryGetValue(consultado, out var arquivo))
            {
                Escrever(resposta, 200, $"<Resultado><Arquivo><Protocolo>{consultado}</Protocolo><CodigoDocumento>{SecurityElement.Escape(arquivo.Documento)}</CodigoDocumento>" +
                    $"<TamanhoArquivo>{arquivo.Conteudo?.Length ?? 0}</TamanhoArquivo><NomeArquivoOrigem>{SecurityElement.Escape(arquivo.Nome)}</NomeArquivoOrigem><Hash>{arquivo.Hash}</Hash>" +
                    $"<EstadoAtual><Codigo>{arquivo.Estado}</Codigo><Descricao>{arquivo.Descricao}</Descricao></EstadoAtual></Arquivo></Resultado>");
                return;
            }
            Escrever(resposta, 404, Erro(404, "Protocolo não encontrado."));
        }

        private static string Erro(int codigo, string descricao) => $"<Resultado><Erro><Codigo>{codigo}</Codigo><Descricao>{SecurityElement.Escape(descricao)}</Descricao></Erro></Resultado>";

        private static void Escrever(HttpListenerResponse resposta, int status, string xml)
        {
            var bytes = Encoding.UTF8.GetBytes(xml);
            resposta.StatusCode = status;
            resposta.ContentType = "application/xml; charset=utf-8";
            resposta.ContentLength64 = bytes.Length;
            resposta.OutputStream.Write(bytes, 0, bytes.Length);
            resposta.OutputStream.Close();
        }

        public void Dispose()
        {
            _ouvinte.Stop();
            _ouvinte.Close();
        }
    }
}
