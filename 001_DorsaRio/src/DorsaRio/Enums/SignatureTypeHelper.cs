/*
 * Maps a SignatureType value to its BaseSignatureType by reading the BaseSignatureTypeAttribute on
 * the matching enum field.
 */
using System.Linq;
using System;
using System.Reflection;
using App.Localization;

namespace DorsaRio.Enums;

public static class SignatureTypeHelper
{
    public static BaseSignatureType GetSignatureBaseType(this SignatureType signatureType)
    {
        // An undefined value has no name, so a cached fallback name is looked up instead. When no
        // field or no attribute is found, InvalidOperationException is raised.
        var fi = typeof(SignatureType).GetField(Enum.GetName(typeof(SignatureType), signatureType) ?? LookupTable.CachedString520());

        BaseSignatureTypeAttribute attribute = (BaseSignatureTypeAttribute)fi?.GetCustomAttributes(
            typeof(BaseSignatureTypeAttribute),
            false)?.FirstOrDefault();

        if (attribute == null)
        {
            throw new InvalidOperationException(
                                                      $"{signatureType}{LookupTable.CachedString521()}");
        }

        return attribute.BaseSignatureType;
    }
}
