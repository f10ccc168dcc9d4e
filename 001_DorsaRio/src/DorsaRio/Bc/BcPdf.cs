using System.Text;
using Org.BouncyCastle.Asn1;

// BouncyCastle members under the names the PAdES files (PdfSignature, PadesSigner, PkcsExternalSigner) call them by.
internal static class BcPdf
{
    public static Asn1Sequence GetClaimedAttributes(this SignerAttribute p) => p.ClaimedAttributes;
    public static byte[] GetOctets(this DerUtf8String p) => Encoding.UTF8.GetBytes(p.GetString());
}
