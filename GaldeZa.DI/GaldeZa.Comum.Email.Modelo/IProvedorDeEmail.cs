/*
 * Declares a send contract and the provider choice; only the two OAuth2 values get a token
 * provider.
 */
using MailKit.Net.Smtp;
using MimeKit;
using System.Threading.Tasks;

namespace GaldeZa.Comum.Email.Modelo
{
    public interface IProvedorDeEmail
    {
        Task EnviarAsync();
    }

    public enum ProvedorDeEmailEnum
    {
        Smtp = 0,
        GoogleOAuth2 = 1,
        OutlookOAuth2 = 2
    }
}
