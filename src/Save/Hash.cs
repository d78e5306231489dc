/*
 * Builds the MD5 checksum sent with the cloud uploads; each of the 16 hash bytes becomes two hex
 * digits, giving a 32-character string.
 */
using System.Security.Cryptography;
using System.Text;

public static class Hash
{
    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 bytes.
    /// </summary>
    public static string Md5Sum(string strToEncrypt)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(strToEncrypt);
        MD5 md5 = MD5.Create();
        byte[] hashBytes = md5.ComputeHash(bytes);
        md5.Dispose();

        StringBuilder hashString = new StringBuilder();
        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString.Append(hashBytes[i].ToString("x2"));
        }
        return hashString.ToString();
    }
}
