// Substituto pequeno do OpenPop.NET: quem recebe os problemas achados ao ler uma parte MIME
// (o Conversor passa null: os problemas são ignorados).
namespace OpenPop.Mime
{
    public interface IParsingErrorHandler
    {
        void HandleParsingError(string mensagem);
    }
}
