using Org.BouncyCastle.Cms;

namespace ArchivalProfiles
{
    /// <summary>
    /// Finds a signer's information in signed data by its signer id.
    /// </summary>
    internal static class AlgorithmResolver
    {
        public static SignerInformation ResolveSigner(CmsSignedData signedData, SignerID signerId)
        {
            return signedData.GetSignerInfos().GetFirstSigner(signerId);
        }

        public static SignerInformation ResolveSigner(CmsSignedDataParser parser, SignerID signerId)
        {
            return parser.GetSignerInfos().GetFirstSigner(signerId);
        }
    }
}
