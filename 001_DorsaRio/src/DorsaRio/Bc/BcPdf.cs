using System.Text;
using Org.BouncyCastle.Asn1;

// The UTF-8 bytes of a DerUtf8String, as the PAdES files (PdfSignature, PadesSigner, PkcsExternalSigner) read them.
internal static class BcPdf
{
    public static byte[] GetOctets(this DerUtf8String p) => Encoding.UTF8.GetBytes(p.GetString());
}
