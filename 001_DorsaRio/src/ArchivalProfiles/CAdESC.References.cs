/*
 * Builds the CAdES-C complete references for a signing certificate and its chain, and the hashed
 * reference objects behind them. BuildCompleteReferences reuses a given signing context or builds
 * a new one with a chain at the signing time, finds the signer's verification result, and passes
 * the collected chain to AddCompleteReferences. The three CreateReference overloads turn a
 * certificate, a CRL or a basic OCSP response into its ESF reference. Each overload hashes the
 * object's DER encoding through CreateOtherHash under the digest OID of the signature parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Signing;
using Signing2;
using DorsaRio;
using DorsaRio.Interfaces;
using Validation;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.X509;

namespace ArchivalProfiles;

/// <summary>
/// The complete certificate and revocation references of CAdES-C (OtherCertID, CrlValidatedID, OcspResponsesID),
/// each with the hash of the referenced object under the given digest algorithm.
/// </summary>
internal partial class CadesC
{
	/// <summary>Validates the signing certificate at the signing time (unless a context is given) and adds the complete references.</summary>
	private Tuple<IDictionary<DerObjectIdentifier, object>, ISigningContext?> BuildCompleteReferences(IDictionary<DerObjectIdentifier, object> attributes, CertificateRecord signingCertificate, SignatureParameters parameters, DateTime signingTime, AuthorityInfo certificates, ISigningContext? context)
	{
		// With a caller's context its chain is used as is and no chain is built here.
		if (context is null)
		{
			context = Parameters.Build(signingCertificate, signingTime);
			// The lookup below needs the signer's result in the context, so the chain must be
			// built before it.
			context.BuildChain(signingCertificate, signingTime, certificates, null, null, new List<VerificationResult>(), new ValidationParameters(false));
		}

		// First throws when no verification result holds the signing certificate.
		VerificationResult signer = context.Certificates().First(result => Equals(result.GetCertificateData(), signingCertificate));
		AddCompleteReferences(parameters.Digest.OID, attributes, signingCertificate, context.CollectCertificateChain(signer), context);
		return Tuple.Create(attributes, context);
	}

	private static OtherCertID CreateReference(CertificateRecord certificate, DerObjectIdentifier digestOid)
	{
		// The issuer is named by its DN as a single directory name, paired with the certificate's
		// serial number.
		IssuerSerial issuerSerial = new IssuerSerial(new GeneralNames(new GeneralName(certificate.IssuerDN)), new Org.BouncyCastle.Asn1.DerInteger(certificate.SerialNumber));
		return new OtherCertID(CreateOtherHash(certificate.GetEncoded(), digestOid), issuerSerial);
	}

	private static CrlValidatedID CreateReference(X509Crl crl, DerObjectIdentifier digestOid)
	{
		Asn1OctetString number = crl.GetExtensionValue(X509Extensions.CrlNumber);
		// The CRL number extension is optional and its value is an octet string wrapping a DER
		// INTEGER, so it is unwrapped and parsed; without it the identifier carries no number.
		CrlIdentifier identifier = new CrlIdentifier(crl.IssuerDN, crl.ThisUpdate, number is null ? null : Org.BouncyCastle.Asn1.DerInteger.GetInstance(Asn1Object.FromByteArray(number.GetOctets())).Value);
		return new CrlValidatedID(CreateOtherHash(crl.GetEncoded(), digestOid), identifier);
	}

	private static OcspResponsesID CreateReference(BasicOcspResp response, DerObjectIdentifier digestOid)
	{
		OcspIdentifier identifier = new OcspIdentifier(response.ResponderId.ToAsn1Object(), response.ProducedAt);
		// Unlike the other two references, OcspResponsesID takes the identifier first and the hash
		// second.
		return new OcspResponsesID(identifier, CreateOtherHash(response.GetEncoded(), digestOid));
	}

	private static OtherHash CreateOtherHash(byte[] encoded, DerObjectIdentifier digestOid)
	{
		DorsaRio.Helpers.DigestAlgorithm algorithm = DorsaRio.Helpers.DigestAlgorithm.GetByOid(digestOid.Id);
		byte[] hash = DigestHelper.ComputeHash(encoded, algorithm);
		// SHA-1 uses the short OtherHash form, a bare hash value; any other algorithm is written
		// with its AlgorithmIdentifier beside the value.
		if (algorithm == DorsaRio.Helpers.DigestAlgorithm.Sha1)
			return new OtherHash(hash);
		return new OtherHash(new OtherHashAlgAndValue(new AlgorithmIdentifier(digestOid), new DerOctetString(hash)));
	}
}
