/*
 * Checks for and launches processes by name, wrapping each failure in a CymeLorException that
 * carries a process error code. ForceStartProcess combines the check and the launch in a polling
 * loop that the gate uses before relaying. ServisProcess calls CheckProcess and StartProcess
 * directly.
 */
using System.Diagnostics;
using CymeLor.Globals;
using CymeLor.Globals.Enums;

namespace DalriRo;

internal class ProcessTrigger
{
    public static bool CheckProcess(string ProcessName)
    {
        try
        {
            // True when at least one process has this name.
            return Process.GetProcessesByName(ProcessName).Length != 0;
        }
        catch (Exception ex)
        {
            throw new CymeLorException("CheckProcess", ex.Message, CymeLorErrorCodes.PROCESS_KONTROL_EDILEMEDI, ex);
        }
    }

    public static void StartProcess(string ProcessName)
    {
        try
        {
            Operations.StartProcess(ProcessName);
            Program.WriteLog("Start Process",$"Uygulama Başlatıldı. Process Name: {ProcessName}", LogTypes.Info);
        }
        catch (Exception ex)
        {
            throw new CymeLorException("StartProcess: " + ProcessName, ex.Message, CymeLorErrorCodes.PROCESS_BASLATILAMADI, ex);
        }
    }
    
    public static bool ForceStartProcess(string ProcessName)
    {
        try
        {
            var sonuc = true;
            var deneme = 0;

            while (sonuc)
            {
                if (!CheckProcess(ProcessName))
                {
                    // The post-increment allows ten launch attempts, and the eleventh missing
                    // check returns false. Each pass sleeps 500 ms, including the pass where the
                    // process is found.
                    if (deneme++ == 10)
                    {
                        return false;
                    }

                    Operations.StartProcess(ProcessName);
                    Program.WriteLog("Start Process",$"Uygulama İmza İsteği Nedeniyle Başlatıldı. Process Name: {ProcessName}", LogTypes.Info);
                }
                else
                {
                    sonuc = false;
                }

                Thread.Sleep(500);
            }

            return true;
        }
        catch (Exception ex)
        {
            // This also re-wraps CymeLorExceptions thrown by CheckProcess, so their code becomes
            // PROCESS_BASLATILAMADI.
            throw new CymeLorException("StartProcess", ex.Message, CymeLorErrorCodes.PROCESS_BASLATILAMADI, ex);
        }
    }
}
