using System;
using System.Security.Cryptography;
using System.Text;

internal class StringHelper
{
    internal static string InvertChars(string value)
    {
        string text = "";
        for (int i = 0; i < value.Length; i++)
        {
            text += (char)(255 - (byte)value[i]);
        }
        return text;
    }

    internal static string DecodeBase64Unicode(string value)
    {
        byte[] array = Convert.FromBase64String(value);
        return Encoding.Unicode.GetString(array, 0, array.Length);
    }
}
