// Parte dos substitutos dos servidores de e-mail (ver ServidoresDeEmail): o que o SMTP, o IMAP e o
// endereço de token têm em comum, um servidor TCP em 127.0.0.1 que lê e escreve linhas.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace MailServers
{
    internal abstract class ServidorTcp : IDisposable
    {
        private readonly TcpListener _ouvinte = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<TcpClient> _clientes = new List<TcpClient>();

        protected ServidorTcp()
        {
            _ouvinte.Start();
            Porta = ((IPEndPoint)_ouvinte.LocalEndpoint).Port;
            Task.Run(Aceitar);
        }

        public int Porta { get; }

        private async Task Aceitar()
        {
            while (true)
            {
                TcpClient cliente;
                try
                {
                    cliente = await _ouvinte.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                lock (_clientes)
                    _clientes.Add(cliente);
                _ = Task.Run(() =>
                {
                    try
                    {
                        using (cliente)
                            Atender(new Conexao(cliente.GetStream()));
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is AuthenticationException)
                    {
                    }
                });
            }
        }

        protected abstract void Atender(Conexao conexao);

        public void Dispose()
        {
            _ouvinte.Stop();
            lock (_clientes)
                _clientes.ForEach(c => c.Close());
        }
    }

    internal sealed class Conexao
    {
        private Stream _fluxo;
        private readonly byte[] _buffer = new byte[8192];
        private int _inicio, _fim;

        public Conexao(Stream fluxo)
        {
            _fluxo = fluxo;
        }

        public void Tls(X509Certificate2 certificado)
        {
            var ssl = new SslStream(_fluxo, false);
            // o SmtpClient do .NET Framework (SendMailService), no Mono, negocia o TLS 1.0; o MailKit, o 1.2
            ssl.AuthenticateAsServer(certificado, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
            _fluxo = ssl;
            _inicio = _fim = 0;
        }

        /// <summary>Uma linha sem o CRLF; null quando o cliente fecha.</summary>
        public byte[] LerBytes()
        {
            var linha = new MemoryStream();
            while (true)
            {
                if (_inicio == _fim)
                {
                    _fim = _fluxo.Read(_buffer, 0, _buffer.Length);
                    _inicio = 0;
                    if (_fim == 0)
                        return linha.Length > 0 ? linha.ToArray() : null;
                }
                var b = _buffer[_inicio++];
                if (b == '\n')
                {
                    var bytes = linha.ToArray();
                    return bytes.Length > 0 && bytes[bytes.Length - 1] == '\r' ? SubArray(bytes, bytes.Length - 1) : bytes;
                }
                linha.WriteByte(b);
            }
        }

        public byte[] LerExatos(int quantos)
        {
            var dados = new byte[quantos];
            for (int lidos = 0; lidos < quantos; lidos++)
            {
                if (_inicio == _fim)
                {
                    _fim = _fluxo.Read(_buffer, 0, _buffer.Length);
                    _inicio = 0;
                    if (_fim == 0)
                        throw new IOException("O cliente fechou a conexão.");
                }
                dados[lidos] = _buffer[_inicio++];
            }
            return dados;
        }

        public string Ler()
        {
            var bytes = LerBytes();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public void Escrever(string linha) => Escrever(Encoding.UTF8.GetBytes(linha + "\r\n"));

        public void Escrever(byte[] dados)
        {
            _fluxo.Write(dados, 0, dados.Length);
            _fluxo.Flush();
        }

        private static byte[] SubArray(byte[] bytes, int tamanho)
        {
            var r = new byte[tamanho];
            Array.Copy(bytes, r, tamanho);
            return r;
        }
    }
}
