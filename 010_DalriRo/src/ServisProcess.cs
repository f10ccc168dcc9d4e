/*
 * Keeps CymeLorApp running. Unless UserClosed is set, each pass checks for the process, starts it
 * when it is missing, logs any failure and waits DalriRoInterval before the next pass.
 */
using CymeLor.Globals;

namespace DalriRo;

public class ServisProcess
{
    public async Task RunAsync()
    {
        
        while (true)
        {
            if (!CymeLorConfigurations.UserClosed)
            {
                try
                {
                    if (!ProcessTrigger.CheckProcess("CymeLorApp"))
                    {
                        ProcessTrigger.StartProcess("CymeLorApp");
                    }
                }
                catch (CymeLorException tex)
                {
                    Program.WriteLog("ServiceTimerOnElapsed / ProcessTrigger", tex.Message, CymeLor.Globals.Enums.LogTypes.Error, tex);
                }
                catch (Exception ex)
                {
                    Program.WriteLog("ServiceTimerOnElapsed / ProcessTrigger", ex.Message, CymeLor.Globals.Enums.LogTypes.Error, ex);
                }
            }
            
            // The delay runs even while UserClosed is set, so the flag is re-read once every
            // interval.
            await Task.Delay(CymeLorConfigurations.DalriRoInterval);
        }
    }
}
