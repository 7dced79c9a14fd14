/*
 * Turns a MimeKit MIME part into an OpenPop MessagePart, so code built on OpenPop types can
 * consume attachments read through MailKit. MimeKit decodes the body first, the headers are
 * copied, and the transfer encoding is rewritten to 8bit so OpenPop keeps the bytes unchanged.
 * OpenPop's header and part constructors used here are non-public, so they are reached through
 * reflection and raise MissingMethodException if they are absent.
 */
using MimeKit;
using OpenPop.Mime;
using OpenPop.Mime.Header;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace GaldeZa.Comum.Email
{
    public static class Conversor
    {

        public static MessagePart ConvertToOpenPopMessagePart(this MimeKit.MimePart mailKitPart)
        {
            byte[] decodedBytes = ExtractDecodedBodyBytes(mailKitPart);
            NameValueCollection headers = ConvertHeaders(mailKitPart.Headers);
            NormalizeHeadersForDecodedBody(headers);
            MessageHeader messageHeader = CreateMessageHeader(headers);
            return CreateMessagePart(decodedBytes, messageHeader);
        }

        private static byte[] ExtractDecodedBodyBytes(MimePart part)
        {
            using var ms = new System.IO.MemoryStream();
            // A part with no content yields an empty array rather than null.
            part.Content?.DecodeTo(ms);   // Decodifica para memória
            return ms.ToArray();
        }

        private static NameValueCollection ConvertHeaders(HeaderList mailKitHeaders)
        {
            var collection = new NameValueCollection();
            foreach (var h in mailKitHeaders)
            {
                // NameValueCollection merges repeated header names into one comma-separated value.
                collection.Add(h.Field, h.Value);
            }
            return collection;
        }

        private static void NormalizeHeadersForDecodedBody(NameValueCollection headers)
        {
            // Matches case-insensitively and collects the keys before removing them. For example,
            // a base64 part loses its base64 header and gets 8bit, so OpenPop does not decode the
            // already-decoded bytes a second time.
            var encodingKeys = headers.AllKeys
                .Where(k => k != null && k.Equals("Content-Transfer-Encoding", System.StringComparison.OrdinalIgnoreCase))
                .ToArray();

            foreach (var key in encodingKeys)
            {
                headers.Remove(key);
            }
            headers.Add("Content-Transfer-Encoding", "8bit");
        }

        private static MessageHeader CreateMessageHeader(NameValueCollection headers)
        {
            var ctor = typeof(MessageHeader).GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic,
                null,
                [typeof(NameValueCollection), typeof(IParsingErrorHandler)],
                null);

            if (ctor == null)
                throw new System.MissingMethodException("Não foi possível localizar o construtor interno de MessageHeader.");

            // Passes no parsing-error handler.
            return (MessageHeader)ctor.Invoke([headers, null]);
        }

        private static MessagePart CreateMessagePart(byte[] rawBody, MessageHeader headers)
        {
            var ctor = typeof(MessagePart).GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic,
                null,
                [typeof(byte[]), typeof(MessageHeader), typeof(IParsingErrorHandler)],
                null);

            if (ctor == null)
                throw new System.MissingMethodException("Não foi possível localizar o construtor interno de MessagePart.");

            try
            {
                return (MessagePart)ctor.Invoke([rawBody, headers, null]);
            }
            catch (TargetInvocationException tie)
            {
                throw new System.InvalidOperationException("Falha ao criar MessagePart (possível dupla decodificação). ", tie.InnerException ?? tie);
            }
        }
    }
}
