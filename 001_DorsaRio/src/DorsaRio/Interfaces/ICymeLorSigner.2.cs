using System;
using System.Collections.Generic;
using DorsaRio.Helpers;

namespace DorsaRio.Interfaces;

/// <summary>
/// İmza operasyonlarını yapmak için gerekli arayüz
/// </summary>
public interface ICymeLorSigner : IDisposable
{
    /// <summary>
    /// Siyinbox'a Login olmak için
    /// </summary>
    /// <param name="pin">Pin kodu</param>
    void Login(string pin);

    /// <summary>
    /// İmzalama işlemi bitince Logout yapılmalı
    /// </summary>
    void Logout();

    /// <summary>
    /// true --> Logout, false --> Login
    /// </summary>
    bool LoginState
    {
        get;
    }

    ulong? SessionId
    {
        get;
    }

    string? HandledTokenSerialNumber { get; }

    /// <summary>
    /// Sertifikanın ait olduğu tokenden sertifikaları alır
    /// </summary>
    /// <param name="validCertificatesOnly">true --> tokendaki geçerli sertifikalar alınır, false tokendaki tüm sertifikalar alınır</param>
    /// <returns>Eğer NorthId destekli token ise NorthId sertifikaları döner</returns>
    List<X509Certificate> Certificates(bool validCertificatesOnly);

    /// <summary>
    /// Sertifikanın ait olduğu tokenden sertifikaları alır
    /// </summary>
    /// <param name="validCertificatesOnly">true --> tokendaki geçerli sertifikalar alınır, false tokendaki tüm sertifikalar alınır</param>
    /// <returns>Eğer NorthId destekli token ise NorthId sertifikaları döner</returns>
    List<X509Certificate> SigningCertificates(bool validCertificatesOnly);


    /// <summary>
    /// Belirtilen konteyner türünde, parametrik bilgiler gönderilen formatta imzalanır. Tümleşik, ayrık imza
    /// vb. formatlar içerisinde imzalama yapılır.
    /// </summary>
    /// <param name="content">İmza içeriği</param>
    /// <param name="parameters">İmza parametreleri</param>
    /// <returns>Oluşan imza dizisi</returns>
    byte[] Sign(IContent content, SignatureParameters parameters);

    /// <summary>
    /// İlk imza dökümana atıldıkran sonra gelen imzaları paralellik türünde ekler
    /// </summary> 
    /// <param name="content"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    byte[] AddParalelSignature(IContent content, SignatureParameters parameters);

    /// <summary>
    /// ilk imza dökümana atıldıktan sonra gelen imzaları seri türünde ekler
    /// </summary>
    /// <param name="content"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    byte[] AddSerialSignature(IContent content, SignatureParameters parameters);
}
