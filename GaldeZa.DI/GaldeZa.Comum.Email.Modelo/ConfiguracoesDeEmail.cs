/*
 * Carries every setting that one send or mailbox read needs: the provider choice, OAuth2 client
 * credentials and refresh token, server host and port, sender account, recipients, content and
 * attachment paths, plus the read cursor (SeenUids with a per-call cap).
 */
using System.Collections.Generic;

namespace GaldeZa.Comum.Email.Modelo
{
    public class ConfiguracoesDeEmail
    {
        public ProvedorDeEmailEnum Provedor { get; set; }

		/// <summary>
		/// Caso seja conta pessoal (Consumidor) use o <b>common</b> caso contrário (Corporativo) use o ID do tennat
		/// </summary>
		public string TenantId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string EnderecoSmtp { get; set; }
        public bool MailSmtpSslEnabled { get; set; }
        public int PortaSmtp { get; set; }
        public string Remetente { get; set; }
        public string SenhaEmail { get; set; }
        public Dictionary<string, string> Destinatarios { get; set; }
        public Dictionary<string, string>? DestinatariosCopia { get; set; }
        public string Assunto { get; set; }
        public string Body { get; set; }
        public List<string>? Anexos { get; set; }
        /// <summary>
        /// Holds the UIDs already read, as strings; the mailbox reader appends to this list, so
        /// keeping the same object is what lets a later call skip those messages.
        /// </summary>
        public List<string> SeenUids { get; set; }
        public int MaxRegistroEmail { get; set; }
        public string RefreshToken { get; set; }
    }
}
