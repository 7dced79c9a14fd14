// Substituto pequeno do OpenPop.NET (OpenPop.Mime.MessagePart), escrito a partir do que
// GaldeZa.Comum.Email.Conversor faz: uma parte de mensagem (um anexo) com os seus cabeçalhos e o
// corpo, decodificado pelo MimeKit segundo o Content-Transfer-Encoding.
using System.IO;
using MimeKit;
using OpenPop.Mime.Header;

namespace OpenPop.Mime
{
    public class MessagePart
    {
        internal MessagePart(byte[] rawBody, MessageHeader headers, IParsingErrorHandler parsingErrorHandler)
        {
            Headers = headers;
            using (var decodificado = new MemoryStream())
            {
                new MimeContent(new MemoryStream(rawBody ?? new byte[0]), headers.ContentTransferEncoding).DecodeTo(decodificado);
                Body = decodificado.ToArray();
            }
        }

        public MessageHeader Headers { get; }

        public ContentType ContentType => Headers.ContentType;

        /// <summary>O corpo já decodificado (os bytes do anexo).</summary>
        public byte[] Body { get; }

        /// <summary>O nome do arquivo, do Content-Disposition ou do Content-Type; "(no name)" sem nenhum.</summary>
        public string FileName => Headers.ContentDisposition?.FileName ?? ContentType.Name ?? "(no name)";
    }
}
