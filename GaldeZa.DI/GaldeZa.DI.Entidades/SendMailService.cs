/*
 * Builds and sends HTML e-mail over SMTP, taking the server, port, login, sender address and name,
 * optional copy address and TLS/SSL flag from an Entidade. SendTest sends a fixed test body to one
 * address. SendMail sends a caller-given subject and body to one address, wrapped in a one-entry
 * dictionary. Both use the same helpers for sender, copy, recipients and client, and rethrow any
 * failure as an Exception that keeps the original as its inner exception.
 */
namespace GaldeZa.DI.Entidades
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Mail;

    public class SendMailService
    {
        public void SendTest(Entidade entidade, string addressTo)
        {
            try
            {
                string subject = $"[Teste de Envio de E-Mail]";
                using (MailMessage message = new MailMessage())
                {
                    message.From = this.GetFrom(entidade);
                    message.Subject = subject;

                    // The copy address goes in CC before the To recipients are added.
                    this.AddCopyIfNeeded(message, entidade);
                    this.AddAddressTo(message, addressTo);

                    message.Body = this.GetHtmlBody();
                    message.IsBodyHtml = true;

                    SmtpClient smtpClient = GetSmtpClient(entidade);

                    // The TLS/SSL setting is applied here instead of in GetSmtpClient, so each
                    // send method sets it itself.
                    smtpClient.EnableSsl = entidade.UsarTLSSSL;
                    smtpClient.Send(message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao enviar o e-mail de teste: [{ex.Message}]", ex);
            }
        }

        public void SendMail(Entidade entidade, string assunto, string corpo, string emailParaTeste)
        {
            try
            {
                string subject = assunto;

                // The address is both key and value, and only the keys become recipients.
                Dictionary<string, string> emailsTo = this.GetToMails(emailParaTeste);

                using (MailMessage message = new MailMessage())
                {
                    message.From = this.GetFrom(entidade);
                    message.Subject = subject;

                    this.AddCopyIfNeeded(message, entidade);
                    this.AddAddressTo(message, emailsTo);

                    message.Body = corpo;
                    message.IsBodyHtml = true;

                    SmtpClient smtpClient = GetSmtpClient(entidade);

                    smtpClient.EnableSsl = entidade.UsarTLSSSL;
                    smtpClient.Send(message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao enviar o e-mail: [" + ex.Message + "]", ex);
            }
        }

        public string GetHtmlBody()
        {
            string body = @"
                <h2>E-mail de teste</h2>

                <h5>Esse e-mail é de envio automático, por favor não responda</h5>
            ";
            return body;
        }

        private static SmtpClient GetSmtpClient(Entidade entidade)
        {
            // int.Parse throws on a port that is not a number, for example an empty string.
            // SendTest and SendMail catch that and rethrow it with their own message.
            return new SmtpClient(entidade.EnderecoSMTPEmail, int.Parse(entidade.PortaSMTPEmail))
            {
                UseDefaultCredentials = false,
                Credentials = new NetworkCredential(
                    entidade.UsuarioEmail,
                    entidade.SenhaEmail
                )
            };
        }

        private void AddAddressTo(MailMessage message, string addressTo)
        {
            message.To.Add(addressTo);
        }

        private void AddAddressTo(MailMessage message, Dictionary<string, string> addressTo)
        {
            // Each key is added to To, so for SendMail this adds exactly one recipient.
            foreach (var email in addressTo)
            {
                message.To.Add(email.Key);
            }
        }

        private void AddCopyIfNeeded(MailMessage message, Entidade entidade)
        {
            // A null, empty or whitespace-only copy address adds no CC.
            if (!string.IsNullOrWhiteSpace(entidade.EnviarCopiaEmail))
            {
                message.CC.Add(entidade.EnviarCopiaEmail);
            }
        }

        private MailAddress GetFrom(Entidade entidade)
        {
            return GetMailAddress(entidade.EmailSMTPEmail, entidade.RazaoSocial);
        }

        private MailAddress GetMailAddress(string email, string displayName)
        {
            return new MailAddress(email, displayName);
        }
        private Dictionary<string, string> GetToMails(string emailPara)
        {
            // A null emailPara makes the dictionary initializer throw ArgumentNullException.
            return new Dictionary<string, string> { { emailPara, emailPara } };
        }
    }
}
