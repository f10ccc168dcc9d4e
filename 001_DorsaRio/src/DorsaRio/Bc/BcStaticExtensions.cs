using Org.BouncyCastle.Asn1.X509;

// Static members the files call on BouncyCastle types under short names (C# 14 extension members).
internal static class BcStaticExtensions
{
    extension(SignerInformation)
    {
        // ReplaceUnsignedAttributes
        public static SignerInformation A(SignerInformation signer, AttributeTable unsignedAttributes) => SignerInformation.ReplaceUnsignedAttributes(signer, unsignedAttributes);
    }

    extension(CmsSignedData)
    {
        // AddDigestAlgorithm
        public static CmsSignedData A(CmsSignedData signedData, AlgorithmIdentifier digestAlgorithm) => CmsSignedData.AddDigestAlgorithm(signedData, digestAlgorithm);
    }
}
