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

    extension(Asn1Object)
    {
        // FromByteArray
        public static Asn1Object A(byte[] data) => Asn1Object.FromByteArray(data);
    }

    extension(X509CertificateStructure)
    {
        // GetInstance
        public static X509CertificateStructure A(object obj) => X509CertificateStructure.GetInstance(obj);
    }

}

internal static class BcResponseEnvelopeStatics
{
    extension(OcspResponse)
    {
        // GetInstance
        public static OcspResponse A(object obj) => OcspResponse.GetInstance(obj);
    }

}

internal static class BcResponseContentStatics
{
    extension(BasicOcspResponse)
    {
        // GetInstance
        public static BasicOcspResponse A(object obj) => BasicOcspResponse.GetInstance(obj);
    }

    extension(Org.BouncyCastle.Asn1.Asn1OutputStream)
    {
        // Create
        public static Org.BouncyCastle.Asn1.Asn1OutputStream A(System.IO.Stream output) => Org.BouncyCastle.Asn1.Asn1OutputStream.Create(output);
    }
}

internal static class BcSignaturePolicyIdStatics
{
    extension(Org.BouncyCastle.Asn1.Esf.SignaturePolicyId)
    {
        // GetInstance
        public static Org.BouncyCastle.Asn1.Esf.SignaturePolicyId A(object obj) => Org.BouncyCastle.Asn1.Esf.SignaturePolicyId.GetInstance(obj);
    }
}

internal static class BcSignerAttributeStatics
{
    extension(SignerAttribute)
    {
        // GetInstance
        public static SignerAttribute A(object obj) => SignerAttribute.GetInstance(obj);
    }
}

internal static class BcSubjectKeyIdentifierProperties
{
    extension(SubjectKeyIdentifier p)
    {
        public byte[] SubjectKeyIdentifierBytes => p.GetKeyIdentifier();
    }
}

internal static class BcCertificateListStatics
{
    extension(CertificateList)
    {
        // GetInstance
        public static CertificateList A(object obj) => CertificateList.GetInstance(obj);
    }
}
