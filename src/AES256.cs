using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256-CBC with PKCS7 padding, for the local save files and the server's table reply. The key
/// is the UTF-8 bytes of Mask (32 bytes), the IV the first 16 bytes of SHA-256 over the UTF-8 Key.
/// </summary>
public class AES256
{
    private byte[] m_Key = new byte[32];
    private byte[] m_IV = new byte[16];

    /// <summary>
    /// Zero-padded or cut to the 32 bytes of an AES-256 key.
    /// </summary>
    public string Mask
    {
        set
        {
            byte[] MaskBytes = Encoding.UTF8.GetBytes(value);

            m_Key = new byte[32];
            Buffer.BlockCopy(MaskBytes, 0, m_Key, 0, Math.Min(MaskBytes.Length, m_Key.Length));
        }
    }

    public string Key
    {
        set
        {
            using (SHA256 Hash = SHA256.Create())
            {
                m_IV = new byte[16];
                Buffer.BlockCopy(Hash.ComputeHash(Encoding.UTF8.GetBytes(value)), 0, m_IV, 0, m_IV.Length);
            }
        }
    }

    public byte[] AESEncrypt256(byte[] DataArray)
    {
        using (Aes _Aes = Aes.Create())
        {
            _Aes.Key = m_Key;
            return _Aes.EncryptCbc(DataArray, m_IV, PaddingMode.PKCS7);
        }
    }

    /// <summary>
    /// Data that does not decrypt gives an empty array, which the JSON reader turns into null, so
    /// the loaders see a missing value.
    /// </summary>
    public byte[] AESDecrypt256(byte[] DataArray)
    {
        using (Aes _Aes = Aes.Create())
        {
            _Aes.Key = m_Key;

            try
            {
                return _Aes.DecryptCbc(DataArray, m_IV, PaddingMode.PKCS7);
            }
            catch (CryptographicException)
            {
                return new byte[0];
            }
        }
    }
}
