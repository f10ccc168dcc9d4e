/*
 * Holds the signing place's address fields, each starting as an empty string rather than null.
 */
namespace DorsaRio.XAdES.Signature.Parameters;

/// <summary>
/// İmzanın atıldığı yer bilgilerini barındırır.
/// </summary>
public class SignatureProductionPlace
{
    public string City { get; set; } = string.Empty;

    public string StateOrProvince { get; set; } = string.Empty;

    public string PostalCode { get; set; } = string.Empty;

    public string CountryName { get; set; } = string.Empty;
}
