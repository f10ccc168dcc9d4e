/*
 * Immutable log record pairing a LogLevel with its message text, exposed through ILogEntry.
 */
using DorsaRio.Enums;

namespace Signing2
{
    internal class LogEntry(LogLevel logLevel, string message) : global::Signing.ILogEntry
    {
        public LogLevel Level { get; } = logLevel;

        public string Message { get; } = message;
    }
}
