/*
 * Static helpers with no shared state. They read the local machine's name, first IPv4 address and
 * first active non-loopback MAC address, and they parse a JSON array into PDF text and image
 * entries. They also create a 2048-bit RSA key pair and decrypt with its private key.
 * DecryptWithPrivateKey expects the key in the same PKCS#1 form that CreateAndSetKeyPair exports.
 * Parsing and decryption failures are rethrown as CymeLorException with their own error codes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using DorsaRio.Interfaces;
using System.Text.Json;
using CymeLor.Globals;

namespace CymeLorApp;

public static class Utils
{
    public static string GetIpAddress()
    {
        // The first IPv4 address in the DNS order for the host name wins, and IPv6 entries are
        // skipped.
        var host = Dns.GetHostEntry(Dns.GetHostName());
        foreach (var ip in host.AddressList)
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return ip.ToString();
            }
        }
        return "Bilinmiyor";
    }

    public static string GetMachineName()
    {
        return System.Environment.MachineName;
    }

    public static string GetMacAddress()
    {
        // Takes the first interface that is up and not loopback, so the fallback string is
        // returned only when no interface matches.
        return NetworkInterface.GetAllNetworkInterfaces()
                               .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                               .Select(nic => nic.GetPhysicalAddress().ToString())
                               .FirstOrDefault() ?? "Bilinmiyor";
        
    }
    
    public static IList<IPdfTextAndImage> ParsePAdESTextBeforeSignJson(string jsonText)
    {
        // Blank or whitespace-only input yields an empty list instead of a parse error.
        if (jsonText.Trim().Equals("")) return new List<IPdfTextAndImage>();
        // Curly quotes become straight ASCII quotes, so “a” is read as "a", which the JSON
        // deserializer requires for strings.
        jsonText = jsonText.Replace('\u2018', '\'').Replace('\u2019', '\'').Replace('\u201C', '"').Replace('\u201D', '"');
        jsonText = jsonText.Replace('\u00A0', ' ').Replace('\u202F', ' ').Replace('\u3000', ' ');
        jsonText = jsonText.Replace('\u00A0', ' ').Replace('\u202F', ' ').Replace('\u3000', ' ');
        try
        {
            var list = JsonSerializer.Deserialize<List<JaldeliaPdfTextAndImage>>(jsonText);
            // A literal JSON null deserializes to null and becomes an empty list.
            return list?.Select(x => (IPdfTextAndImage)x).ToList() ?? new List<IPdfTextAndImage>();
        }
        catch (System.Exception ex)
        {
            throw new CymeLorException("İmza Atılmadan önceki Pdf de text ve image alınırken",
                ex.Message, CymeLorErrorCodes.PAdES_IMZA_ONCESI_TEXT_JSON_ISLENEMEDI, ex);
        }
    }

    public static (string privateKeyBase64, string publicKeyBase64) CreateAndSetKeyPair()
    {
        // The key object is disposed on return, so only the exported base64 strings leave the
        // method.
        using var rsa = RSA.Create(2048);
        var privateKeyBase64 = Convert.ToBase64String(rsa.ExportRSAPrivateKey());
        var publicKeyBase64 = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
        return (privateKeyBase64, publicKeyBase64);
    }
    
    public static string DecryptWithPrivateKey(string base64PrivateKey, string encryptedBase64Data)
    {
        try
        {
            using var rsa = RSA.Create();
            // Private Key'i yükle
            var privateKeyBytes = Convert.FromBase64String(base64PrivateKey);
            // A SubjectPublicKeyInfo or PKCS#8 blob fails to import here.
            rsa.ImportRSAPrivateKey(privateKeyBytes, out _);
            // Gelen data'yı oku
            var dataBytes = Convert.FromBase64String(encryptedBase64Data);
            // Decrypt işlemi
            var decryptedBytes = rsa.Decrypt(dataBytes, RSAEncryptionPadding.OaepSHA256);

            // string'e çevir
            return Encoding.UTF8.GetString(decryptedBytes);
        }
        catch (System.Exception ex)
        {
            // Bad base64, a wrong key or a padding mismatch all end up here. The detail text
            // appends the inner message when one exists.
            throw new CymeLorException("Decryption hatası",
                "Diğer uygulamaya gidecek veri decrpyt edilirken  diğer uygulamanın portuna basarak CymeLorApp'i başlatmış olma ihtimaliniz var. Port numarasını ve program argümanlarını kontrol edin " + ex.Message + (ex.InnerException == null ? "" : (", " + ex.InnerException.Message)), 
                CymeLorErrorCodes.UYGULAMA_IC_HATA,ex.InnerException ?? ex);
        }
    }
}
