/*
 * Lets a plug-in pass log entries, with level and exception, to its host.
 */
using System;

namespace CymeLor.Globals.Interfaces.PlugIns
{
    public interface IRemoteHostContext
    {
        void WriteLog(string hataYeri, string mesaj, Enums.LogTypes logType, Exception exception);
    }
}
