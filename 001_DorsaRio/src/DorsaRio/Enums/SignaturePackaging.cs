using System.ComponentModel.DataAnnotations;

namespace DorsaRio.Enums;

/// <summary>
/// İmzanın Paketleme Türü
/// XAdES imzaları &lt;a href="https://www.w3.org/TR/xmldsig-core1/"&gt;XML Signature Syntax and Processing 2nd
/// Notu&lt;/a&gt; içerisinde detaylı biçimde anlatılmıştır.
/// CAdES imzaları &lt;a href="http://www.etsi.org/deliver/etsi_ts/101900_101999/101903/01.04.02_60/ts_101903v010402p.pdf"&gt;ETSI
/// 101 903 V1.4.2&lt;/a&gt; ve &lt;a href="http://www.etsi.org/deliver/etsi_ts/101900_101999/101733/01.08.02_60/ts_101733v010802p.pdf"&gt;ETSI 101 733
/// V1.8.2&lt;/a&gt; dokümanlarında detaylı olarak anlatılmıştır.
/// </summary>
public enum SignaturePackaging
{
    /// <summary>
    /// İmza tümleşik / gömülü biçimde atılır.
    /// </summary>
    [Display(Name = "Tümleşik")]
    Attached,
    /// <summary>
    /// İmza imzalanan içerikten ayrı olarak oluşturulur.
    /// PDF formatı için, imza PDF'e gömülerek imzalanır
    /// </summary>
    [Display(Name = "Ayrık")]
    Detached,
    /// <summary>
    /// İmzalanan içeriğin imza bilgisi içerisine konulmasıyla oluşturulur.
    /// </summary>
    [Display(Name = "Zarflama")]
    Enveloping,
    /// <summary>
    /// İmza bilgisi kendi içerisine imzalanan içeriğin hash'ini içerecek biçimde atılır.
    /// </summary>
    [Display(Name = "İçten Ayrık")]
    InternallyDetached,
    /// <summary>
    /// İçten ayrık oluşturulacak imza üzerine isteğe bağlı XADES özellikleri (OBJECT içeriği) eklenir.
    /// Bu içerik İmzalanan içeriğin hashini içerecek OBJECT içerisindedir.
    /// </summary>
    [Display(Name = "Hash Dahili Ayrık")]
    HashInternallyDetached,
    [Display(Name = "Zarflanmış")]
    Enveloped
}
