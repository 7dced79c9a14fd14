// Substituto da BrasilAPI (o serviço público que dá o cadastro do CNPJ na Receita): um endereço HTTP nesta máquina, o que a
// configuração EnderecoBrasilApi dá ao produto. GET api/cnpj/v1/{cnpj} devolve o arquivo {cnpj}.json da pasta dada, os
// dados da empresa como a BrasilAPI os escreve (cnpj, razao_social, nome_fantasia, uf, ..., qsa); sem o arquivo, 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace BrasilApi
{
    public sealed class ServidorBrasilApi : IDisposable
    {
        private readonly string _pasta;
        private readonly HttpListener _ouvinte = new HttpListener();

        /// <summary>Inicia o serviço no endereço dado (http://127.0.0.1:porta/), respondendo pelos arquivos da pasta.</summary>
        public ServidorBrasilApi(string endereco, string pasta)
        {
            _pasta = pasta;
            _ouvinte.Prefixes.Add(endereco.TrimEnd('/') + "/");
            _ouvinte.Start();
            new Thread(Atender) { IsBackground = true }.Start();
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
                var partes = contexto.Request.Url.AbsolutePath.Trim('/').Split('/');
                var arquivo = partes.Length == 4 && partes[0] == "api" && partes[1] == "cnpj" && partes[2] == "v1" ? Path.Combine(_pasta, partes[3] + ".json") : null;
                var encontrado = contexto.Request.HttpMethod == "GET" && arquivo != null && File.Exists(arquivo);
                var corpo = Encoding.UTF8.GetBytes(encontrado ? File.ReadAllText(arquivo) : "{\"message\":\"CNPJ " + (partes.Length == 4 ? partes[3] : "") + " não encontrado.\",\"type\":\"not_found\"}");
                contexto.Response.StatusCode = encontrado ? 200 : 404;
                contexto.Response.ContentType = "application/json; charset=utf-8";
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
        }

        public void Dispose()
        {
            _ouvinte.Close();
        }
    }
}
