/*
 * Turns save text into Base64 AES ciphertext and back, using ECB mode with PKCS7 padding. Both
 * directions build the cipher from the same UTF-8 key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 存档加密: AES (ECB, PKCS7), 密文为Base64文本
/// </summary>
public class SecurityHelper
{
    public static string AESEncrypt(string text, string key)
    {
        using (Aes aes = CreateAes(key))
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.EncryptEcb(data, PaddingMode.PKCS7));
        }
    }

    public static string AESDecrypt(string text, string key)
    {
        using (Aes aes = CreateAes(key))
        {
            // Input that is not valid Base64 throws before any decryption happens.
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(aes.DecryptEcb(data, PaddingMode.PKCS7));
        }
    }

    private static Aes CreateAes(string key)
    {
        Aes aes = Aes.Create();
        // The key must encode to 16, 24 or 32 UTF-8 bytes, or setting Key throws; 32 bytes gives
        // AES-256.
        aes.Key = Encoding.UTF8.GetBytes(key);
        return aes;
    }
}
