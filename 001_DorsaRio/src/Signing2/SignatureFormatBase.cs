/*
 * Base for signature format levels. ExtendDocument parses the document as CMS, runs the subclass's
 * Sign on every signer, and re-encodes the result with the returned signers and their contexts.
 * The static helpers obtain a timestamp token from an ITimeStampProvider and wrap it in a CMS
 * attribute. Subclasses pass them the Parameters provider, which must be set beforehand.
 */
using System.Collections.Generic;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Org.BouncyCastle.Cms;
using Signing;

namespace Signing2;

internal abstract class SignatureFormatBase
{
	private ITimeStampProvider parameters;

	public ITimeStampProvider Parameters
	{
		get
		{
			return parameters;
		}
		set
		{
			parameters = value;
		}
	}

	protected SignatureFormatBase()
	{
	}

	public abstract SignatureType FormatType { get; }

	protected abstract (SignerInformation, ISigningContext?) Sign(CmsSignedData service, SignerInformation document, SignatureParameters parameters, ICymeLorDocument originalData, SignatureType signatureType);

	/// <summary>Belgedeki her imzayı bu biçime getirir; imzalar yerinde değiştirilir.</summary>
	public (ICymeLorDocument, ICollection<ISigningContext>) ExtendDocument(ICymeLorDocument document, ICymeLorDocument originalDocument, SignatureParameters parameters, SignatureType currentType, bool update)
	{
		CmsSignedData signedData = new CmsSignedData(document.Content);
		List<SignerInformation> signers = new List<SignerInformation>();
		List<ISigningContext> contexts = new List<ISigningContext>();
		// Every Sign call gets the original signedData, not one already holding earlier signers'
		// changes. The contexts keep the signers' order and may include nulls.
		foreach (SignerInformation signer in signedData.GetSignerInfos().GetSigners())
		{
			(SignerInformation extended, ISigningContext? context) = Sign(signedData, signer, parameters, originalDocument, currentType);
			signers.Add(extended);
			contexts.Add(context);
		}
		return (new ByteDocument(CmsSignedData.ReplaceSigners(signedData, new SignerInformationStore(signers)).GetEncoded()), contexts);
	}

	/// <summary>Verinin özetine alınan zaman damgası jetonunu taşıyan öznitelik (imza, referans ya da arşiv zaman damgası).</summary>
	public static CmsAttribute CreateTimestampAttribute(DerObjectIdentifier attributeOid, ITimeStampProvider provider, byte[] data, bool higherLevel)
	{
		// The provider's Location is read as a digest algorithm OID, and only the digest of data
		// is sent for stamping.
		byte[] digest = DigestHelper.ComputeHash(data, DorsaRio.Helpers.DigestAlgorithm.GetByOid(provider.Location));
		return new CmsAttribute(attributeOid, new DerSet(provider.GetTimeStamp(digest).GetToken().ToCmsSignedData().ContentInfo));
	}

	/// <summary>Arşiv zaman damgası v3: verilen özete alınan jeton, imzacısının imzasız özniteliklerinde ats-hash-index ile.</summary>
	public static CmsAttribute CreateTimestampAttribute(DerObjectIdentifier attributeOid, byte[] digest, CmsAttribute hashIndex, ITimeStampProvider provider)
	{
		CmsSignedData token = provider.GetTimeStamp(digest).GetToken().ToCmsSignedData();
		List<SignerInformation> signers = new List<SignerInformation>();
		// The hash index is added to every signer of the token. A signer without unsigned
		// attributes starts from an empty table. AttributeTable.Add returns a new table, so that
		// returned table is used.
		foreach (SignerInformation signer in token.GetSignerInfos().GetSigners())
		{
			AttributeTable unsigned = signer.UnsignedAttributes ?? new AttributeTable(new Asn1EncodableVector());
			signers.Add(SignerInformation.ReplaceUnsignedAttributes(signer, unsigned.Add(hashIndex.AttrType, hashIndex.AttrValues[0])));
		}
		return new CmsAttribute(attributeOid, new DerSet(CmsSignedData.ReplaceSigners(token, new SignerInformationStore(signers)).ContentInfo));
	}
}
