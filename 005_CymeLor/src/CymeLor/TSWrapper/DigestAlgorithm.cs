/*
 * Maps a digest algorithm name to one of four shared DigestAlgorithm instances, and from there to
 * the library's DigestAlg value. Every name, OID and XML identifier is read from StringTable, so
 * the static instances and both lookup methods compare against the same strings. GetByName accepts
 * either the name or the XML identifier of an algorithm. GetMa3Algorithm runs the same comparison
 * chain on the instance's own Name. Equality and hashing use only Name.
 */
using System;
using Strings;
using tr.gov.tubitak.uekae.esya.api.crypto.alg;

namespace CymeLor.TSWrapper
{
    public sealed class DigestAlgorithm
    {
        /// <summary>
        /// Built once during type initialization. Of the four instances only Sha256 is public; the
        /// rest are reached through GetByName.
        /// </summary>
        private static readonly DigestAlgorithm Sha1 = new DigestAlgorithm(StringTable.GetSha1Name(), StringTable.GetSha1Oid(), StringTable.GetSha1XmlId());
        public static readonly DigestAlgorithm Sha256 = new DigestAlgorithm(StringTable.GetSha256Name(), StringTable.GetSha256Oid(), StringTable.GetSha256XmlId());
        private static readonly DigestAlgorithm Sha512 = new DigestAlgorithm(StringTable.GetSha512Name(), StringTable.GetSha512Oid(), StringTable.GetSha512XmlId());
        private static readonly DigestAlgorithm Sha384 = new DigestAlgorithm(StringTable.GetSha384Name(), StringTable.GetSha384Oid(), StringTable.GetSha384XmlId());
        private readonly string name;
        /// <summary>
        /// Not readonly, but written only through the private setters called from the constructor.
        /// </summary>
        private string oid;
        private string xmlId;

        private DigestAlgorithm(string name, string oid, string xmlId)
        {
            this.name = name;
            Oid = oid;
            Xmlid = xmlId;
        }

        public string Name
        {
            get { return name; }
        }
        public string Oid
        {
            get { return oid; }
            private set { oid = value; }
        }
        public string Xmlid
        {
            get { return xmlId; }
            private set { xmlId = value; }
        }

        /// <summary>
        /// Tests in a fixed order (Sha1, Sha256, Sha384, Sha512) using case-sensitive ordinal
        /// string equality, and returns the first instance whose name or XML identifier equals
        /// algoName. A null or unmatched value falls through to a plain Exception whose message is
        /// the unknown-algorithm text followed by algoName.
        /// </summary>
        public static DigestAlgorithm GetByName(string algoName)
        {
            if (algoName == StringTable.GetSha1Name() || algoName == StringTable.GetSha1XmlId())
                return Sha1;
            if (algoName == StringTable.GetSha256Name() || algoName == StringTable.GetSha256XmlId())
                return Sha256;
            if (algoName == StringTable.GetSha384Name() || algoName == StringTable.GetSha384XmlId())
                return Sha384;
            if (algoName == StringTable.GetSha512Name() || algoName == StringTable.GetSha512XmlId())
                return Sha512;
            throw new Exception(StringTable.GetUnknownAlgorithmMessage() + algoName);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        /// <summary>
        /// Two instances are equal when their Name strings are equal, with null equal only to null.
        /// OID and XML identifier are ignored, which keeps this consistent with GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            if (obj == null) return false;
            if (!(obj is DigestAlgorithm)) return false;
            var o = (DigestAlgorithm)obj;
            if (Name == null)
            {
                if (o.Name != null)
                    return false;
            }
            else if (!Name.Equals(o.Name)) return false;
            return true;
        }

        /// <summary>
        /// Each instance's Name is one of the strings its own branch tests. The four static
        /// instances therefore map in turn to DigestAlg.SHA1, SHA256, SHA384 and SHA512.
        /// </summary>
        public DigestAlg GetMa3Algorithm()
        {
            string algoName = Name;
            if (algoName == StringTable.GetSha1Name() || algoName == StringTable.GetSha1XmlId())
                return DigestAlg.SHA1;
            if (algoName == StringTable.GetSha256Name() || algoName == StringTable.GetSha256XmlId())
                return DigestAlg.SHA256;
            if (algoName == StringTable.GetSha384Name() || algoName == StringTable.GetSha384XmlId())
                return DigestAlg.SHA384;
            if (algoName == StringTable.GetSha512Name() || algoName == StringTable.GetSha512XmlId())
                return DigestAlg.SHA512;
            throw new Exception(StringTable.GetUnknownAlgorithmMessage() + Name);
        }
    }
}
