/*
 * Base for verification reports, holding the verification time, three lists of check records of
 * different types and an integer result code. Each protected constructor sets the time and exactly
 * one list, leaving the other two null until set and the result code at 0. Setters store the given
 * list reference as is.
 */
using System;
using System.Collections.Generic;
using SignatureValidation;

namespace Validation;

/// <summary>
/// Doğrulama raporlarının ortak alanlarını barındırır.
/// </summary>
internal abstract class VerificationReportBase
{
    private IList<SignatureInformation3> certificateChecks;

    private IList<SignatureInformation2> signatureChecks;

    private IList<SignatureInformation> timeStampChecks;

    private int resultCode;

    /// <summary>
    /// The overload is chosen by the list's element type; a List&lt;SignatureInformation2&gt;
    /// argument, for example, picks the signature-checks constructor because IList&lt;T&gt; is
    /// invariant.
    /// </summary>
    protected VerificationReportBase(DateTime verificationTime, IList<SignatureInformation3> checks)
    {
        VerificationTime = verificationTime;
        SetCertificateChecks(checks);
    }

    protected VerificationReportBase(DateTime verificationTime, IList<SignatureInformation2> checks)
    {
        VerificationTime = verificationTime;
        SetSignatureChecks(checks);
    }

    protected VerificationReportBase(DateTime verificationTime, IList<SignatureInformation> checks)
    {
        VerificationTime = verificationTime;
        SetTimeStampChecks(checks);
    }

    /// <summary>
    /// Init-only, so the time cannot change after construction.
    /// </summary>
    public DateTime VerificationTime { get; init; }

    public IList<SignatureInformation3> GetCertificateChecks()
    {
        return certificateChecks;
    }

    public void SetCertificateChecks(IList<SignatureInformation3> value)
    {
        certificateChecks = value;
    }

    public IList<SignatureInformation2> GetSignatureChecks()
    {
        return signatureChecks;
    }

    public void SetSignatureChecks(IList<SignatureInformation2> value)
    {
        signatureChecks = value;
    }

    public IList<SignatureInformation> GetTimeStampChecks()
    {
        return timeStampChecks;
    }

    public void SetTimeStampChecks(IList<SignatureInformation> value)
    {
        timeStampChecks = value;
    }

    public int GetResultCode()
    {
        return resultCode;
    }

    public void SetResultCode(int value)
    {
        resultCode = value;
    }
}
