using System;

namespace Validation
{
    // The accessors SignatureInfoWrapper reads from the record: the certificate's names, serial and digest (thumbprint),
    // its policy, and where and when the checked content was signed and timestamped.
    partial class CertificateValidationRecord
    {
        public virtual string ContentType { get; set; }

        public virtual string FilePath { get; set; }

        public virtual string SourcePath { get; set; }

        public virtual DateTime SigningDate { get; set; }

        public virtual DateTime TimestampDate { get; set; }

        public virtual string GetSubjectName() => SubjectName;

        public virtual string GetIssuerName() => IssuerName;

        public virtual string GetDigestValue() => Thumbprint;

        public virtual string GetSerialValue() => SerialNumber;

        public virtual string GetPolicyIdentifier() => PolicyIdentifier;

        public virtual string GetContentType() => ContentType;

        public virtual string GetFilePath() => FilePath;

        public virtual string GetSourcePath() => SourcePath;

        public virtual DateTime GetSigningDate() => SigningDate;

        public virtual DateTime GetTimestampDate() => TimestampDate;
    }
}
