/*
 * Supplies one read-only Description string; the three packaging interfaces extend it.
 */
using global::DorsaRio.Interfaces;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.Common;
using global::DorsaRio;
using global::DorsaRio.Enums;
using Validation;

namespace Validation;

interface IDescribed
{
    string Description { get; }
}
