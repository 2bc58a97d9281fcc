/*
 * Turns text into its UTF-16 little-endian bytes and writes one table character per byte, so the
 * output has twice as many chars as the input.
 */
using System.Text;

public class Encrypter
{
    public static string Encrypt(string text)
    {
        StringBuilder sb = new StringBuilder();
        byte[] textBytes = Encoding.Unicode.GetBytes(text);
        for (int i = 0; i < textBytes.Length; i++)
        {
            sb.Append(EncryptData.gate.GetEncryptedByte(textBytes[i]));
        }
        return sb.ToString();
    }
}
