/*
 * Runs the desktop app from the notification area. On framework start it logs and swallows
 * UI-thread exceptions, switches the desktop lifetime to explicit shutdown, builds the tray icon
 * and menu, and loads remote modules from the base directory. The menu's test item opens one
 * reused TokenTest window. The exit item calls Suicide, which records the user's close, stops the
 * server, disposes the tray icon and ends the lifetime or the process. Run shows a single window
 * and pumps the dispatcher until that window closes.
 */
using System;
using System.Reflection;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Avalonia.Platform;
using Avalonia.Threading;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using Pairs;

namespace CymeLorApp
{
    /// <summary>
    /// CymeLorApp'in Avalonia uygulaması: bildirim alanı simgesi ve menüsü (sertifika testi, çıkış),
    /// uzaktan imza eklentisi yükleyicisi, tek pencereyle çalıştırma (e-YP görüntüleyici).
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Created on the first menu click and kept, so later clicks show and activate the same
        /// window instead of opening another.
        /// </summary>
        private TokenTest _tokenTest;

        public static RemoteModuleLoader RemoteLoader { get; } = new RemoteModuleLoader();

        public TrayIcon TrayIconMenu { get; private set; }

        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            // Arayüz iş parçacığında yakalanmayan hata programı düşürmesin: günlüğe yazılır.
            Dispatcher.UIThread.UnhandledException += (_, e) =>
            {
                Bootstrapper.Log("App", e.Exception.Message, LogTypes.Error, e.Exception);
                e.Handled = true;
            };

            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                // With explicit shutdown, closing the last window (for example the token test)
                // does not end the app; only Shutdown in Suicide does.
                desktop.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                CreateTrayIcon();
                RemoteLoader.Load(AppContext.BaseDirectory);
            }

            base.OnFrameworkInitializationCompleted();
        }

        private void CreateTrayIcon()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var menu = new NativeMenu();
            // Disabled, so it acts only as a label; a null version leaves just "CymeLorApp " as
            // the text.
            menu.Items.Add(new NativeMenuItem("CymeLorApp " + version) { IsEnabled = false });
            var tokenTestItem = new NativeMenuItem("Sertifika Testi");
            tokenTestItem.Click += (_, _) => ShowTokenTest();
            menu.Items.Add(tokenTestItem);
            menu.Items.Add(new NativeMenuItemSeparator());
            var exitItem = new NativeMenuItem("Çıkış");
            exitItem.Click += (_, _) => Suicide();
            menu.Items.Add(exitItem);

            TrayIconMenu = new TrayIcon
            {
                Icon = new WindowIcon(AssetLoader.Open(new Uri("avares://CymeLorApp/Assets/tray.png"))),
                ToolTipText = "CymeLorApp",
                Menu = menu,
                IsVisible = true
            };
            // The same instance is also kept in TrayIconMenu so that Suicide can dispose it.
            TrayIcon.SetIcons(this, new TrayIcons { TrayIconMenu });
        }

        public void ShowTokenTest()
        {
            try
            {
                _tokenTest ??= new TokenTest();
                _tokenTest.Show();
                _tokenTest.Activate();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, because this runs from a menu click handler.
                Bootstrapper.Log("ShowTokenTest", ex.Message, LogTypes.Error, ex);
            }
        }

        /// <summary>
        /// Kullanıcı programı kapattı: DalriRo yeniden başlatmasın diye UserClosed yazılır, sunucu ve simge kapanır, program biter.
        /// </summary>
        public void Suicide()
        {
            try
            {
                // Only a CymeLorException from this setter is caught, and it is logged so that
                // shutdown still goes on.
                CymeLorConfigurations.UserClosed = true;
            }
            catch (CymeLorException te)
            {
                Bootstrapper.Log(te.HataYeri, te.Message, LogTypes.Error, te);
            }

            // Blocks for up to about two seconds while the web server stops, before the icon is
            // removed and the lifetime ends.
            CymeLorAppContext.CloseServer();
            TrayIconMenu?.Dispose();
            // Cleared so that a second call skips disposal through the null-conditional.
            TrayIconMenu = null;

            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.Shutdown();
            }
            else
            {
                // Without a desktop lifetime there is nothing to shut down, so the process exits
                // with code 0.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Verilen pencereyi ana pencere olarak açar ve kapanana dek arayüz döngüsünü çalıştırır.
        /// </summary>
        public void Run(Window window)
        {
            // Closing the window cancels the token, which ends MainLoop; the source is disposed
            // after the loop returns.
            using var closed = new CancellationTokenSource();
            window.Closed += (_, _) => closed.Cancel();
            window.Show();
            Dispatcher.UIThread.MainLoop(closed.Token);
        }
    }
}
