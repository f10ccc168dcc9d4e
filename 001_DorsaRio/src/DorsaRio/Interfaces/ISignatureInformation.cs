using System.Collections.Generic;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

/// <summary>
/// İmza analizi bilgisi
/// </summary>
public interface ISignatureInformation
{
    /// <summary>
    /// Analiz sonucu (DEZA Doğrulama Türü)
    /// </summary>
    ICertPathRevocationAnalysis CertPathRevocationAnalysis { get; }

    /// <summary>
    /// İmza türü
    /// </summary>
    SignatureType SignatureType { get; }

    /// <summary>
    /// İmza doğrulama bilgisi
    /// </summary>
    ISignatureVerification? SignatureVerification { get; }

    /// <summary>
    /// Kullanılan Digest algoritması
    /// </summary>
    DigestAlgorithm DigestAlgorithm { get; }

    /// <summary>
    /// Kullanılan algoritmalar (Digest + Encryption metodları)
    /// </summary>
    SignatureAlgorithm SignatureAlgorithm { get; }

    /// <summary>
    /// İmzalayan
    /// </summary>
    X509Certificate SigningCertificate { get; }

    /// <summary>
    /// Gömülü Sertifikalar
    /// </summary>
    IList<X509Certificate> Certificates { get; }

    /// <summary>
    /// İmza ilkesi
    /// </summary>
    SignaturePolicyProfile SignaturePolicyProfile { get; }

    /// <summary>
    /// İmzalama paketleme tipi
    /// </summary>
    SignaturePackaging SignaturePackaging { get; }

    /// <summary>
    /// Doğrulanan sertifika zinciri
    /// </summary>
    IEnumerable<ICertificateVerification> UsedCertsWithVerification { get; }

    /// <summary>
    /// İmza ilkesi türü
    /// </summary>
    SignaturePolicyType SignaturePolicyType { get; }

    /// <summary>
    /// Eş imza bilgileri
    /// </summary>
    IList<ICounterSignatureInfo> CounterSignatureInfos { get; }

    /// <summary>
    /// Sıfırdan artık Referansları doğrulama sonucu
    /// </summary>
    ResultStatus VerifiedCertificateReferences { get; }

    /// <summary>
    /// Verileri baştan alabilmek için dökümana giden Artık Referansları Doğrulama Zamanı
    /// </summary>
    ResultStatus VerifiedRevocationReferences { get; }

    /// <summary>
    /// Sıfırdan artık değerleri Doğrulama Zamanı
    /// </summary>
    ResultStatus VerifiedCertificateValues { get; }

    /// <summary>
    /// Sertifika değerlerini doğrulama sonucu
    /// </summary>
    ResultStatus VerifiedRevocationValues { get; }

    /// <summary>
    /// Zaman damgası doğrulama analizi
    /// </summary>
    IList<ITimeStampInfo> TimeStampInfos
    { 
        get; 
    } 

    /// <summary>
    /// İmza analizi sonrası sonuç (DETESTAEÜES XAdES, CAdES veya PAdES raporu)
    /// </summary>
    FinalConclusions FinalConclusion { get; }

    /// <summary>
    /// İmzalanan içerik (dosyanın içeriği)
    /// </summary>
    ICymeLorDocument SignedContent { get; }

    /// <summary>
    /// Sertifika zincri. 2 eleman dönecek. 1: Doğrulanan Sertifika, 2: Onu Yayınlayan Sertifika
    /// </summary>
    IList<X509Certificate> CertificateChain { get; }

    /// <summary>
    /// İmza içeriği bilgileri.
    ///
    /// İlgili içerikte bulunan sertifikaların subject bilgisinde email adresi geçmesi durumunda, ETSI
    /// TR 103 173 dokümanında tanımlanan 3.14.1 ve sonrası maddelerinde tanımlanan alanlar
    /// doldurulmaktadır. Adres birden fazla ise ';' ile birbirinden ayrılarak birleştirilmektedir.
    /// </summary>
    string FilterSubtype { get; }

    /// <summary>
    /// İmzalayan kişiye ilişkin bilgi. Bu bilgi PAdES içindir
    /// </summary>
    string SignerName { get; }


    /// <summary>Tipiçin yalnızca get.. -> Aşağıdaki link ile ilgili</summary>
    string AlternativeSignerName { get; }

    /// <summary>
    ///  Bu imzanın nerede atıldığına ilişkin konum bilgisi. Bu bilgi PAdES içindir
    /// </summary>
    string Location { get; }

    /// <summary>
    /// İmzalayan kişinin imzalama sebebi. Bu bilgi PAdES içindir
    /// </summary>
    string Reason { get; }

    /// <summary>
    /// İmzalayan kişinin mail adresi veya telefon numarası gibi iletişim bilgisi. Bu bilgi PAdES içindir
    /// </summary>
    string ContactInfo { get; }

    /// <summary>
    /// PDF sertifikalandırma imzası atılmış mı. Sadece
    /// PAdES içindir
    /// </summary>
    bool IsCertification { get; }

    /// <summary>
    /// Pdf sertifikasının veri yerleştirme kuralına ilişkin bilgi. Sadece PAdES içindir
    /// </summary>
    bool IsFieldsFillAllowed { get; }

    /// <summary>
    /// Pdf sertifikasının şerh ekleme kuralına ilişkin bilgi. Sadece PAdES içindir
    /// </summary>
    bool IsAddingAnnotationsAllowed { get; }

    /// <summary>
    /// Pdf sertifikasının kilitlenmiş alanları. Sadece PAdES içindir
    /// </summary>
    IList<string> FieldsLocks { get; }

    /// <summary>
    /// Sertifikasyon imzasının ismi (Sadece PAdES)
    /// </summary>
    string SignatureName { get; }

    /// <summary>
    /// Belgenin bütününe atılmamış olan zaman damgasına ilişkin bilgiyi
    /// </summary>
    bool IsDocumentTimeStamp
    {
        get;
        set;
    }

    /// <summary>
    /// İlgili imzanın belgenin hangi versiyonu için atılmış olduğu bilgisi
    /// </summary>
    int RevisionNumber
    { 
        get; 
    }

    /// <summary>
    /// Bu imza belgenin tamamına mı ait yoksa bütünün bir parçası mı
    /// </summary>
    bool SignatureCoversWholeDocument
    {
        get;
    }

    /// <summary>
    /// Doğrulamaya ilişkin diğer bilgileri de içeren detaylı rapor
    /// </summary>
    /// <returns>Rapor</returns>
    string SimpleReport();
}
