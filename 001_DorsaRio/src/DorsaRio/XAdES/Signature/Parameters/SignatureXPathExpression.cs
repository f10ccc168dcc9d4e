using System.Collections.Generic;

namespace DorsaRio.XAdES.Signature.Parameters;

/// <summary>
/// İmzalanacak düğümü seçen XPath ifadesini ve isim alanlarını barındırır.
/// </summary>
public class SignatureXPathExpression
{
    public string XPathExpression { get; set; }

    public Dictionary<string, string> Namespaces { get; } = new Dictionary<string, string>();
}
