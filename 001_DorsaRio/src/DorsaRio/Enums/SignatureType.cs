/*
 * Lists the digital signature forms the library names, from CAdES, PAdES and XAdES levels to
 * timestamps and PKCS#7. Each real member carries a base family through BaseSignatureType, an
 * English Description and a short DisplayString label. The last four members are aliases that
 * reuse existing numeric values rather than adding new ones.
 */
using System;
using System.ComponentModel;

namespace DorsaRio.Enums;

/// <summary>
/// Dijital imza türü.
/// </summary>
public enum SignatureType
{
    /// <summary>
    /// NONE is value 0, so a default SignatureType is NONE; it carries no BaseSignatureType or
    /// Description, only a display label.
    /// </summary>
    [DisplayString("BİLİNMİYOR")]
    NONE,
    /// <summary>
    /// Values count up from here: CAdES_BES is 1 and each following member adds one, so CAdES_A is
    /// 10, PAdES_B 11, XAdES_BES 16, TimeStamp 20 and XAdES_X 22; inserting a member above another
    /// shifts the number of everything after it, which affects anything that stores the numeric
    /// value.
    /// </summary>
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Basic Elektronik Signature Type")]
    [DisplayString("CAdES-BES")]
    CAdES_BES,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Explicit PolicyType Based Electronic Signature")]
    [DisplayString("CAdES-EPES")]
    CAdES_EPES,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Electronic Signature with Time")]
    [DisplayString("CAdES-T")]
    CAdES_T,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Electronic Signature with Complete SignatureValidation Data References")]
    [DisplayString("CAdES-C")]
    CAdES_C,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Extended Long Electronic Signature")]
    [DisplayString("CAdES-XL")]
    CAdES_XL,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Extended Electronic Signature with Time Type 1")]
    [DisplayString("CAdES-XTYPE1")]
    CAdES_XType1,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Extended Electronic Signature with Time Type 2")]
    [DisplayString("CAdES-XTYPE2")]
    CAdES_XType2,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Extended Long Electronic Signature with Time Type 1")]
    [DisplayString("CAdES-XLTYPE1")]
    CAdES_XLType1,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Extended Long Electronic Signature with Time Type 2")]
    [DisplayString("CAdES-XLTYPE2")]
    CAdES_XLType2,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Archival Electronic Signature")]
    [DisplayString("CAdES-A")]
    CAdES_A,
    [BaseSignatureType(BaseSignatureType.PAdES)]
    [Description("PAdES Basic Level Signature")]
    [DisplayString("PAdES-B")]
    PAdES_B,
    [BaseSignatureType(BaseSignatureType.PAdES)]
    [Description("PAdES EPES Level Signature")]
    [DisplayString("PAdES-EPES")]
    PAdES_EPES,
    [BaseSignatureType(BaseSignatureType.PAdES)]
    [Description("PAdES Trusted Time for Signature")]
    [DisplayString("PAdES-T")]
    PAdES_T,
    [BaseSignatureType(BaseSignatureType.PAdES)]
    [Description("PAdES Long Term")]
    [DisplayString("PAdES-LT")]
    PAdES_LT,
    [BaseSignatureType(BaseSignatureType.PAdES)]
    [Description("PAdES Long Term with Archive Time Stamps")]
    [DisplayString("PAdES-LTA")]
    PAdES_LTA,
    [BaseSignatureType(BaseSignatureType.XAdES)]
    [Description("XAdES Basic Elektronik Signature Type")]
    [DisplayString("XAdES-BES")]
    XAdES_BES,
    [BaseSignatureType(BaseSignatureType.XAdES)]
    [Description("XAdES Electronic Signature with Time")]
    [DisplayString("XAdES-T")]
    XAdES_T,
    [BaseSignatureType(BaseSignatureType.XAdES)]
    [Description("XAdES Extended Long Electronic Signature")]
    [DisplayString("XAdES-XL")]
    XAdES_XL,
    [BaseSignatureType(BaseSignatureType.XAdES)]
    [Description("XAdES Archival Electronic Signature")]
    [DisplayString("XAdES-A")]
    XAdES_A,
    [BaseSignatureType(BaseSignatureType.TimeStamp)]
    [Description("TimeStamp")]
    [DisplayString("TimeStamp")]
    TimeStamp,
    /// <summary>
    /// PKCS7 is grouped under the CAdES base family, although its DisplayString is PKCS7.
    /// </summary>
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("PKCS#7 Signature")]
    [DisplayString("PKCS7")]
    PKCS7,
    /// <summary>
    /// XAdES_X comes after PKCS7 at value 22, apart from the other XAdES members.
    /// </summary>
    [BaseSignatureType(BaseSignatureType.XAdES)]
    [Description("XAdES Extended Electronic Signature")]
    [DisplayString("XAdES-X")]
    XAdES_X,
    // other names of the forms above
    [DisplayString("BİLİNMİYOR")]
    UNKNOWN = NONE,
    /// <summary>
    /// UNKNOWN and UNSPECIFIED equal NONE (0), and CAdES_X equals CAdES_XType1 (6), so comparing
    /// them with == is true; Enum.ToString and Enum.GetName for a shared value may return any of
    /// its names, so attributes read through the returned name are not tied to a particular alias.
    /// </summary>
    [DisplayString("BİLİNMİYOR")]
    UNSPECIFIED = NONE,
    [BaseSignatureType(BaseSignatureType.CAdES)]
    [Description("CAdES Extended Electronic Signature with Time Type 1")]
    [DisplayString("CAdES-XTYPE1")]
    CAdES_X = CAdES_XType1,
    /// <summary>
    /// XAdES_LT equals XAdES_XL (18) and repeats its attributes, so either name gives the same
    /// value and the same labels.
    /// </summary>
    [BaseSignatureType(BaseSignatureType.XAdES)]
    [Description("XAdES Extended Long Electronic Signature")]
    [DisplayString("XAdES-XL")]
    XAdES_LT = XAdES_XL
}
