/*
 * Returns a DigestBase result, which may be null.
 */
using Validation;

namespace Validation;

interface IResultProvider
{
    DigestBase? GetResult();
}
