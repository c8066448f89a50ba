// Stand-in for eco.security.cryptography.blowfish.BlowfishSimple (outside code, not served).
// The Blowfish cipher work is handed on to BouncyCastle.Cryptography. Own format: Base64 of an
// 8-byte random IV followed by the Blowfish-CBC (PKCS7) cipher text of the UTF-8 string; the key
// is the SHA-1 of the UTF-8 key string, so any key is accepted.
using System;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace eco.security.cryptography.blowfish
{
    public class BlowfishSimple
    {
        private byte[] key;

        public BlowfishSimple(string keyString)
        {
            using (var sha = SHA1.Create())
                key = sha.ComputeHash(Encoding.UTF8.GetBytes(keyString ?? ""));
        }

        public string Encrypt(string plainText)
        {
            var iv = new byte[8];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(iv);
            byte[] body = Run(true, iv, Encoding.UTF8.GetBytes(plainText));
            var all = new byte[iv.Length + body.Length];
            iv.CopyTo(all, 0);
            body.CopyTo(all, iv.Length);
            return Convert.ToBase64String(all);
        }

        public string Decrypt(string cipherText)
        {
            byte[] all = Convert.FromBase64String(cipherText);
            if (all.Length < 16)
                throw new ArgumentException("not a Blowfish cipher text");
            var iv = new byte[8];
            Array.Copy(all, iv, 8);
            var body = new byte[all.Length - 8];
            Array.Copy(all, 8, body, 0, body.Length);
            return new UTF8Encoding(false, true).GetString(Run(false, iv, body));
        }

        public void Burn()
        {
            Array.Clear(key, 0, key.Length);
        }

        private byte[] Run(bool encrypt, byte[] iv, byte[] input)
        {
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new BlowfishEngine()), new Pkcs7Padding());
            cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(key), iv));
            return cipher.DoFinal(input);
        }
    }
}
