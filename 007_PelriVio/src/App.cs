/*
 * Runs an Avalonia desktop app that keeps going with no window open and listens on a named pipe
 * for update requests. After framework start-up, a background loop opens a pipe server, reads one
 * line from a client and turns it into an UpdateState. Only Update or AutoUpdate lead to a
 * MainWindow being shown on the UI thread. The static _inProcess flag is shared by the loop, the
 * pipe reader and the window's Closed handler, so requests that arrive while a window is open are
 * ignored until it closes.
 */
using Avalonia;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net.Http;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using CymeLor.Globals.Enums;


namespace PelriVio
{
    public class App : Application
    {


        /// <summary>
        /// Set before a window is opened and cleared when it closes or when opening fails; volatile
        /// because the UI thread writes it and the background listener thread reads it.
        /// </summary>
        private static volatile bool _inProcess;
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                // Keeps the process alive with no window open, so the listener keeps running after
                // the update window closes.
                desktop.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
            base.OnFrameworkInitializationCompleted();
            // Called after the base call, so the listener starts only once the application
            // lifetime is set up.
            StartServer(); 
        }

        private void StartServer()
        {
            Task.Run(() =>
            {
                // Each pass serves one client connection; every state other than Update or
                // AutoUpdate, including the UpToDate returned for any rejected or failed message,
                // just loops back to wait again.
                while (true)
                {
                    var updateState = WaitForUpdateMessage();

                    if (updateState is UpdateState.Update or UpdateState.AutoUpdate)
                    {
                        if (_inProcess)
                        {
                            Program.WriteLog("App / StartServer", "Güncelleme süreci devam ediyor, gelen mesaj göz ardı edildi.", LogTypes.Debug);
                            continue;
                        }
                        Program.WriteLog("App / StartServer", "Güncelleme isteği alındı", LogTypes.Warning);
                        _inProcess = true;
                        // Not awaited, so the loop goes straight back to listening while the
                        // window is created on the UI thread.
                        Update(updateState);
                    }
                }
            });
        }

        private UpdateState WaitForUpdateMessage()
        {
            try
            {
                // The same configuration value is both the pipe name and the key expected inside
                // the message.
                using var server = new NamedPipeServerStream(CymeLorConfigurations.NamedPipeServerKey);
                server.WaitForConnection();

                using var reader = new StreamReader(server);
                var message = reader.ReadLine();

                Program.WriteLog("App / WaitForUpdateMessage", $"Gelen Mesaj: {message}", LogTypes.Debug);

                // A client may connect while a window is open; its message is answered with
                // UpToDate and dropped.
                if (_inProcess)
                {
                    Program.WriteLog("App / WaitForUpdateMessage", "Güncelleme süreci devam ediyor, gelen mesaj göz ardı edildi.", LogTypes.Debug);
                    server.Disconnect();
                    return UpdateState.UpToDate;
                }


                if (string.IsNullOrEmpty(message))
                {
                    Program.WriteLog("App / WaitForUpdateMessage", $"Geçersiz güncelleme anahtarı ve güncelleme türü boş", LogTypes.Warning);
                    return UpdateState.UpToDate;
                }

                // Expected form is state#key: "AutoUpdate#k" splits into two parts, while "Update"
                // alone or "Update#k#x" gives a different count and is rejected.
                var info = message.Split("#");

                if (info.Length != 2)
                {
                    Program.WriteLog("App / WaitForUpdateMessage", $"Güncelleme isteği yanlış. Message:{message}", LogTypes.Warning);
                    return UpdateState.UpToDate;
                }




                var strUpdateState = info[0];
                var key = info[1];
                if (key.Equals(CymeLorConfigurations.NamedPipeServerKey))
                {
                    // If the state text does not parse, control falls through to the final
                    // UpToDate.
                    if (Enum.TryParse(strUpdateState, out UpdateState updateState))
                    {
                        server.Disconnect();
                        return updateState;
                    }
                    Program.WriteLog("App / WaitForUpdateMessage", $"Güncelleme türü tespit edilemedi. Güncelleme Türü :{strUpdateState}", LogTypes.Warning);
                }
                else
                {
                    Program.WriteLog("App / WaitForUpdateMessage", $"Geçersiz güncelleme isteği algılandı. Key:{key}", LogTypes.Warning);
                }
            }
            catch (Exception ex)
            {
                Program.WriteLog("App / WaitForUpdateMessage", ex.Message, LogTypes.Error, ex);
            }
            // Shared result for a key mismatch, an unknown state and any exception, which the
            // caller treats as nothing to do.
            return UpdateState.UpToDate;
        }

        private async Task<bool> Update(UpdateState updateState)
        {
            try
            {
                await Task.Run(async () =>
                {
                    // The window must be created on the UI thread; the background task only awaits
                    // the dispatched work.
                    await Dispatcher.UIThread.InvokeAsync(() =>
                    {
                        _inProcess = true;
                        var mainMenu = new MainWindow
                        {
                            UpdateState = updateState
                        };
                        mainMenu.Closed += (_, _) =>
                        {
                            // The first StartServer loop is still listening; a second one would spin on "All pipe instances are busy".
                            _inProcess = false;
                        };
                        mainMenu.Show();
                    });
                });
               
                // True means the window was shown; the flag stays set until the Closed handler
                // clears it.
                return true;
            }
            catch (Exception ex)
            {
                Program.WriteLog("Program / Update", ex.Message, LogTypes.Error, ex);
                // Clearing the flag here lets a later request open a window if dispatching failed.
                _inProcess = false;
                return false;
            }
        }
    }
}
