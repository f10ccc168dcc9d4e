namespace DorsaRio.Interfaces;

/// <summary>
/// İmzalanan içerik arayüzü
/// </summary>
public interface IContent
{
    /// <summary>
    /// DorsaRio'a giren belgelerin tanımlanıp işlenebilmesi için CymeLorDocument belgesine dönüştürülmüş halini ifade
    /// eder.
    /// </summary>
    internal byte[] Data
    {
        get;
        set;
    }

    /// <summary>
    /// Verilen doğrulama parametrelerine göre imza doğrulama sürecini sonlandırarak içerik üzerindeki imzaları doğrular.
    /// </summary>
    /// <param name="parameters">Doğrulama parametreleri</param>
    /// <returns>Doğrulama sonucu</returns>
    IValidationResult Validate(ValidationParameters? parameters = null);

    /// <summary>
    /// İmza bilgilerini genişletir. Parametre olarak genişletme tipi ve seviyeyi alır
    /// </summary>
    /// <param name="parameters">Genişletme parametreleri</param>
    /// <returns>Genişletilmiş imza</returns>
    byte[] ExtendSignature(SignatureParameters parameters);

    internal ICymeLorDocument GetDocument();

    internal ICymeLorDocument GetSignedFile();
}
