/*
 * Outcomes of ActiveLicense.Validate: usable, revoked, or past EndDate.
 */
namespace System.Threading.Manager
{
    public enum LicenseValidationResult
    {
        Valid,
        Invalid,
        Expire
    }
}
