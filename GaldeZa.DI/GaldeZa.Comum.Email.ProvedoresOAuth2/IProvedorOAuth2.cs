/*
 * Common contract: each OAuth2 provider returns a bearer access token string.
 */
using MimeKit;
using OpenPop.Mime;

namespace GaldeZa.Comum.Email.ProvedoresOAuth2
{
    public interface IProvedorOAuth2
    {
        string ObterAccesToken();
    }
}
