namespace Signing
{
    internal static partial class CmsExtensions
    {
        /// <summary>An OCSP response's ASN.1 BasicOCSPResponse.</summary>
        public static ResponseContent ParseAs(ITimeStampResponse p)
        {
            return ResponseContent.GetInstance(p.GetEncoded());
        }
    }
}
