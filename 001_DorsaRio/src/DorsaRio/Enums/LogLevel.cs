namespace DorsaRio.Enums;

/// <summary>
/// Log türü. Yalnızca bu enum ile belirtilen türlerde loglama yapılır. Bu türler dışındaki loglar yapılmaz.
/// </summary>
public enum LogLevel
{
    Info = 1,
    Error = 2,
    Warn = 3
}
