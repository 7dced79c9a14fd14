/*
 * Runs the OAuth2 mail service against local substitute SMTP, IMAP and token servers that a shared
 * fixture starts once for the test class. The fixture creates a self-signed certificate, makes the
 * process-wide validation callback accept only that certificate, and points the token endpoints of
 * both providers at the local server. `Dispose` stops the servers and resets the callback. `Envio`
 * builds the settings for sending through the SMTP port, and `Leitura` builds the settings for
 * reading a mailbox through the IMAP port. Each test sends first and then reads the messages back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using GaldeZa.Comum.Email;
using GaldeZa.Comum.Email.Modelo;
using GaldeZa.Comum.Email.ProvedoresOAuth2;
using MailServers;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>Os servidores substitutos de stubs/MailServers, com um certificado que o teste cria e em que confia.</summary>
    public sealed class ServidoresDeEmailFixture : IDisposable
    {
        public const string RefreshToken = "refresh-da-conta";

        public ServidoresDeEmailFixture()
        {
            var certificado = Certificado.CriarAutoAssinado();
            // The callback compares thumbprints, so for the whole process any other certificate
            // fails while the fixture lives.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => new X509Certificate2(c).Thumbprint == certificado.Thumbprint;
            Servidores = new ServidoresDeEmail(RefreshToken, certificado);
            // These endpoints are static, so every provider instance created afterwards asks the
            // local token server.
            ProvedorGmaiOAuth2.EnderecoDoToken = Servidores.EnderecoDoToken;
            ProvedorMicrosoftAuth2.EnderecoDoToken = Servidores.EnderecoDoToken;
        }

        public ServidoresDeEmail Servidores { get; }

        public void Dispose()
        {
            Servidores.Dispose();
            // Setting the callback to null returns certificate checks to the default.
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }

    public class EmailTests : IClassFixture<ServidoresDeEmailFixture>
    {
        private readonly ServidoresDeEmail _servidores;
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own service.
        /// </summary>
        private readonly ServicoDeEnvioDeEmailOAuth2 _servico = new ServicoDeEnvioDeEmailOAuth2();

        public EmailTests(ServidoresDeEmailFixture fixture)
        {
            _servidores = fixture.Servidores;
        }

        /// <summary>
        /// Each recipient address is also used as its own display name.
        /// </summary>
        private ConfiguracoesDeEmail Envio(string remetente, string anexo, params string[] destinatarios) => new ConfiguracoesDeEmail
        {
            Provedor = ProvedorDeEmailEnum.GoogleOAuth2,
            ClientId = "cliente",
            ClientSecret = "segredo",
            RefreshToken = ServidoresDeEmailFixture.RefreshToken,
            EnderecoSmtp = _servidores.Host,
            PortaSmtp = _servidores.PortaSmtp,
            Remetente = remetente,
            Destinatarios = destinatarios.ToDictionary(d => d, d => d),
            Assunto = "Arquivo SPED",
            Body = "<p>Segue o arquivo.</p>",
            Anexos = new List<string> { anexo }
        };

        /// <summary>
        /// The SMTP host and port fields carry the IMAP address here. `SeenUids` starts empty, so a
        /// new configuration sees every message in the mailbox.
        /// </summary>
        private ConfiguracoesDeEmail Leitura(string caixa) => new ConfiguracoesDeEmail
        {
            Provedor = ProvedorDeEmailEnum.OutlookOAuth2,
            TenantId = "common",
            RefreshToken = ServidoresDeEmailFixture.RefreshToken,
            EnderecoSmtp = _servidores.Host,
            PortaSmtp = _servidores.PortaImap,
            Remetente = caixa,
            SeenUids = new List<string>(),
            MaxRegistroEmail = 50
        };

        private static string Anexo(string nome, byte[] conteudo)
        {
            // The fixed name means a file of the same name is overwritten, so each test writes its
            // own content first.
            var caminho = Path.Combine(Path.GetTempPath(), nome);
            File.WriteAllBytes(caminho, conteudo);
            return caminho;
        }

        [Fact]
        public async Task Mensagem_a_dois_destinatarios_com_copia_e_anexo_chega_inteira()
        {
            var conteudo = new byte[] { 0x7C, 0x30, 0x30, 0x30, 0x30, 0x7C, 0x00, 0xFF, 0xC3, 0xA7 };
            var configuracoes = Envio("fiscal@empresa.com.br", Anexo("EFD_Contribuicoes.txt", conteudo), "contador@escritorio.com.br", "diretoria@empresa.com.br");
            configuracoes.DestinatariosCopia = new Dictionary<string, string> { ["arquivo@empresa.com.br"] = "Arquivo" };

            await _servico.EnviarEmail(configuracoes);

            foreach (var caixa in new[] { "contador@escritorio.com.br", "diretoria@empresa.com.br", "arquivo@empresa.com.br" })
            {
                var leitura = Leitura(caixa);
                // The overload given a provider and a token returns whole messages, and each
                // mailbox is expected to hold exactly one.
                var mensagem = Assert.Single(_servico.ObterMensagens(new ProvedorMicrosoftAuth2(leitura), leitura, new ProvedorMicrosoftAuth2(leitura).ObterAccesToken()));
                Assert.Equal("Arquivo SPED", mensagem.Subject);
                Assert.Equal("fiscal@empresa.com.br", mensagem.From.Mailboxes.Single().Address);
                Assert.Equal(new[] { "contador@escritorio.com.br", "diretoria@empresa.com.br" }, mensagem.To.Mailboxes.Select(m => m.Address));
                Assert.Equal("arquivo@empresa.com.br", mensagem.Cc.Mailboxes.Single().Address);
                Assert.Equal("<p>Segue o arquivo.</p>", mensagem.HtmlBody);

                // A new `Leitura` has an empty `SeenUids`, so the message read above is read
                // again, this time as its attachment.
                var anexo = Assert.Single(_servico.ObterMensagens(Leitura(caixa)));
                Assert.Equal("EFD_Contribuicoes.txt", anexo.FileName);
                // The attachment must come back byte for byte.
                Assert.Equal(conteudo, anexo.Body);
            }
        }

        [Fact]
        public async Task Mensagens_nao_vistas_sao_lidas_uma_vez()
        {
            await _servico.EnviarEmail(Envio("fiscal@empresa.com.br", Anexo("GIA.prn", new byte[] { 1, 2, 3 }), "recepcao@empresa.com.br"));
            await _servico.EnviarEmail(Envio("fiscal@empresa.com.br", Anexo("DIME.txt", new byte[] { 4, 5 }), "recepcao@empresa.com.br"));
            var leitura = Leitura("recepcao@empresa.com.br");

            // The same settings object is passed twice, so the UIDs recorded by the first call
            // filter out everything in the second.
            var primeira = _servico.ObterMensagens(leitura);
            var segunda = _servico.ObterMensagens(leitura);

            Assert.Equal(new[] { "GIA.prn", "DIME.txt" }, primeira.Select(p => p.FileName));
            // The first read is expected to write both UIDs into `leitura.SeenUids`, in arrival
            // order.
            Assert.Equal(new[] { "1", "2" }, leitura.SeenUids);
            Assert.Empty(segunda);
        }

        [Fact]
        public void Provedor_desconhecido_ou_token_recusado_dao_o_seu_erro()
        {
            var smtp = Leitura("recepcao@empresa.com.br");
            // The plain SMTP provider has no reader and is expected to be refused.
            smtp.Provedor = ProvedorDeEmailEnum.Smtp;
            Assert.Equal("Provedor de e-mail não encontrado!", Assert.Throws<Exception>(() => _servico.ObterMensagens(smtp)).Message);

            var recusado = Leitura("recepcao@empresa.com.br");
            recusado.Provedor = ProvedorDeEmailEnum.GoogleOAuth2;
            // A refresh token the token server doesn't know is expected to come back as BadRequest
            // with `invalid_grant`, wrapped in the service's own message.
            recusado.RefreshToken = "revogado";
            var erro = Assert.Throws<Exception>(() => _servico.ObterMensagens(recusado));
            Assert.StartsWith("Erro ao tentar obter o token de autorização. Erro ao Obter Token. Erro: [BadRequest]", erro.Message);
            Assert.Contains("invalid_grant", erro.Message);
        }
    }
}
