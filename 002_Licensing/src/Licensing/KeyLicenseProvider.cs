/*
 * Connects LicenseKey-based activation to the .NET LicenseProvider model by delegating to
 * ActiveLicense.FromLicenseKey.
 */
using System;
using System.ComponentModel;
using System.Threading.Manager;
using CymeLor.Globals;
using Resources;

namespace Licensing
{
    internal class KeyLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Any instance other than a LicenseKey raises a license error, even when allowExceptions
        /// is false.
        /// </summary>
        public override License? GetLicense(LicenseContext context, Type? type, object? instance, bool allowExceptions)
        {
            if(instance is not LicenseKey key)
            {
                throw new CymeLorException(ResourceStrings.GetString0(), ResourceStrings.GetString1(), CymeLorErrorCodes.LISANS_HATASI);
            }

            return ActiveLicense.FromLicenseKey(key);
        }

    }
}
