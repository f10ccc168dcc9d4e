using System.Collections.Generic;
using System.Linq;
using App.Localization;
using App.TimeStamp.Settings;
using Signing;
using Signing2;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;

namespace ArchivalProfiles;
/// <summary>
/// CAdES-C includes CAdES-T as well as references to revocation data: 
/// CRLs and/or OCSP responses. 
/// </summary>
internal partial class CadesC : CadesT
{
	public new required IReportBuilder Parameters { get; init; }

	public override SignatureType FormatType => SignatureType.CAdES_C;

	private static void AddCompleteReferences(string signatureName, IDictionary<global::N.B, object> attributes, CertificateRecord signingCertificate, IEnumerable<VerificationResult> results, ISigningContext context)
	{
		global::N.B signatureId = new global::N.B(signatureName);
		List<global::L.f> certificateRefs = new List<global::L.f>();
		List<global::L.D> revocationRefs = new List<global::L.D>();
		List<VerificationResult> selected = new List<VerificationResult>();
		List<VerificationResult> all = results.ToList();
		if (signingCertificate is not null)
		{
			selected.Add(all.First(result => Equals(result.GetCertificateData(), signingCertificate)));
			selected.AddRange(all.Where(result => !Equals(result.GetCertificateData(), signingCertificate)));
		}
		else
			selected = all;

		foreach (VerificationResult result in selected)
		{
			CertificateRecord certificate = result.GetCertificateData();
			if (certificate is not null && !Equals(certificate, signingCertificate))
				certificateRefs.Add(A(certificate, signatureId));

			List<global::L.d> crlRefs = new List<global::L.d>();
			List<global::L.F> ocspRefs = new List<global::L.F>();
			crlRefs.AddRange(context.A(result).Select(crl => A(crl, signatureId)));
			ocspRefs.AddRange(context.FindEntries(result).Select(ocsp => A(new global::I.r(CmsExtensions.ToCertificateId(ocsp)), signatureId)));
			revocationRefs.Add(new global::L.D(crlRefs.Count == 0 || ocspRefs.Count != 0 ? null : new global::L.c(crlRefs.ToArray()), ocspRefs.Count == 0 ? null : new global::L.e(ocspRefs.ToArray()), null));
		}

		if (certificateRefs.Count != 0 && !attributes.ContainsKey(global::D.t.BA))
			attributes.Add(global::D.t.BA, new global::L.U(global::D.t.BA, new global::n.t(new global::n.T(certificateRefs.Cast<global::g.n>().ToArray()))));

		if (revocationRefs.Count != 0 && !attributes.ContainsKey(global::D.t.Ba))
			attributes.Add(global::D.t.Ba, new global::L.U(global::D.t.Ba, new global::n.t(new global::n.T(revocationRefs.Cast<global::g.n>().ToArray()))));
	}

	protected static void AddCertificateEntries(IDictionary<global::N.B, object> attributes, CertificateRecord signingCertificate, IEnumerable<VerificationResult> results, ISigningContext context)
	{
		List<global::k.C> certificateValues = new List<global::k.C>();
		List<global::K.m> crlValues = new List<global::K.m>();
		List<global::k.ResponseContent> ocspValues = new List<global::k.ResponseContent>();
		List<VerificationResult> selected = new List<VerificationResult>();
		List<VerificationResult> all = results.ToList();
		if (signingCertificate is not null)
		{
			selected.Add(all.First(result => Equals(result.GetCertificateData(), signingCertificate)));
			selected.AddRange(all.Where(result => !Equals(result.GetCertificateData(), signingCertificate)));
		}
		else
			selected = all;

		foreach (VerificationResult result in selected)
		{
			if (result.GetCertificateData() is not null && !Equals(result.GetCertificateData(), signingCertificate))
				certificateValues.Add(global::k.C.A(global::j.r.A(result.GetCertificateData().U())));

			crlValues.AddRange(context.A(result).Select(crl => global::K.m.A(global::j.r.A(crl.i()))));
			ocspValues.AddRange(context.FindEntries(result).Select(ocsp => CmsExtensions.ToCertificateId(ocsp)));
		}

		global::L.I revocationValues = new global::L.I(crlValues.Count == 0 ? null : crlValues.ToArray(), ocspValues.Count == 0 ? null : ocspValues.ToArray(), null);
		attributes.Add(global::D.t.Bb, new global::L.U(global::D.t.Bb, new global::n.t(revocationValues)));
		attributes.Add(global::D.t.BB, new global::L.U(global::D.t.BB, new global::n.t(new global::n.T(certificateValues.Cast<global::g.n>().ToArray()))));
	}

	/// <summary>
	/// This method extends current form of a signature to the
	/// given one and returns extended signature.
	/// <b>Also, if given signature type equals or exceeds the
	/// next form, it will return without any operation.</b></summary>
	/// <param name="service">Cades service</param>
	/// <param name="document">Signature document to be extended</param>
	/// <param name="parameters">Signature parameters</param>
	/// <param name="originalData">Original document</param>
	/// <param name="signatureType">Target signature type</param>
	/// <returns>Signature document and signing context</returns>
	protected override (App.TimeStamp.Settings.q, ISigningContext?) Sign(App.TimeStamp.Settings.k service, App.TimeStamp.Settings.q document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType)
	{
		//If the signature form already exceeds this form, there is no need to continue operating.
		if (signatureType >= SignatureType.CAdES_X)
			return (document, null);

		CymeLorArgumentNullException.ThrowIfNullOrEmpty(document, "CymeLor.Engine.Signatures.CAdESC", "document");
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(parameters, "CymeLor.Engine.Signatures.CAdESC", "parameters");

		(document, var validationData) = base.Sign(service, document, parameters, originalData, signatureType);

		IDictionary<global::N.B, object> attributes = document.f().a();
		SignatureEnvelope envelope = new SignatureEnvelope(service, document.B());
		CymeLorArgumentNullException.ThrowIfNullOrEmpty(envelope.PrimarySignerInfo, "CymeLor.Engine.Signatures.CAdESC", LookupTable.GetCachedString1020());

		(attributes, validationData) = A(attributes, envelope.PrimarySignerInfo, parameters, envelope.GetSigningTime(), envelope.CreateSignedDataEncoder(), validationData);

		document = App.TimeStamp.Settings.q.A(document, new global::d.d(attributes));

		return (document, validationData);
	}
}
