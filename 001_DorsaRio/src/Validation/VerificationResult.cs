/*
 * Records the outcome of verifying one certificate: its record, optional validation details, a
 * nested inner result, a nullable status, a reason and free-form messages. Equality and hashing
 * depend only on the certificate record. Results for the same certificate therefore match
 * regardless of status, details or messages, which decides how they behave in sets and as
 * dictionary keys.
 */
using System;
using System.Collections.Generic;
using Signing;

namespace Validation;

/// <summary>
/// Bir sertifikanın doğrulama sonucunu barındırır.
/// </summary>
internal class VerificationResult
{
    private readonly CertificateRecord certificate;

    private CertificateValidationRecord details;

    private VerificationResult innerResult;

    private ResultCode? status;

    private ValidationResult reason;

    public VerificationResult(CertificateRecord certificate) : this(certificate, null)
    {
    }

    /// <summary>
    /// The public constructor passes null details, so GetDetails returns null until SetDetails is
    /// called.
    /// </summary>
    private VerificationResult(CertificateRecord certificate, CertificateValidationRecord details)
    {
        Messages = new List<object>();
        this.certificate = certificate;
        SetDetails(details);
    }

    public List<object> Messages { get; init; }

    public CertificateRecord GetCertificateData()
    {
        return certificate;
    }

    public CertificateValidationRecord GetDetails()
    {
        return details;
    }

    public void SetDetails(CertificateValidationRecord value)
    {
        details = value;
    }

    public VerificationResult GetInnerResult()
    {
        return innerResult;
    }

    public void SetInnerResult(VerificationResult value)
    {
        innerResult = value;
    }

    public ResultCode? GetStatus()
    {
        return status;
    }

    public void SetStatus(ResultCode? value)
    {
        status = value;
    }

    public ValidationResult GetReason()
    {
        return reason;
    }

    internal void SetReason(ValidationResult value)
    {
        reason = value;
    }

    public override string ToString()
    {
        return $"VerificationResult {{ Subject = {GetCertificateData().SubjectDN}, Status = {GetStatus()}, Issuer = {GetCertificateData().IssuerDN}, SerialNumber = {GetCertificateData().SerialNumber.ToString(16)} }}";
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(GetCertificateData());
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Exact type comparison keeps a subclass instance from equalling a base instance.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }

        // Static object.Equals also handles a null certificate record on either side.
        return Equals(GetCertificateData(), ((VerificationResult)obj).GetCertificateData());
    }
}
