/*
 * Encrypts and decrypts packet bodies in place with Rijndael in CBC mode with PKCS7 padding,
 * leaving the first 4 bytes of each packet untouched. Both key and IV come from seeds passed to
 * SetEncryptKey, and each seed is hashed by GetEncryptKey. Every Encrypt or Decrypt call builds a
 * fresh transform from the current key and IV. SetEncryptKey therefore has to run with the peer's
 * seeds before packets from that peer can be decrypted.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace DS_ServerClient
{
    public class PacketEncrypt
    {
        public PacketEncrypt()
        {
            InitializeRijndael();
        }

        RijndaelManaged rijndael = new RijndaelManaged();
        private void InitializeRijndael()
        {
            rijndael.KeySize = 256;
            rijndael.BlockSize = 128;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
        }

        public void SetEncryptKey(byte[] key, byte[] iv)
        {
            rijndael.Key = GetEncryptKey(key);
            rijndael.IV = GetEncryptKey(iv);
        }

        /// <summary>
        /// Decrypts length - 4 bytes that start 4 bytes after offSet and writes the plaintext back
        /// at the same position. Padding makes the plaintext shorter than the cipher, so bytes past
        /// the end of the plaintext keep their cipher values.
        /// </summary>
        public void Decrypt(ref byte[] cipher, int offSet, int length)
        {
            ICryptoTransform transform = rijndael.CreateDecryptor();
            byte[] decryptData = transform.TransformFinalBlock(cipher, offSet + 4, length - 4);
            Array.Copy(decryptData, 0, cipher, (offSet + 4), decryptData.Length);//파라메터 offset 말고 size가 들어간다.
        }

        /// <summary>
        /// 암호화된 버퍼를 반환
        /// </summary>
        public void Encrypt(ref byte[] originalCipher, int length, ref int size)
        {
            // Encrypts length bytes starting at index 4, overwrites them from index 4 with the
            // cipher and returns its length in size. PKCS7 always adds 1 to 16 bytes, so 20 input
            // bytes become 32 and the buffer needs at least 36 bytes.
            ICryptoTransform transform = rijndael.CreateEncryptor();
            byte[] encryptData = transform.TransformFinalBlock(originalCipher, 4, length);
            size = encryptData.Length;
            Array.Copy(encryptData, 0, originalCipher, 4, encryptData.Length);
        }

        /// <summary>
        /// Hashes the seed with SHA-1 and Base64-encodes the first 12 of the 20 hash bytes. That
        /// gives 16 ASCII characters with no padding, so the result is 16 bytes and fits the
        /// 128-bit IV.
        /// </summary>
        public byte[] GetEncryptKey(byte[] seed)
        {
            System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            var result = sha1.ComputeHash(seed);
            var sKey = Convert.ToBase64String(result, 0, 12);
            var encryptionKey = Encoding.UTF8.GetBytes(sKey);
            return encryptionKey;
        }
    }
}
