using System.Formats.Asn1;
using System.Security.Cryptography.X509Certificates;

namespace Validation;

/// <summary>PkcsExternalSigner'ın CMS yapısını yazarken kullandığı ASN.1 yardımcıları.</summary>
internal static class PkcsAsnExtensions
{
    /// <summary>AlgorithmIdentifier ::= SEQUENCE { algorithm OBJECT IDENTIFIER, parameters NULL } (ECDSA: without parameters)</summary>
    public static void WriteAlgorithmIdentifier(this AsnWriter writer, string oid)
    {
        using (writer.PushSequence())
        {
            writer.WriteObjectIdentifier(oid);
            if (!oid.StartsWith("1.2.840.10045."))
            {
                writer.WriteNull();
            }
        }
    }

    /// <summary>Sertifika seri numarası, büyük uçlu (big-endian) baytlar olarak.</summary>
    public static byte[] GetSerialNumberInBigEndian(this X509Certificate2 certificate)
    {
        return certificate.SerialNumberBytes.ToArray();
    }
}
