using System;
using DorsaRio.Helpers;

namespace DorsaRio.Interfaces;

/// <summary>
/// Key-Cert pair üretim, sertifika basma gibi operasyonları yapar
/// </summary>
public interface ICymeLorPkcsManager : IDisposable
{
    void Dispose();

    /// <summary>
    /// Token oturumu açar
    /// </summary>
    /// <param name="pin">Pin kodu</param>
    void Login(string pin);

    /// <summary>
    /// İşlem sonlanınca mutlaka çağırılmalı. Oturumu sonlandırır
    /// </summary>
    void Logout();

    /// <summary>
    /// RSA türünde public, private anahtarlar üretiliyor. İsteğe bağlı olarak X.509 sertifikası da basılabiliyor
    /// </summary>
    /// <param name="generateCertificate">private anahtar ve public anahtar ile X.509 sertifikası da basılsınmı. On ise, root olarak basıyor</param>
    /// <returns>Tamam ise true, değil ise false döner</returns>
    bool GenerateRSAKeyPair(bool generateCertificate = false);

    /// <summary>
    /// ECDSA türünde public, private anahtarlar üretiliyor. İsteğe bağlı olarak X.509 sertifikası da basılabiliyor
    /// </summary>
    /// <param name="generateCertificate">private anahtar ve public anahtar ile X.509 sertifikası da basılsınmı. On ise, root olarak basıyor</param>
    /// <returns></returns>
    bool GenerateEcdsaKeyPair(bool generateCertificate = false);

    /// <summary>
    /// Bu fonksiyon, daha önceden generate anahtarlar ile imzalama yaparken kullanılır.
    ///
    /// Yalnızca Private anahtarı içeren nesneden Public key çıkartmak için kullanılır.
    /// </summary>
    /// <param name="privateKeyLabel">bu private anahtarın tokendaki label adı</param>
    /// <returns></returns>
    bool GenerateCertificate(string privateKeyLabel);
}
