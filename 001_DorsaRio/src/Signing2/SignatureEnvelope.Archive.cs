using System.IO;
using DorsaRio.Interfaces;
using Org.BouncyCastle.Asn1.Pkcs;

namespace Signing2;

internal partial class SignatureEnvelope
{
	/// <summary>
	/// The data an archive timestamp (v2) of this signature covers: the content (encapsulated, or the original document when
	/// detached), the certificates and CRLs of the signed data, every field of the signer info and its unsigned attributes
	/// but the archive timestamps from the given index on (0: none of them).
	/// </summary>
	public byte[] GetSignatureData(int archiveTimestampIndex, ICymeLorDocument originalDocument)
	{
		using MemoryStream data = new MemoryStream();
		SignedData structure = Root.SignedData;
		byte[] content = (structure.EncapContentInfo.Content as Asn1OctetString)?.GetOctets() ?? originalDocument?.Content;
		if (content != null)
			data.Write(content);
		if (structure.Certificates != null)
			data.Write(new DerTaggedObject(false, 0, structure.Certificates).GetEncoded(Asn1Encodable.Der));
		if (structure.CRLs != null)
			data.Write(new DerTaggedObject(false, 1, structure.CRLs).GetEncoded(Asn1Encodable.Der));

		Org.BouncyCastle.Asn1.Cms.SignerInfo info = Signature.ToSignerInfo();
		data.Write(info.Version.GetEncoded(Asn1Encodable.Der));
		data.Write(info.SignerID.GetEncoded(Asn1Encodable.Der));
		data.Write(info.DigestAlgorithm.GetEncoded(Asn1Encodable.Der));
		if (info.AuthenticatedAttributes != null)
			data.Write(new DerTaggedObject(false, 0, info.AuthenticatedAttributes).GetEncoded(Asn1Encodable.Der));
		data.Write(info.DigestEncryptionAlgorithm.GetEncoded(Asn1Encodable.Der));
		data.Write(info.EncryptedDigest.GetEncoded(Asn1Encodable.Der));

		int archiveTimestamps = 0;
		foreach (Asn1Encodable element in info.UnauthenticatedAttributes ?? new DerSet())
		{
			CmsAttribute attribute = CmsAttribute.GetInstance(element);
			if (PkcsObjectIdentifiers.IdAAEtsArchiveTimestampV2.Equals(attribute.AttrType) && archiveTimestamps++ >= archiveTimestampIndex)
				continue;
			data.Write(attribute.GetEncoded(Asn1Encodable.Der));
		}
		return data.ToArray();
	}
}

