namespace DorsaRio.Resources
{
    /// <summary>
    /// Doğrulama sınıflarının kaynak metinleri (resx sınıfı).
    /// </summary>
    internal static class VerificationResourceHelper
    {
        public static string CERTIFICATE_IS_NULL => "Sertifika boş olamaz";
    }
}
