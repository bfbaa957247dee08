using LogistikInterface;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace LogistikInterfaceMainMain
{
public class LIMainCrypt
{
    /// <summary>
    /// 16 hex digits are the first 64 bits of the 40-digit SHA-1 hex string that sign() truncates.
    /// </summary>
    public static int codeLengthRestriction = 16;                                   // 16 hex-digits for 64-bit code
    private const string signingSalt = "SIGNING_SALT_PLACEHOLDER";                   // for code generation and verification
    
    static public string sign(string contents)
    {
        // The salt is appended after the contents, and the hex is cut to codeLengthRestriction
        // characters, so sign and verify only agree while both use this same order and length.
        return LIMainCrypt.hash(contents + signingSalt).Substring(0, codeLengthRestriction);
    }

    static public bool verifySignature(string contents, string signatureToVerify)
    {
        // Ordinal, case-sensitive comparison: toHex yields uppercase, so a lowercase signature
        // never matches.
        return LIMainCrypt.sign(contents) == signatureToVerify;
    }

    static public string hash(string contents)
    {
        // Encoding.Default follows the machine's code page, so non-ASCII text can hash differently
        // on machines with different settings.
        byte[] passwordBytes = System.Text.Encoding.Default.GetBytes(contents);
        SHA1CryptoServiceProvider shaM = new SHA1CryptoServiceProvider();
        return LIMainCrypt.toHex(shaM.ComputeHash(passwordBytes));
    }

    static public bool verifyOneDigitChecksum(string contents, char checkSum)
    {
        return checkSum == getOneDigitChecksum(contents);
    }

    // produces a 1-digit checksum of a hex-contents; taking all digits, multiplying them with integers 7, 3, 1 repeatedly, 
    // adding up products and taking the sum modulo 16 as checksum (16 possible results:0..F)
    static public char getOneDigitChecksum(string contents)
    {
        int number = 0;
        int[] factorsIntegers = new int[] { 7, 3, 1 };
        for (int i = 0; i < contents.Length; i++)
            number += int.Parse(Convert.ToString(contents[i]), System.Globalization.NumberStyles.HexNumber) * factorsIntegers[i % 3];
        return ("0123456789ABCDEF")[number % 0x10];
    }

    static public bool verifyOneByteChecksum(string contents, byte checkSum)
    {
        return checkSum == getOneByteChecksum(contents);
    }

    // produces a 1-byte checksum of a content string; taking all bytes, multiplying them with integers 7, 3, 1 repeatedly, 
    // adding up products and taking the sum modulo 255
    static public byte getOneByteChecksum(string contents)
    {
        long number = 0;
        int[] factorsIntegers = new int[] { 7, 3, 1 };
        for (int i = 0; i < contents.Length; i++)
            number += (System.Convert.ToByte(contents[i])) * factorsIntegers[i % 3];
        // Modulo 255, not 256, so the result is 0..254 and never 255; empty input gives 0.
        return Convert.ToByte(number % 0xFF);
    }

    static public bool verifyOneByteChecksum(byte[] contents, byte checkSum)
    {
        return checkSum == getOneByteChecksum(contents);
    }

    // produces a 1-byte checksum of a byte array; taking all bytes, multiplying them with integers 7, 3, 1 repeatedly, 
    // adding up products and taking the sum modulo 255
    static public byte getOneByteChecksum(byte[] contents)
    {
        long number = 0;
        int[] factorsIntegers = new int[] { 7, 3, 1 };
        for (int i = 0; i < contents.Length; i++)
            number += (contents[i]) * factorsIntegers[i % 3];
        return Convert.ToByte(number % 0xFF);
    }

    static public string toHex(string text)
    {
        // ASCII encoding turns every non-ASCII character into '?', so distinct texts can produce
        // the same hex.
        return toHex(System.Text.Encoding.ASCII.GetBytes(text));
    }

    static public string toHex(byte[] bytes)
    {
        StringBuilder hex = new StringBuilder();
        foreach (byte b in bytes)
            hex.Append(b.ToString("X2"));
        return hex.ToString();
    }
}
}
