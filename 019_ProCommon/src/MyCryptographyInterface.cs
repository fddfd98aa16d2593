namespace Pro.Common
{
    /// <summary>
    /// A text cipher of <see cref="MyEncryptor"/>: plain encryption (MyEncryption), encryption bound to a number such
    /// as a request's timestamp (AdvKeyEncrypt), and their reverses, which give "" for text they cannot read.
    /// </summary>
    public interface MyCryptographyInterface
    {
        string MyEncryption(string text);

        string MyDecryption(string text);

        string AdvKeyEncrypt(string text, long id);

        string AdvKeyDecryption(string text, long id);

        string MD5Encrypt(string text);
    }
}
