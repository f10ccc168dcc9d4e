using System;
using System.Collections.Generic;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

/// <summary>
/// Doğrulama sonrası oluşan rapor
/// </summary>
public interface IValidationReport
{
    /// <summary>
    /// İmza doğrulama bilgisi
    /// </summary>
    IList<ISignatureInformation> SignatureInformations
    {
        get;
    }

    /// <summary>
    /// İmzalanan doküman bilgisi (doğrulamadan çıkan imzalanmış veri bu property'den elde edilebilir).
    /// </summary>
    ICymeLorDocument? SignedContent
    {
        get;
    }

    /// <summary>
    /// Toplam imza sayısı
    /// Arşiv zaman damgalarada dahildir.
    /// </summary>
    int SignatureCount
    {
        get;
    }

    /// <summary>
    /// Geçerli imza sayısı
    /// </summary>
    int ValidSignatureCount
    {
        get;
    }

    /// <summary>
    /// Geçersiz imza sayısı
    /// </summary>
    int InvalidSignatureCount
    {
        get;
    }

    /// <summary>
    /// Şartlı geçerli imza sayısı
    /// </summary>
    int ConditionallyValidSignatureCount
    {
        get;
    }

    /// <summary>
    /// Kriptografik mimaride bulunur
    /// </summary>
    DateTime FirstSignatureTime
    {
        get;
    }

    /// <summary>
    /// Zaman damgası varsa en son imza zaman damgasıdır. Aksi durumda imza zaman bilgisini verir.
    /// </summary>
    DateTime LastSignatureTime
    {
        get;
    }

    /// <summary>
    /// Doğrulamada akan gidilen tüm durumlar. Bu alan gerçek zamanlı olarak çalışır. Ve sonuç olarak belirlediğin
    /// Satametleri içerir. Çok detaylı bir inceleme için buna bak.
    /// </summary>
    List<ValidationStatement> Statements
    {
        get;
    }

    /// <summary>
    /// Report zaman damgası genelde validasyon alanındaki gibi null atanabilmelidir.
    /// Valiadation methodunda, verification zaman damgasına biş değer set edilirken,
    /// Verify doğrulamasında olmamalıdır.
    /// </summary>
    DateTime ReportDate
    {
        get;
        set;
    }

    /// <summary>
    /// Eğer ki bir geçersiz muamelesi yapılmışsa zaten bu alana değer verilecektir, 
    /// Doğrulama yapılırken hatalar alana tüm Validator.Statement.Add(x => x.AddStatement(ValidationStatementEnum.ARCHIVE_TIMESTAMP_RECEIPT_TIME_ERROR)); modeliyle hatalar ekleyip 
    /// her hangi birşeye kareşilık SET edilmeyen durumlarda 
    /// Tip ResultStatus olamak üzere -FinalResult.SetStatus(ResultStatus.Valid || ResultStatus.InValid || ResultStatus.Undetermined); 
    /// yapılarak olması gerekn doğu ya da yanlış atamalar yapılır.
    /// </summary>
    ISignatureValidationResult FinalResult
    {
        get;
        set;
    }    
    

    /// <summary>
    /// XAdES-A, eğer ki XAdES-BES RefsOnly ArchiveTimestamp var ise true, yoksa false atanacaktır
    /// </summary>
    public bool IsContainsArchiveTimeStamp
    {
        get;
        set;
    }
}
