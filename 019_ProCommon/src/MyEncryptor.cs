using System.Security.Cryptography;
using System.Text;

namespace Pro.Common
{
    /// <summary>
    /// The program's ciphers, one per use, each with a key of its own: Local (data kept on this machine), ServerApi
    /// and Deploy (requests to the maker's services), Miredor (account passwords handed to the bidding service),
    /// AccPwd (remembered sign-in passwords). The static members use Local.
    /// </summary>
    public static class MyEncryptor
    {
        public static readonly MyCryptographyInterface Local = new AesTextCipher("Local");
        public static readonly MyCryptographyInterface ServerApi = new AesTextCipher("ServerApi");
        public static readonly MyCryptographyInterface Deploy = new AesTextCipher("Deploy");
        public static readonly MyCryptographyInterface Miredor = new AesTextCipher("Miredor");
        public static readonly MyCryptographyInterface AccPwd = new AesTextCipher("AccPwd");

        public static string AdvKeyEncrypt(string text, long id) => Local.AdvKeyEncrypt(text, id);

        public static string AdvKeyDecryption(string text, long id) => Local.AdvKeyDecryption(text, id);

        /// <summary>
        /// Encryption bound to id under a key made of keyA and keyB (as a service hands them out).
        /// </summary>
        public static string AdvKeyEncrypt(string text, string keyA, string keyB, long id) =>
            new AesTextCipher("Keys/" + keyA + "/" + keyB).AdvKeyEncrypt(text, id);

        public static string MyDecryption(string text) => Local.MyDecryption(text);

        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes as 32 lower-case hex digits.
        /// </summary>
        public static string MD5Encrypt(string text) => Local.MD5Encrypt(text);

        /// <summary>
        /// AES-256-CBC with a random IV; the result is the hex digits of IV and cipher text.
        /// </summary>
        private sealed class AesTextCipher : MyCryptographyInterface
        {
            private readonly string _name;

            public AesTextCipher(string name)
            {
                _name = name;
            }

            public string MyEncryption(string text) => Encrypt(text, Key(string.Empty));

            public string MyDecryption(string text) => Decrypt(text, Key(string.Empty));

            public string AdvKeyEncrypt(string text, long id) => Encrypt(text, Key(id.ToString()));

            public string AdvKeyDecryption(string text, long id) => Decrypt(text, Key(id.ToString()));

            public string MD5Encrypt(string text) =>
                Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty)));

            private byte[] Key(string salt) => SHA256.HashData(Encoding.UTF8.GetBytes("Pro.Common.MyEncryptor/" + _name + "/" + salt));

            private static string Encrypt(string text, byte[] key)
            {
                using var aes = Aes.Create();
                aes.Key = key;
                aes.GenerateIV();
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? string.Empty), aes.IV);
                return Convert.ToHexStringLower(aes.IV) + Convert.ToHexStringLower(cipher);
            }

            private static string Decrypt(string text, byte[] key)
            {
                try
                {
                    var bytes = Convert.FromHexString(text ?? string.Empty);
                    if (bytes.Length < 32)
                    {
                        return string.Empty;
                    }

                    using var aes = Aes.Create();
                    aes.Key = key;
                    var plain = aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16));
                    return Encoding.UTF8.GetString(plain);
                }
                catch (Exception e) when (e is FormatException or CryptographicException)
                {
                    return string.Empty;
                }
            }
        }
    }
}
