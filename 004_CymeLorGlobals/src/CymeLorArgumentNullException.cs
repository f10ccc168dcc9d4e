/*
 * Validates a method argument and throws a CymeLorException with the PARAMETRE_HATASI code when
 * the argument is null or is a string with no usable content. The message is built from
 * StringTable texts, the caller's method name and the argument expression the compiler captures
 * for paramName.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Platform;

namespace CymeLor.Globals;

/// <summary>
/// CymeLor sınıfı projesi için argüman kontrolü ve hata fırlatma işlemlerini sağlayan bir yardımcı sınıftır.
/// </summary>
public static class CymeLorArgumentNullException
{
    public static void ThrowIfNullOrEmpty([NotNull] object? argument, string methodName,
        [CallerArgumentExpression("argument")] string? paramName = null)
    {
        // Non-null values that are not strings always pass; only a string's content is checked, so
        // an empty collection is accepted.
        if (argument is not null && (argument is not string str || !string.IsNullOrEmpty(str))) return;
        // If paramName is empty or whitespace, for example because a caller passed it explicitly,
        // a generic text replaces the named-parameter text.
        var paramInfo = string.IsNullOrWhiteSpace(paramName) ? StringTable.GetText73() : StringTable.GetText71() + paramName + StringTable.GetText72();
        throw new CymeLorException(StringTable.GetText74() + methodName, paramInfo, CymeLorErrorCodes.PARAMETRE_HATASI);
    }

    public static void ThrowIfNullOrWhiteSpace([NotNull] object? argument, string methodName,
        [CallerArgumentExpression("argument")] string? paramName = null)
    {
        // Same rule as ThrowIfNullOrEmpty, except that a string made only of whitespace is also
        // rejected.
        if (argument is not null && (argument is not string s || !string.IsNullOrWhiteSpace(s))) return;
        var paramInfo = string.IsNullOrWhiteSpace(paramName) ? StringTable.GetText76() : StringTable.GetText71() + paramName + StringTable.GetText75();
        throw new CymeLorException(StringTable.GetText74() + methodName, paramInfo, CymeLorErrorCodes.PARAMETRE_HATASI);
    }
}
