namespace Signing
{
    internal static class ReferenceExtensions
    {
        /// <summary>
        /// Whether the first certificate is the second one (same encoding) or is signed with the second one's key: callers
        /// ask it of a known certificate, of an issuer candidate (CertificateEntry.IsValidFor) and of a trust anchor with itself.
        /// </summary>
        public static bool IsEquivalent(CertificateRecord first, CertificateRecord second)
        {
            if (first == null || second == null)
            {
                return first == null && second == null;
            }
            if (first.Equals(second))
            {
                return true;
            }
            try
            {
                first.Verify(second.GetPublicKey());
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
