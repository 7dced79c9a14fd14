/*
 * Encrypts, decrypts and classifies stored passwords under two schemes. The older pair,
 * GetEncryptUserPassword and GetDencryptUserPassword, runs RijndaelManaged with a key and IV taken
 * as ASCII bytes of fixed strings. The newer pair, EncryptData and DecryptData, runs AES with
 * PKCS7 padding, a fixed IV and a key from DeriveKey. VerificaCriptografia decides whether text
 * counts as encrypted, and IdentificarTipoCriptografia tells the schemes apart by trial
 * decryption; this lets DescriptografarSenha read either scheme and
 * MigrarCriptografiaCasoNecessario move values to the newer one.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GaldeZa.DI.Helpers
{
    public class PasswordEncryptator
    {
        public string GetDencryptUserPassword(string password)
        {
            byte[] key = Encoding.ASCII.GetBytes("CHAVE_SECRETA");
            byte[] iv = Encoding.ASCII.GetBytes("VETOR_INICIAL_IV");

            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }
            // Text that does not pass VerificaCriptografia is taken as plain and returned
            // unchanged.
            if (VerificaCriptografia(password) == false)
            {
                return password;
            }

            var cipherText = Convert.FromBase64String(password);

            using (MemoryStream ms = new MemoryStream(cipherText))
            {
                RijndaelManaged RMCrypto = new RijndaelManaged();

                using (CryptoStream cs = new CryptoStream(ms, RMCrypto.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    // The true argument lets the reader detect a byte order mark in the decrypted
                    // bytes.
                    using (StreamReader reader = new StreamReader(cs, true))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Counts text as encrypted when it is valid Base64 and ends with '='. Base64 ends with '='
        /// only when the encoded byte count is not a multiple of 3: 16 bytes give 24 characters
        /// ending "==", while 48 bytes give 64 characters with no '='. Invalid Base64 throws, and
        /// that returns false.
        /// </summary>
        public bool VerificaCriptografia(string password)
        {
            try
            {
                Encoding.ASCII.GetBytes(password);

                Convert.FromBase64String(password);

                if (password.EndsWith("="))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string GetEncryptUserPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }

            // Input that already looks encrypted is returned as is, so a second call does not
            // encrypt the value again.
            if (VerificaCriptografia(password))
            {
                return password;
            }


            byte[] key = Encoding.ASCII.GetBytes("CHAVE_SECRETA");
            byte[] iv = Encoding.ASCII.GetBytes("VETOR_INICIAL_IV");

            var plaintextBytes = Encoding.ASCII.GetBytes(password);

            using (MemoryStream ms = new MemoryStream(plaintextBytes.Length))
            {
                RijndaelManaged RMCrypto = new RijndaelManaged();

                using (CryptoStream cs = new CryptoStream(ms, RMCrypto.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    cs.Write(plaintextBytes, 0, plaintextBytes.Length);
                    // FlushFinalBlock writes the padded last block before the buffer is read, and
                    // ToArray still works after Close has closed the MemoryStream.
                    cs.FlushFinalBlock();
                    cs.Close();

                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
        /// <summary>
        /// keySize is in bits and is divided by 8 to get the byte count, so 256 gives a 32-byte
        /// key. The same password, salt and iteration count always give the same key, which is why
        /// EncryptData and DecryptData can each derive it separately.
        /// </summary>
        public static byte[] DeriveKey(string password, byte[] salt, int keySize, int iterations = 10000)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations))
            {
                return pbkdf2.GetBytes(keySize / 8);
            }
        }
        public string EncryptData(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }

            if (VerificaCriptografia(password))
            {
                return password;
            }
            string text = password;

            byte[] keyBytes = Encoding.UTF8.GetBytes("SAL_CRIPTOGRAFIA");
            byte[] iv = Encoding.UTF8.GetBytes("VETOR_INICIAL_IV");
            byte[] key = DeriveKey("SENHA_DERIVACAO", keyBytes, 256);

            using (Aes aesManaged = Aes.Create())
            {
                aesManaged.Key = key;
                aesManaged.IV = iv;
                aesManaged.Padding = PaddingMode.PKCS7;

                ICryptoTransform encryptor = aesManaged.CreateEncryptor(aesManaged.Key, aesManaged.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter encodes the text as UTF-8. Disposing it closes the
                        // CryptoStream, which writes the final padded block, and ToArray is read
                        // only after that, so the output is complete.
                        using (StreamWriter sw = new StreamWriter(cs))
                        {
                            sw.Write(text);
                        }
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
        public string DecryptData(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }
            if (VerificaCriptografia(password) == false)
            {
                return password;
            }

            var encrypted = Convert.FromBase64String(password);

            byte[] keyBytes = Encoding.UTF8.GetBytes("SAL_CRIPTOGRAFIA");
            byte[] iv = Encoding.UTF8.GetBytes("VETOR_INICIAL_IV");
            byte[] key = DeriveKey("SENHA_DERIVACAO", keyBytes, 256);

            using (Aes aesManaged = Aes.Create())
            {
                aesManaged.Key = key;
                aesManaged.IV = iv;
                aesManaged.Padding = PaddingMode.PKCS7;

                ICryptoTransform decryptor = aesManaged.CreateDecryptor(aesManaged.Key, aesManaged.IV);

                using (MemoryStream ms = new MemoryStream(encrypted))
                {
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader sr = new StreamReader(cs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
        }
        public string MigrarCriptografiaCasoNecessario(string senha)
        {
            // Old-scheme values are decrypted and re-encrypted with the new scheme, plain values
            // are encrypted, and new-scheme values come back unchanged.
            TipoCriptografia tipo = IdentificarTipoCriptografia(senha);
            if (tipo == TipoCriptografia.MetodoAntigo)
            {
                string senhaDescriptografada = GetDencryptUserPassword(senha);
                return EncryptData(senhaDescriptografada);
            }
            else if (tipo == TipoCriptografia.Nenhuma) // Nova senha informada em texto puro
            {
                return EncryptData(senha);
            }
            return senha;
        }
        public string DescriptografarSenha(string senha)
        {
            switch (IdentificarTipoCriptografia(senha))
            {
                case TipoCriptografia.MetodoAntigo:
                    return GetDencryptUserPassword(senha);
                case TipoCriptografia.MetodoNovo:
                    return DecryptData(senha);
                default:
                    return senha;
            }
        }
        /// <summary>
        /// The old scheme is tried first, so a value is labeled MetodoNovo only when the old
        /// decryption throws, and Nenhuma when both decryptions throw. Only whether an exception
        /// occurs matters; the decrypted text is discarded.
        /// </summary>
        private TipoCriptografia IdentificarTipoCriptografia(string senha)
        {
            if (string.IsNullOrEmpty(senha))
            {
                return TipoCriptografia.Nenhuma;
            }

            if (VerificaCriptografia(senha) == false)
            {
                return TipoCriptografia.Nenhuma; // não criptografada
            }
            try
            {

                GetDencryptUserPassword(senha);
                return TipoCriptografia.MetodoAntigo;
            }
            catch
            {
                try
                {
                    DecryptData(senha);

                    return TipoCriptografia.MetodoNovo;
                }
                catch
                {
                    return TipoCriptografia.Nenhuma;
                }
            }
        }
    }
}
