/*
 * Static string helpers: Decode reads Base64 text as UTF-16 little-endian characters, and
 * InvertChars maps each character to 255 minus its low byte.
 */
using System;
using System.Text;

internal class StringDecoder
{
    internal static void Initialize(bool enabled)
    {
    }

    internal static string InvertChars(string text)
    {
        string result = "";
        for (int index = 0; index < text.Length; ++index)
            result = result + (char)(255 - (byte)text[index]);
        return result;
    }

    internal static string Decode(string encoded)
    {
        byte[] bytes = Convert.FromBase64String(encoded);
        return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }

    internal static int GetCheckValue()
    {
        return 0;
    }

    internal static object GetState()
    {
        return null;
    }

    internal static void Check()
    {
    }
}
