/*
 * Creates CAdES signatures whose private key stays on a PKCS#11 token, as a single signature, a
 * parallel signature beside existing signers, or a serial counter-signature of the last signer. It
 * can also extend an existing signature without signing. Each signing path builds its generator
 * with CreateGenerator and produces CMS SignedData. Extend then raises that data to the requested
 * level with CadesSigner and writes the result into content.Data. Parallel, serial and extend all
 * parse content.GetDocument(), so the content must already hold CMS SignedData.
 */
using System.Collections.Generic;
using System.Linq;
using App.TimeStamp.Settings;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Utilities.Collections;
using Signing;
using Validation;

namespace Signing2;

/// <summary>
/// CAdES imzası: kartta imzalanan CMS SignedData (tekli, paralel, seri), sonra istenen seviyeye CadesSigner ile genişletilir.
/// </summary>
internal partial class SignatureProfileHandler
{
    public IContent Sign(IContent content, IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        CmsSignedDataGenerator generator = CreateGenerator(privateKey, session, mechanism, parameters);
        // Signs the bytes of the signed file; the content is encapsulated only for Attached
        // packaging, otherwise the signature is detached.
        CmsSignedData signedData = generator.Generate(new CmsProcessableByteArray(content.GetSignedFile().Content),
            parameters.SignaturePackaging == SignaturePackaging.Attached);
        content.Data = Extend(signedData, content, parameters, false);
        return content;
    }

    public IContent SignInParallel(IContent content, IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        CmsSignedData existing = new CmsSignedData(content.GetDocument().Content);
        CmsSignedDataGenerator generator = CreateGenerator(privateKey, session, mechanism, parameters);
        // Copying the existing signer infos, certificates and CRLs keeps them in the new
        // SignedData next to the new signer.
        generator.AddSigners(existing.GetSignerInfos());
        generator.AddCertificates(existing.GetCertificates());
        generator.AddCrls(existing.GetCrls());
        // The content is encapsulated again only when the existing SignedData carried it, so a
        // detached input stays detached.
        CmsSignedData signedData = generator.Generate(existing.SignedContent, existing.SignedContent != null);
        content.Data = Extend(signedData, content, parameters, false);
        return content;
    }

    public IContent SignInSerial(IContent content, IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        CmsSignedData existing = new CmsSignedData(content.GetDocument().Content);
        CmsSignedDataGenerator generator = CreateGenerator(privateKey, session, mechanism, parameters);
        List<SignerInformation> signers = existing.GetSignerInfos().GetSigners().ToList();
        // Only the last signer in store order is counter-signed; with no signers the index is -1
        // and this throws.
        SignerInformation last = signers[signers.Count - 1];
        // The counter-signature is generated over the last signer's signature and attached to it
        // as an unsigned attribute, replacing that entry in the list.
        signers[signers.Count - 1] = SignerInformation.AddCounterSigners(last, generator.GenerateCounterSigners(last));
        CmsSignedData signedData = CmsSignedData.ReplaceSigners(existing, new SignerInformationStore(signers));
        List<CertificateRecord> certificates = existing.GetCertificates().EnumerateMatches(null).ToList();
        // ReplaceSigners keeps only the existing certificates, so the counter-signer's certificate
        // is added here, and only once.
        if (!certificates.Contains(parameters.SigningCertificate.GetCertificateRecord()))
        {
            certificates.Add(parameters.SigningCertificate.GetCertificateRecord());
        }
        // The existing CRLs are carried over unchanged beside the widened certificate store.
        signedData = CmsSignedData.ReplaceCertificatesAndCrls(signedData, CollectionUtilities.CreateStore(certificates), existing.GetCrls());
        content.Data = Extend(signedData, content, parameters, false);
        return content;
    }

    public IContent ExtendSignature(IContent content, SignatureParameters parameters)
    {
        // Passes true as the update flag, with no new signing, so CadesSigner works on the
        // signature that is already present.
        content.Data = Extend(new CmsSignedData(content.GetDocument().Content), content, parameters, true);
        return content;
    }

    private static CmsSignedDataGenerator CreateGenerator(IObjectHandle privateKey, ISession session, IMechanism mechanism, SignatureParameters parameters)
    {
        CertificateRecord certificate = parameters.SigningCertificate.GetCertificateRecord();
        // ESS signing-certificate-v2 entry: the SHA-256 digest of the encoded certificate, plus
        // its issuer name and serial number.
        var certificateId = new EssCertIDv2(DigestHelper.ComputeHash(certificate.GetEncoded(), DorsaRio.Helpers.DigestAlgorithm.Sha256),
            new IssuerSerial(new GeneralNames(new GeneralName(certificate.IssuerDN)), new DerInteger(certificate.SerialNumber)));
        var signedAttributes = new Dictionary<DerObjectIdentifier, object>
        {
            [Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificateV2] =
                new CmsAttribute(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(new SigningCertificateV2(new[] { certificateId })))
        };
        var generator = new CmsSignedDataGenerator();
        // TokenSignatureFactory computes the signature on the token through the session, key
        // handle and mechanism; the signing-certificate-v2 attribute joins the default signed
        // attributes.
        generator.AddSignerInfoGenerator(new SignerInfoGeneratorBuilder()
            .WithSignedAttributeGenerator(new DefaultSignedAttributeTableGenerator(new AttributeTable(signedAttributes)))
            .Build(new TokenSignatureFactory(session, privateKey, mechanism, parameters), certificate));
        // Only the signing certificate goes into the store, not its chain.
        generator.AddCertificates(CollectionUtilities.CreateStore(new[] { certificate }));
        return generator;
    }

    private byte[] Extend(CmsSignedData signedData, IContent content, SignatureParameters parameters, bool update)
    {
        // The options field is replaced on each call, so settings from an earlier call do not
        // carry over.
        options = new SignatureOptions();
        options.SetPackaging(parameters.SignaturePackaging);
        options.SetSignatureType(parameters.SignatureType);
        options.SetTimeStampSettings(parameters.TimeStampSettings);
        // Only the extended document is used; the second tuple element is discarded.
        var (document, _) = new CadesSigner(options).ExtendSignature(new ByteDocument(signedData.GetEncoded()), parameters, content.GetSignedFile(), update);
        return document.Content;
    }
}
