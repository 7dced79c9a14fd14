/*
 * Reads mailbox attachments over IMAP and sends mail over SMTP, logging in both times with XOAUTH2
 * using an access token from the provider that the Provedor setting selects. Reading fetches
 * messages whose UIDs are not yet in SeenUids, up to a cap, records those UIDs back into the
 * settings, then flattens the attachments into OpenPop parts. Sending builds a MIME message from
 * the same settings object and delivers it. The settings-only read and SendEmailAsync set
 * ServicePointManager to TLS 1.2 for the whole process before requesting the token.
 */
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using OpenPop.Mime;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using GaldeZa.Comum.Email.Modelo;
using GaldeZa.Comum.Email.ProvedoresOAuth2;
using TaxOne.Tipos;

namespace GaldeZa.Comum.Email
{
    public class ServicoDeEnvioDeEmailOAuth2
    {

        public List<MessagePart> ObterMensagens(ConfiguracoesDeEmail configuracoesDoEmail)
        {
            // Process-wide setting: it changes the protocol for every ServicePointManager-based
            // connection, not just this one.
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            var provedor = ObterProvedor(configuracoesDoEmail);
            string accessToken = provedor.ObterAccesToken();
            List<MimeMessage> mimeMessages = ObterMensagens(provedor, configuracoesDoEmail, accessToken);
            List<MessagePart> messages = [];
            foreach (MimeMessage message in mimeMessages)
            {
                // Keeps only attachments, not message bodies; attached entities that are not a
                // MimePart, such as forwarded messages, are skipped.
                foreach (MimeEntity attachment in message.Attachments)
                {
                    if (attachment is MimePart part)
                    {
                        messages.Add(Conversor.ConvertToOpenPopMessagePart(part));
                    }
                }
            }
            return messages;
        }


        /// <summary>
        /// Metodo utilizado para obter as mensagens de e-mail
        /// </summary>
        /// <param name="provedor">Instancia do provedor de serviço</param>
        /// <param name="configuracoesDoEmail">Configurações do e-mail</param>
        /// <param name="accessToken">Código de acesso</param>
        /// <param name="cancellationToken">Evento de cancelamento da requisição</param>
        public List<MimeMessage> ObterMensagens(
            IProvedorOAuth2 provedor,
            ConfiguracoesDeEmail configuracoesDoEmail,
            string accessToken,
            CancellationToken cancellationToken = default
        )
        {
            // Conecta no IMAP via MailKit
            ImapClient imap = new ImapClient
            {
                SslProtocols = SslProtocols.Tls12
            };
            // Reuses the SMTP host and port settings as the IMAP server, with TLS from the first
            // byte (for example port 993).
            imap.Connect(configuracoesDoEmail.EnderecoSmtp, configuracoesDoEmail.PortaSmtp, SecureSocketOptions.SslOnConnect, cancellationToken);

            var saslMechanism = new SaslMechanismOAuth2(configuracoesDoEmail.Remetente, accessToken);
            imap.Authenticate(saslMechanism);

            var inbox = imap.Inbox;
            // Read-only access means fetching does not set the server's seen flag, so repeat reads
            // are avoided only through SeenUids.
            inbox.Open(FolderAccess.ReadOnly);

            List<MimeMessage> messagesWithAttachments = [];
            // Busca a UID de todos os e-mails
            var uids = inbox.Fetch(0, -1, MessageSummaryItems.UniqueId);
            // Seleciona apenas emails nao vistos ainda
            var uidsNotSeen = uids.Select(i => i.UniqueId.ToString()).Except(configuracoesDoEmail.SeenUids).Take(configuracoesDoEmail.MaxRegistroEmail).ToList();
            // Except compares UID text, drops repeats and keeps server order, then Take caps the
            // count. With UIDs 1 to 5, SeenUids {1,2} and MaxRegistroEmail 2, messages 3 and 4 are
            // read; a cap of 0 reads none. SeenUids must not be null.
            foreach (var uid in uidsNotSeen)
            {
                // Converts the UID text back to a number to download the full message.
                var message = inbox.GetMessage(new UniqueId(uid.To<uint>()));
                messagesWithAttachments.Add(message);
                // Changes the caller's settings, so a later call with the same object skips this
                // UID.
                configuracoesDoEmail.SeenUids.Add(uid);
            }
            imap.Disconnect(true);
            return messagesWithAttachments;
        }

        /// <summary>
        /// Picks the provider from the settings; an unsupported Provedor throws before any
        /// connection is made.
        /// </summary>
        public async Task EnviarEmail(ConfiguracoesDeEmail configuracoesDoEmail)
        {
            IProvedorOAuth2 provedor = ObterProvedor(configuracoesDoEmail);
            await SendEmailAsync(configuracoesDoEmail, provedor);
        }

        /// <summary>
        /// Metodo utilizado para enviar e-mail
        /// </summary>
        /// <param name="configuracoesDoEmail">Configurações do e-mail</param>
        /// <param name="provedor">Instancia do provedor de serviço</param>
        /// <param name="cancellationToken">Evento de cancelamento da requisição</param>
        public async Task SendEmailAsync(
            ConfiguracoesDeEmail configuracoesDoEmail,
            IProvedorOAuth2 provedor,
            CancellationToken cancellationToken = default
        )
        {
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The token is fetched before connecting, so a token failure never opens a socket.
            string accessToken = provedor.ObterAccesToken();
            var message = BuildMimeMessage(configuracoesDoEmail);
            var client = new SmtpClient
            {
                SslProtocols = SslProtocols.Tls12
            };
            // MailSmtpSslEnabled selects STARTTLS, an upgrade after a plain connect (for example
            // port 587). Otherwise MailKit's Auto uses implicit TLS on port 465 and opportunistic
            // STARTTLS elsewhere.
            await client.ConnectAsync(
               host: configuracoesDoEmail.EnderecoSmtp,
               port: configuracoesDoEmail.PortaSmtp,
               options: configuracoesDoEmail.MailSmtpSslEnabled ? SecureSocketOptions.StartTls : SecureSocketOptions.Auto,
               cancellationToken: cancellationToken
           );
            var saslMechanism = new SaslMechanismOAuth2(configuracoesDoEmail.Remetente, accessToken);
            await client.AuthenticateAsync(saslMechanism);
            await client.SendAsync(message);
            await client.DisconnectAsync(true);
        }

        private MimeMessage BuildMimeMessage(ConfiguracoesDeEmail configuracoesDoEmail)
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress(configuracoesDoEmail.Remetente, configuracoesDoEmail.Remetente));
            foreach (var destinatario in configuracoesDoEmail.Destinatarios)
            {
                // Only the dictionary keys are used as addresses; the values are ignored, and a
                // key that cannot be parsed throws.
                message.To.Add(MailboxAddress.Parse(destinatario.Key));
            }
            if (configuracoesDoEmail.DestinatariosCopia is not null)
            {
                foreach (var destinatarioCopia in configuracoesDoEmail.DestinatariosCopia)
                {
                    message.Cc.Add(MailboxAddress.Parse(destinatarioCopia.Key));
                }
            }
            message.Subject = configuracoesDoEmail.Assunto ?? string.Empty;
            var bodyBuilder = new BodyBuilder
            {
                HtmlBody = configuracoesDoEmail.Body
            };
            if (configuracoesDoEmail.Anexos is not null && configuracoesDoEmail.Anexos.Any())
            {
                foreach (var arquivoAnexo in configuracoesDoEmail.Anexos)
                {
                    // Each entry is a file path; the file is read from disk and its MIME type is
                    // inferred from the file name.
                    bodyBuilder.Attachments.Add(arquivoAnexo);
                }
            }
            // With attachments this yields a multipart/mixed body wrapping the HTML part.
            message.Body = bodyBuilder.ToMessageBody();
            return message;
        }

        private IProvedorOAuth2 ObterProvedor(ConfiguracoesDeEmail configuracoesDoEmail)
        {
            // Smtp, the enum default 0, has no token provider, so plain-SMTP settings throw here.
            return configuracoesDoEmail.Provedor switch
            {
                ProvedorDeEmailEnum.GoogleOAuth2 => new ProvedorGmaiOAuth2(configuracoesDoEmail),
                ProvedorDeEmailEnum.OutlookOAuth2 => new ProvedorMicrosoftAuth2(configuracoesDoEmail),
                _ => throw new Exception("Provedor de e-mail não encontrado!"),
            };
        }
    }
}
