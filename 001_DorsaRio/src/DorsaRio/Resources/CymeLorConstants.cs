/*
 * Holds the string constants used to build and query XAdES documents: namespace URIs paired with
 * their prefixes, Id prefixes for the two timestamp kinds, element names and XPath expressions.
 */
namespace DorsaRio
{
    /// <summary>
    /// XAdES belgesinde kullanılan ad alanları, önekler, eleman adları ve XPath parçaları.
    /// </summary>
    internal static class CymeLorConstants
    {
        public const string XmlDsigNamespaceUrl = "http://www.w3.org/2000/09/xmldsig#";
        public const string XadesNamespaceUrl = "http://uri.etsi.org/01903/v1.3.2#";
        public const string XadesDepOneNamespaceUrl = "http://uri.etsi.org/01903/v1.4.1#";
        public const string DsiPrefix = "ds";
        public const string XadesPrefix = "xades";
        public const string XadesPrefixDepOne = "xades141";
        public const string XadesPrefixDepTwo = "xadesv141";
        public const string TSPrefix = "TS-";
        public const string ATSPrefix = "ATS-";
        public const string SignatureTimestampString = "SignatureTimeStamp";
        public const string ArchiveTimeStampString = "ArchiveTimeStamp";
        /// <summary>
        /// Expressions starting with .// search every descendant of the context node, and the ds
        /// and xades prefixes must be bound to the URIs above in the namespace manager used to
        /// evaluate them.
        /// </summary>
        public const string Signature = ".//ds:Signature";
        public const string UnsignedSignatureProperties = ".//xades:UnsignedSignatureProperties";
        // the element that receives the counter signatures and the copied unsigned properties
        public const string CounterSignature = ".//xades:UnsignedSignatureProperties";
        /// <summary>
        /// A union matching any of the three timestamp elements as direct children of the context
        /// node; both xades141 and xadesv141 must be bound for the expression to evaluate.
        /// </summary>
        public const string TimeStampCounterAndFiller = "xades:SignatureTimeStamp | xades141:ArchiveTimeStamp | xadesv141:ArchiveTimeStamp";
        public const string Id = "Id";
        public const string PrefixOfIdAttribute = "//*[@Id='";
        public const string SuffixOfIdAttribute = "']";
    }
}
