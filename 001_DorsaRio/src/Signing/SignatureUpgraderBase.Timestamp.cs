using Org.BouncyCastle.Security;

namespace Signing
{
    // The timestamps the XAdES upgraders put into the signature (signature and archive timestamps).
    internal abstract partial class SignatureUpgraderBase
    {
        /// <summary>
        /// The encoded timestamp token over the data's digest, made with the source's digest algorithm (its OID is the source's Location).
        /// <paramref name="moreLevelsFollow"/> says whether the signature is extended further after this timestamp.
        /// </summary>
        protected static byte[] CreateTimestamp(ISignatureSettings settings, byte[] data, bool moreLevelsFollow)
        {
            byte[] digest = DigestUtilities.CalculateDigest(settings.Location, data);
            return settings.GetTimeStamp(digest).GetToken().GetEncoded();
        }
    }
}
