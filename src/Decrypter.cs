/*
 * Reverses Encrypter: each character maps back to one byte through EncryptData, and the bytes are
 * read as UTF-16 little-endian text.
 */
using System.Text;

public class Decrypter
{
    public static string Decrypt(string text)
    {
        byte[] encryptedBytes = new byte[text.Length];

        for (int i = 0; i < text.Length; i++)
        {
            encryptedBytes[i] = EncryptData.gate.GetDecryptedByte(text[i]);
        }

        return Encoding.Unicode.GetString(encryptedBytes);
    }
}
