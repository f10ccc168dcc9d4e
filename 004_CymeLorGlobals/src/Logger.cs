/*
 * Static log dispatcher: each method raises OnLog with a level, and only Error passes an
 * exception. With no subscribers nothing happens, and handlers run synchronously on the caller's
 * thread.
 */
using CymeLor.Globals.Enums;

namespace CymeLor.Globals
{
    public static class Logger
    {
        public delegate void LogEventHandler(string message, LogTypes logType, CymeLorException exception);

        public static event LogEventHandler OnLog;

        /// <summary>
        /// Raised as LogTypes.Info, the same level Info uses.
        /// </summary>
        public static void Trace(string text)
        {
            OnLog?.Invoke(text, LogTypes.Info, null);
        }

        public static void Error(string text, CymeLorException exception)
        {
            OnLog?.Invoke(text, LogTypes.Error, exception);
        }

        public static void Warning(string text)
        {
            OnLog?.Invoke(text, LogTypes.Warning, null);
        }

        public static void Info(string text)
        {
            OnLog?.Invoke(text, LogTypes.Info, null);
        }

        public static void Debug(string text)
        {
            OnLog?.Invoke(text, LogTypes.Debug, null);
        }
    }
}
