using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;

namespace SignatureValidation
{
	// The check that the token's message imprint is the digest of the data it is said to stamp.
	internal partial class TimestampResponse
	{
		public bool MatchesData(byte[] data)
		{
			if (data == null)
			{
				return false;
			}

			var info = GetTokenInfo();
			byte[] digest = DorsaRio.Helpers.DigestAlgorithm.ComputeHash(DigestUtilities.GetDigest(info.MessageImprintAlgOid), data);
			return Arrays.AreEqual(digest, info.GetMessageImprintDigest());
		}
	}
}
