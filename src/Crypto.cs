using System;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

public class Crypto
{
    /// <summary>
    /// Matches a digit when the digit after it begins a run of one or more "000" groups followed by
    /// a non-digit, so in "12000x" it matches the "1".
    /// </summary>
    static Regex regex = new Regex(@"(\d)(?=\d(000)+[^0-9]+)");
    /// <summary>
    /// The same match as regex, with the "z" that RegularExpressionEncryption put before it, and in
    /// every group of three zeros but the last the "z" that it put before each later match.
    /// </summary>
    static Regex decryptionRegex = new Regex(@"z(\d)(?=\d(0z00)*000[^0-9]+)");
    /// <summary>
    /// Returns the raw deflate output as lowercase hex, two characters per byte, so the text grows
    /// to twice the compressed size.
    /// </summary>
    public string Compress(string text)
    {
        MemoryStream memoryStream = new MemoryStream();
        DeflateStream deflateStream = new DeflateStream(memoryStream, CompressionLevel.Optimal, true);
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        deflateStream.Write(bytes, 0, bytes.Length);
        // Closing the deflate stream writes the final block, and leaveOpen=true keeps memoryStream
        // readable afterward.
        deflateStream.Flush();
        deflateStream.Close();
        deflateStream.Dispose();
        StringBuilder stringBuilder = new StringBuilder(7964);
        // The stream is rewound so the loop below reads the compressed bytes from the start.
        memoryStream.Position = 0L;
        while (memoryStream.Position < memoryStream.Length)
        {
            stringBuilder.AppendFormat("{0:x2}", memoryStream.ReadByte());
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// The first two characters of the input are skipped, so Compress output cannot be passed back
    /// in directly because its first byte would be lost.
    /// </summary>
    public string Decompress(string text)
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
        int startIndex = 2;
        // A trailing odd character is ignored because each pass needs two hex digits.
        while (startIndex + 1 < text.Length)
        {
            binaryWriter.Write(Convert.ToByte(text.Substring(startIndex, 2), 16));
            startIndex += 2;
        }
        binaryWriter.Flush();
        memoryStream.Position = 0L;
        Stream stream = new DeflateStream(memoryStream, CompressionMode.Decompress);
        StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
        string result = streamReader.ReadToEnd();
        streamReader.Dispose();
        binaryWriter.Close();
        return result;
    }
    /// <summary>
    /// Encrypto and Decrypto return their input unchanged.
    /// </summary>
    public string Encrypto(string encrypt)
    {
        return encrypt;
    }
    public string Decrypto(string cipherText)
    {
        return cipherText;
    }
    /// <summary>
    /// This deflates the UTF-8 text, Base64-encodes it, and then applies EncryptSchema, and Decrypt
    /// undoes those steps in reverse order.
    /// </summary>
    public string Encrypt(string plainText)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(plainText);
        using var memStreamIn = new MemoryStream(bytes);
        using var memStreamOut = new MemoryStream();
        using var deflateStream = new DeflateStream(memStreamOut, CompressionLevel.Optimal, true);

        memStreamIn.CopyTo(deflateStream);
        deflateStream.Flush();
        // The deflate stream has to be closed before ToArray, or the last compressed block is
        // missing.
        deflateStream.Close();

        return this.EncryptSchema(Convert.ToBase64String(memStreamOut.ToArray()));
    }
    /// <summary>
    /// Any failure returns an empty string, so a plain payload is left to the caller.
    /// </summary>
    public string Decrypt(string cipherText)
    {
        try
        {
            byte[] bytes = Convert.FromBase64String(this.DecryptSchema(cipherText));
            using var memStreamIn = new MemoryStream(bytes);
            using var memStreamOut = new MemoryStream();
            using var deflateStream = new DeflateStream(memStreamIn, CompressionMode.Decompress, false);
            deflateStream.CopyTo(memStreamOut);

            return Encoding.UTF8.GetString(memStreamOut.ToArray());
        }
        catch
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Commas become underscores first, then a "z" is inserted before each regex match, for example
    /// "12000a" becomes "z12000a".
    /// </summary>
    public static string RegularExpressionEncryption(string text)
    {
        text = text.Replace(",", "_");

        return regex.Replace(text, match => "z" + match.Value);
    }
    /// <summary>
    /// Underscores become commas, then the "z" before each match is taken out, for example
    /// "z12000_" becomes "12000,".
    /// </summary>
    public static string RegularExpressionDecryption(string text)
    {
        text = text.Replace("_", ",");

        return decryptionRegex.Replace(text, match => match.Value.Replace("z", ""));
    }
    /// <summary>
    /// This is the inverse of EncryptSchema, so it swaps the digits and letters back and only then
    /// reverses the string.
    /// </summary>
    public string DecryptSchema(string textToDecrypt)
    {
        char[] charArray = textToDecrypt.Select(Swap).ToArray();

        Array.Reverse(charArray);

        return new string(charArray);
    }
    public string EncryptSchema(string textToEncrypt)
    {
        char[] charArray = textToEncrypt.ToCharArray();

        Array.Reverse(charArray);

        return new string(charArray.Select(Swap).ToArray());
    }
    /// <summary>
    /// W, d, G and u trade places with 1, 2, 3 and 4, so a digit already in the Base64 text comes
    /// back as itself.
    /// </summary>
    static char Swap(char c)
    {
        int i = "WdGu1234".IndexOf(c);
        return i < 0 ? c : "1234WdGu"[i];
    }
    public string SHA256Hash(string data)
    {
        byte[] bytes;
        using (SHA256 sha256 = SHA256.Create())
        {
            bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(data));
        }
            
        // The result is uppercase hex with dashes between bytes, for example "AB-01-…".
        return BitConverter.ToString(bytes);
    }
}
