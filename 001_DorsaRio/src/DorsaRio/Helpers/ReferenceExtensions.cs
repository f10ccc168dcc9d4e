namespace Signing
{
    internal static class ReferenceExtensions
    {
        /// <summary>Whether two certificates are the same certificate (same encoding).</summary>
        public static bool IsEquivalent(CertificateRecord first, CertificateRecord second)
        {
            if (first == null || second == null)
            {
                return first == null && second == null;
            }
            return first.Equals(second);
        }
    }
}
