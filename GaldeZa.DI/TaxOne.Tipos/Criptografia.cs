using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TaxOne.Tipos
{
    /// <summary>
    /// Cifra um texto (a senha do certificado) com uma chave de texto: AES, chave e vetor tirados da
    /// chave por PBKDF2; o resultado vai em Base64. Texto nulo ou vazio passa como está.
    /// </summary>
    public static class Criptografia
    {
        private static readonly byte[] Sal = Encoding.UTF8.GetBytes("GaldeZa.TaxOne.Tipos");

        public static string Encrypt(this string texto, string chave)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;
            using (var aes = CriarAes(chave))
            using (var saida = new MemoryStream())
            {
                using (var cifra = new CryptoStream(saida, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(texto);
                    cifra.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(saida.ToArray());
            }
        }

        public static string Decrypt(this string cifrado, string chave)
        {
            if (string.IsNullOrEmpty(cifrado))
                return cifrado;
            using (var aes = CriarAes(chave))
            using (var decifrador = aes.CreateDecryptor())
            {
                var bytes = Convert.FromBase64String(cifrado);
                return Encoding.UTF8.GetString(decifrador.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static Aes CriarAes(string chave)
        {
            var derivada = new Rfc2898DeriveBytes(chave ?? string.Empty, Sal, 10000);
            var aes = Aes.Create();
            aes.Key = derivada.GetBytes(32);
            aes.IV = derivada.GetBytes(16);
            return aes;
        }
    }
}
