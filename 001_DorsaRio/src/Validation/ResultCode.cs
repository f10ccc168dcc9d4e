/*
 * Three-way outcome; Success is the first member, value 0, and so the default.
 */
using Validation;

namespace Validation;

enum ResultCode
{
    Success,
    Partial,
    Failure
}
