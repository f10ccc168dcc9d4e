/*
 * Checks an encoded OCSP response before it is embedded in a PAdES signature. It throws a
 * CymeLorException with the signing error code unless the response status is Successful and no
 * single response reports the certificate as revoked.
 */
using CymeLor.Globals;
using Org.BouncyCastle.Ocsp;

namespace Validation;

/// <summary>
/// PAdES imzasına gömülecek OCSP yanıtını denetler: yanıt başarılı olmalı, içindeki sertifikalardan hiçbiri iptal edilmiş olmamalı.
/// </summary>
internal static class OCSPRevocationChecker
{
    public static void CheckRevocation(byte[] encodedResponse)
    {
        OcspResp response = new OcspResp(encodedResponse);
        if (response.Status != OcspRespStatus.Successful)
        {
            throw new CymeLorException(nameof(OCSPRevocationChecker), "OCSP response status " + response.Status, CymeLorErrorCodes.IMZALAMA_HATASI);
        }
        // The response object is cast to BasicOcspResp to reach its single responses.
        foreach (SingleResp single in ((BasicOcspResp)response.GetResponseObject()).Responses)
        {
            // Only RevokedStatus throws; good and unknown statuses pass.
            if (single.GetCertStatus() is RevokedStatus)
            {
                throw new CymeLorException(nameof(OCSPRevocationChecker), "certificate " + single.GetCertID().SerialNumber + " is revoked", CymeLorErrorCodes.IMZALAMA_HATASI);
            }
        }
    }
}
