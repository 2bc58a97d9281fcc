/*
 * Maps each byte value to one character and back through a 256-entry table owned by the single
 * shared instance gate.
 */
using UnityEngine;

public class EncryptData
{
    private char[] encryptBytes;
    public static readonly EncryptData gate = new EncryptData();

    private EncryptData()
    {
        encryptBytes = new char[256];
        for (int i = 0; i < encryptBytes.Length; i++)
        {
            // Byte b maps to the character with code 13376 + b, so byte 0 maps to 13376 and byte
            // 255 to 13631.
            encryptBytes[i] = (char)(13376 + i);
        }
    }

    public char GetEncryptedByte(byte b)
    {
        return encryptBytes[b];
    }

    public byte GetDecryptedByte(char c)
    {
        // Searches the table linearly; a character that is not in it logs an error and returns
        // byte 0.
        for (int i = 0; i < encryptBytes.Length; i++)
        {
            if (encryptBytes[i] == c)
            {
                return (byte)i;
            }
        }

        Debug.LogError("Encrypted Byte not found!");
        return 0;
    }
}
