// Substituto pequeno do OpenPop.NET (OpenPop.Mime.Header.MessageHeader), escrito a partir do que
// GaldeZa.Comum.Email.Conversor faz: guarda os cabeçalhos de uma parte MIME que o Conversor lhe dá
// pelo construtor não público e entende Content-Type, Content-Disposition e
// Content-Transfer-Encoding com o MimeKit.
using System.Collections.Specialized;
using MimeKit;
using MimeKit.Utils;

namespace OpenPop.Mime.Header
{
    public class MessageHeader
    {
        internal MessageHeader(NameValueCollection headers, IParsingErrorHandler parsingErrorHandler)
        {
            Headers = headers;
            ContentType = new ContentType("text", "plain");
            ContentTransferEncoding = ContentEncoding.SevenBit;

            foreach (string nome in headers.AllKeys)
            {
                var valor = headers[nome]?.Trim();
                switch (nome?.ToLowerInvariant())
                {
                    case "content-type":
                        if (ContentType.TryParse(valor, out var tipo))
                            ContentType = tipo;
                        else
                            parsingErrorHandler?.HandleParsingError($"Content-Type inválido: {valor}");
                        break;
                    case "content-disposition":
                        if (ContentDisposition.TryParse(valor, out var disposicao))
                            ContentDisposition = disposicao;
                        else
                            parsingErrorHandler?.HandleParsingError($"Content-Disposition inválido: {valor}");
                        break;
                    case "content-transfer-encoding":
                        if (MimeUtils.TryParse(valor, out ContentEncoding codificacao))
                            ContentTransferEncoding = codificacao;
                        else
                            parsingErrorHandler?.HandleParsingError($"Content-Transfer-Encoding inválido: {valor}");
                        break;
                }
            }
        }

        /// <summary>Todos os cabeçalhos, como vieram.</summary>
        public NameValueCollection Headers { get; }

        /// <summary>
        /// This is MimeKit's ContentType, parsed by MimeKit, while OpenPop's MessageHeader exposes
        /// a System.Net.Mime.ContentType.
        /// </summary>
        public ContentType ContentType { get; }

        public ContentDisposition ContentDisposition { get; }

        public ContentEncoding ContentTransferEncoding { get; }
    }
}
