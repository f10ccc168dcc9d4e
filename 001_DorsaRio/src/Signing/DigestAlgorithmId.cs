/*
 * Builds an AlgorithmIdentifier from an OID string once, at construction, and hands it out typed
 * as object through the identifier-source interface.
 */
using Signing2;

namespace Signing
{
    internal class DigestAlgorithmId : IAlgorithmIdentifierSource
    {
        private readonly AlgorithmIdentifier algorithmId;
        private readonly IContentDigest stream;

        public DigestAlgorithmId(IContentDigest digestStream,
            string oid)
        {
            stream = digestStream;
            algorithmId = new AlgorithmIdentifier(new DerObjectIdentifier(oid));
        }

        public object GetAlgorithmId() => algorithmId;
    }
}
