/*
 * Decodes Base64 text and reads the resulting bytes as UTF-16 little-endian characters.
 */
using System;

internal class StringCodec
{
    internal static string DecodeBase64(string s)
    {
        byte[] b = System.Convert.FromBase64String(s);
        return System.Text.Encoding.Unicode.GetString(b, 0, b.Length);
    }
}
