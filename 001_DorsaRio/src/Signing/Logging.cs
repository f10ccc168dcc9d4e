using System.Collections.Generic;
using DorsaRio.Enums;
using Signing2;

namespace Signing
{
    /// <summary>
    /// On/off switch shared between a signer and the loaders it creates (online revocation lookups are on while it is set).
    /// </summary>
    internal class FlagState : IToggle
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Collects the messages written while a signature is validated.
    /// </summary>
    internal class MessageLog : ILogWriter
    {
        private readonly List<ILogEntry> entries = new List<ILogEntry>();

        public void Write(string message)
        {
            entries.Add(new LogEntry(LogLevel.Info, message));
        }

        public void WriteLine(string message)
        {
            entries.Add(new LogEntry(LogLevel.Info, message));
        }

        public void WriteWarning(string message)
        {
            entries.Add(new LogEntry(LogLevel.Warn, message));
        }

        public IEnumerable<ILogEntry> ReadEntries()
        {
            return entries.ToList();
        }

        public void Clear()
        {
            entries.Clear();
        }
    }
}
