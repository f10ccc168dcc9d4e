using DorsaRio.Interfaces;

namespace CymeLorApp.Models;

/// <summary>
/// e-YP görüntüleyicinin Razor şablonuna (/EypViewer/Html) verilen model: paketin doğrulama sonucu.
/// </summary>
public class Validate
{
    public IValidationResult ValidationResult { get; set; }

    public bool IsValidate { get; set; }
}
