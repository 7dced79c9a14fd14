// Parte dos substitutos dos servidores de e-mail: o certificado autoassinado de 127.0.0.1 que o
// usuário dos servidores cria, lhes dá e em que confia (o Mono não tem CertificateRequest; quem o
// monta é o BouncyCastle, que o MimeKit já traz).
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace MailServers
{
    public static class Certificado
    {
        public static X509Certificate2 CriarAutoAssinado()
        {
            var aleatorio = new SecureRandom();
            var gerador = new RsaKeyPairGenerator();
            gerador.Init(new KeyGenerationParameters(aleatorio, 2048));
            var chaves = gerador.GenerateKeyPair();
            var nome = new X509Name("CN=localhost");
            var certificado = new X509V3CertificateGenerator();
            certificado.SetSerialNumber(BigInteger.ProbablePrime(64, aleatorio));
            certificado.SetIssuerDN(nome);
            certificado.SetSubjectDN(nome);
            certificado.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificado.SetNotAfter(DateTime.UtcNow.AddDays(30));
            certificado.SetPublicKey(chaves.Public);
            certificado.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new[]
            {
                new GeneralName(GeneralName.DnsName, "localhost"),
                new GeneralName(GeneralName.IPAddress, "127.0.0.1")
            }));
            var assinado = certificado.Generate(new Asn1SignatureFactory("SHA256WITHRSA", chaves.Private, aleatorio));

            var pfx = new Pkcs12StoreBuilder().Build();
            pfx.SetKeyEntry("servidor", new AsymmetricKeyEntry(chaves.Private), new[] { new X509CertificateEntry(assinado) });
            using (var bytes = new MemoryStream())
            {
                pfx.Save(bytes, "substituto".ToCharArray(), aleatorio);
                return new X509Certificate2(bytes.ToArray(), "substituto", X509KeyStorageFlags.Exportable);
            }
        }
    }
}
