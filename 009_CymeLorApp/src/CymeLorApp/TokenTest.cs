/*
 * Lists each token slot's certificates as carousel pages, lets the user register those
 * certificates with a remote signing hub, and answers the signing requests the hub sends.
 * GetSlotInfo supplies slots, GetSlotInfoListAsync builds pages through CreateSlotPage, and every
 * online sign button goes into _signButtons. Each button's Tag, DataContext and CommandParameter
 * hold its serials, its registration private key and its current status. ChangeStatusAsync and
 * UnChangeStatusAsync register and unregister a certificate, and SigningDecorator syncs buttons
 * with the server. OnSignatureRequestReceived looks up the stored key to decrypt the PIN and sign.
 * Hub state changes start a one-second blink timer whose settling refreshes the status image and
 * may start the reconnect loop.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Threading;
using Pairs;
using Resources.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using CymeLor.Globals.PlugIns.RemoteSignPlugIn;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;

namespace CymeLorApp;

public partial class TokenTest : Window
{
    private const double lblMargin = 100;
    private const double slotHeight = 300;
    private const double progressHeigth = 20;

    /// <summary>
    /// Blink timer. ReconnectionTimerStart creates it, and each tick toggles the remote button. It
    /// stops itself once the hub reaches Connected or Disconnected, then hands off to
    /// ListeningSign.
    /// </summary>
    private DispatcherTimer? _timerReconnection;
    /// <summary>
    /// Guard flag for the TryReconnectAsync polling loop. While it is true, a second call returns
    /// at once. OnReconnected, OnBtnListening_Click and ListeningSign clear it to end or prevent
    /// polling.
    /// </summary>
    private bool _autoReconnection;

    // pagelerin isimlerini toplayan liste
    private readonly List<Border> _pageNames = new();
    /// <summary>
    /// Sign buttons of the pages currently shown. Tag holds object[] { tokenSerial,
    /// certificateSerial, alert panel }, DataContext holds the private key made at registration,
    /// and CommandParameter holds the status image name. Signing requests and status checks find
    /// their button by matching Tag[1] against a certificate serial.
    /// </summary>
    private readonly List<Button> _signButtons = new();

    /// <summary>
    /// Start time of the last automatic connect attempt. DateTime.MinValue makes the elapsed-time
    /// test in TryReconnectAsync pass at once, so the first attempt after a reset is not delayed.
    /// </summary>
    private DateTime _lastConnectionAttemptStart = DateTime.MinValue;

    public TokenTest()
    {
        InitializeComponent();
        PointerPressed += DragAndDrop;
        // OnCertificatesLoaded reloads the pages whenever the bootstrapper reports freshly loaded
        // certificates, for the whole life of the window.
        Bootstrapper.AddCertificatesLoaded(OnCertificatesLoaded);

        var version = Assembly.GetExecutingAssembly().GetName().Version!;
        // The version text is Major, separator, Minor, and the build number is appended only when
        // it is above zero. For example, 2.5.0 gives "2<sep>5" and 2.5.3 gives "2<sep>5<sep>3",
        // where <sep> is the table string.
        var versionStr = $"{version.Major}{LazyStringTable.GetString279()}{version.Minor}";
        if (version.Build > 0)
        {
            versionStr += $"{LazyStringTable.GetString279()}{version.Build}";
        }
        versionLabel.Content = LazyStringTable.GetString365() + versionStr;

        // The customer layout moves the version label, swaps the logo bitmap loaded from a table
        // path and resizes it. Nothing else in the window depends on this branch.
        if (CymeLorConfigurations.CustomizeForCustomer)
        {
            Canvas.SetLeft(versionLabel, 468);
            Canvas.SetTop(versionLabel, 43);
            versionLabel.FontSize = 15;
            logoImage.Source = new Bitmap(LazyStringTable.GetString366());
            logoImage.Margin = new Thickness(0, 20, 0, 10);
            logoImage.Width = 70;
        }

        // Without a loaded remote module the remote button is hidden and the constructor returns
        // before subscribing to hub events. In that case no signing request, reconnect or close
        // handler is ever wired for this window.
        if (App.RemoteLoader.Module == null || !App.RemoteLoader.IsLoaded)
        {
            remoteButton.IsVisible = false;
            return;
        }

        Canvas.SetRight(remoteButton, 25);
        Canvas.SetTop(remoteButton, 25);
        remoteButton.IsVisible = true;

        // Maps the current hub state to a status image and the enabled state of the sign buttons.
        // Connecting and Reconnecting share one image and also start the blink timer, which later
        // settles the image when the state becomes Connected or Disconnected.
        switch (App.RemoteLoader.Module.State)
        {
            case Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected:
                remoteStatusImage.Source =
                    new Bitmap(AssetLoader.Open(new Uri(LazyStringTable.GetString367())));
                ChangeSignatureButtonState(true);
                break;
            case Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Disconnected:
                remoteStatusImage.Source =
                    new Bitmap(
                        AssetLoader.Open(new Uri(LazyStringTable.GetString368())));
                ChangeSignatureButtonState(false);
                break;
            case Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Reconnecting:
                remoteStatusImage.Source =
                    new Bitmap(AssetLoader.Open(new Uri(LazyStringTable.GetString369())));
                ChangeSignatureButtonState(false);
                ReconnectionTimerStart();
                break;
            case Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connecting:
                remoteStatusImage.Source =
                    new Bitmap(AssetLoader.Open(new Uri(LazyStringTable.GetString369())));
                ChangeSignatureButtonState(false);
                ReconnectionTimerStart();
                break;
        }

        // Hub events can arrive off the UI thread, so the handlers below marshal UI work through
        // the dispatcher, except where they only set fields or start the timer.
        App.RemoteLoader.Module.ConnectionClosed += OnConnectionClosed;
        App.RemoteLoader.Module.Reconnected += OnReconnected;
        App.RemoteLoader.Module.Reconnecting += OnReconnecting;
        App.RemoteLoader.Module.SignatureRequestReceived += OnSignatureRequestReceived;
    }

    private void DragAndDrop(object? sender, PointerPressedEventArgs e)
    {
        // A left press anywhere on the window that is not handled by a child starts a window move
        // drag.
        var properties = e.GetCurrentPoint(this).Properties;

        if (properties.IsLeftButtonPressed)
        {
            BeginMoveDrag(e);
        }
    }

    private void OnCloseClick(object? sender, RoutedEventArgs e)
    {
        Hide();
    }

    private void LblLink_PointerPressed(object? sender, RoutedEventArgs e)
    {
        Hide(); // Pencereyi gizle
    }

    private void OnBtnSearchClick(object? sender, RoutedEventArgs e)
    {
        // Queued at background priority with reloadSlots left false, so GetSlotInfo may refresh
        // the bootstrapper's sessions first when none are cached.
        Dispatcher.UIThread.InvokeAsync(() => GetSlotInfoListAsync(),
            DispatcherPriority.Background);
    }

    private async void OnCertificatesLoaded(object? sender, EventArgs e)
    {
        // Passing true forces GetSlotInfo to use the already loaded sessions instead of triggering
        // another refresh, which would fire this event again.
        await Dispatcher.UIThread.InvokeAsync(() => GetSlotInfoListAsync(true));
    }

    protected override void OnSizeChanged(SizeChangedEventArgs e)
    {
        try
        {
            // Each element is centred in the window width minus 20. For a desired width of 800 and
            // a button 100 wide, the button goes at 390 - 50 = 340. The footer buttons sit 10 away
            // from the middle on either side, 25 plus their height above the bottom.
            var left = (DesiredSize.Width - 20) / 2 - actionButton.DesiredSize.Width / 2;
            Canvas.SetLeft(actionButton, left);
            Canvas.SetTop(actionButton, 335);

            var lblCenter = (DesiredSize.Width - 20) / 2 - statusLabel.DesiredSize.Width / 2;
            Canvas.SetLeft(statusLabel, lblCenter);
            Canvas.SetTop(statusLabel, 150);

            Canvas.SetLeft(leftFooterButton, DesiredSize.Width / 2 - leftFooterButton.DesiredSize.Width - 10);
            Canvas.SetTop(leftFooterButton, DesiredSize.Height - 20 - leftFooterButton.DesiredSize.Height - 5);
            Canvas.SetRight(rightFooterButton, DesiredSize.Width / 2 - rightFooterButton.DesiredSize.Width - 10);
            Canvas.SetTop(rightFooterButton, DesiredSize.Height - 20 - rightFooterButton.DesiredSize.Height - 5);
            
            Canvas.SetLeft(contentPanel, 1);
            Canvas.SetTop(contentPanel, 1);
            // The content panel fills the window but leaves 80 at the bottom for the footer and 20
            // on the right. Any exception during layout is rethrown wrapped as an internal
            // application error.
            contentPanel.Height = DesiredSize.Height - 80;
            contentPanel.Width = DesiredSize.Width - 20;
        }
        catch (Exception ex)
        {
            throw new CymeLorException(LazyStringTable.GetString370(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex);
        }
    }

    private void CreatePageNumbers(int pageCount)
    {
        // Dot size is 300 divided by (2n - 1) and capped at 20. Dots are spaced by half their
        // size. For n = 4 the raw 300/7 ≈ 42.9 is capped to 20, giving a total width of 4·20 +
        // 3·10 = 110. For n = 10 the size is ≈15.8 and the width is ≈228.9.
        double triangleSize = 300d / (2 * pageCount - 1);
        if (triangleSize > 20)
            triangleSize = 20;

        var width = pageCount * triangleSize + (pageCount - 1) * (triangleSize / 2);
        // The start x centres the row of dots inside the window width minus the horizontal margins
        // of rootPanel and dotCanvas.
        var widthStart = (Width - rootPanel.Margin.Left - rootPanel.Margin.Right -
                                dotCanvas.Margin.Right - dotCanvas.Margin.Left) / 2 - width / 2;

        for (var page = 0; page < pageCount; page++)
        {
            var border = new Border
            {
                Width = triangleSize,
                Height = triangleSize,
                BorderBrush = Brushes.LightSlateGray,
                BorderThickness = new Thickness(1, 1, 1, 1),
                CornerRadius = new CornerRadius(100, 100)
            };
            border.Classes.Add(LazyStringTable.GetString371());

            Canvas.SetLeft(border, widthStart);
            Canvas.SetTop(border, 100);
            dotCanvas.Children.Add(border);
            // The dots are kept in _pageNames so GetSlotInfoListAsync can fill them in as progress
            // and remove them before the next load.
            _pageNames.Add(border);

            widthStart += triangleSize + triangleSize / 2;
        }
    }

    protected override void OnLoaded(RoutedEventArgs e)
    {
        // Starts the first page load without awaiting it. Later reloads come from the search
        // button and the certificates-loaded event.
        GetSlotInfoListAsync();
    }

    private async Task<List<ISlotInfo>> GetSlotInfoListAsync(bool reloadSlots = false)
    {
        try
        {
            // Buttons and dots from the previous load are dropped first. Otherwise _signButtons
            // would keep buttons of pages that are no longer shown, and signing lookups could
            // match them.
            _signButtons.Clear();
            foreach (var page in _pageNames)
            {
                dotCanvas.Children.Remove(page);
            }

            _pageNames.Clear();

            // During loading the dot canvas is shown and the loading canvas hidden; this is
            // reversed after all pages are built. The short delays give the UI thread a chance to
            // render between steps.
            loadingCanvas.Opacity = 0;
            dotCanvas.Opacity = 1;

            await Task.Delay(10);

            slotCarousel.Items.Clear();

            var slotInfos = await GetSlotInfo(reloadSlots);
            if (slotInfos.Count > 0)
            {
                // Two dots per slot. The first is filled before the slot's session is opened and
                // the second after its pages are added, so three slots give six dots that fill in
                // pairs.
                CreatePageNumbers(slotInfos.Count * 2);

                await Task.Delay(10);

                var page = 0;
                for (var slotIndex = 0; slotIndex < slotInfos.Count; slotIndex++)
                {
                    try
                    {
                        await Task.Delay(10);
                        _pageNames[page].Background = new SolidColorBrush(Colors.DimGray);

                        try
                        {
                            ICymeLorSigner? signer;
                            // A signer with a live session (SessionId above zero) is reused;
                            // otherwise a new session is opened. SigningDecorator makes the same
                            // choice.
                            if (slotInfos[slotIndex].CurrentSigner is { SessionId: > 0 })
                            {
                                signer = slotInfos[slotIndex].CurrentSigner;
                            }
                            else
                            {
                                signer = slotInfos[slotIndex].OpenSession();
                            }

                            // The OnlySigningCertificates setting limits the pages to signing
                            // certificates; otherwise every certificate on the token is listed. A
                            // null signer leaves certs null, which leads to the no-certificate
                            // page below.
                            var certs = CymeLorConfigurations.OnlySigningCertificates
                                ? signer?.SigningCertificates(false)
                                : signer?.Certificates(false);

                            if (certs?.Count > 0)
                            {
                                // One page per certificate. A page number (i + 1) is shown only
                                // when the slot has more than one certificate; -1 hides it. The
                                // slot text is "(slotIndex + 1)<sep>count", so the first of three
                                // slots reads "1<sep>3". These pages are marked online and so
                                // receive a sign button.
                                var pageNumber = certs.Count > 1;
                                for (var i = 0; i < certs.Count; i++)
                                {
                                    var cert = certs[i];
                                    slotCarousel.Items.Add(CreateSlotPage(slotInfos[slotIndex].SlotDescription,
                                        cert.SDNCommonName,
                                        cert.NotBefore.ToShortDateString() + LazyStringTable.GetString78() + cert.NotAfter.ToShortDateString(),
                                        (slotIndex + 1) + LazyStringTable.GetString345() + slotInfos.Count,
                                        LazyStringTable.GetString75(),
                                        pageNumber ? i + 1 : -1,
                                        true, slotInfos[slotIndex].TokenSerialNumber, cert.SerialNumber.ToString()));
                                }
                            }
                            else
                            {
                                // A slot with no certificates still gets a page, marked offline,
                                // so it has an info link instead of a sign button.
                                slotCarousel.Items.Add(CreateSlotPage(slotInfos[slotIndex].SlotDescription,
                                    LazyStringTable.GetString583(),
                                    LazyStringTable.GetString75(),
                                    (slotIndex + 1) + LazyStringTable.GetString345() + slotInfos.Count,
                                    LazyStringTable.GetString584(), -1, false,
                                    LazyStringTable.GetString75(), LazyStringTable.GetString75()));
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure reading one slot becomes an error page plus a log entry,
                            // and the loop moves on to the next slot.
                            slotCarousel.Items.Add(CreateSlotPage(slotInfos[slotIndex].SlotDescription,
                                LazyStringTable.GetString75(),
                                LazyStringTable.GetString75(),
                                (slotIndex + 1) + LazyStringTable.GetString345() + slotInfos.Count,
                                LazyStringTable.GetString585(), -1, false,
                                LazyStringTable.GetString75(), LazyStringTable.GetString75()));
                            Bootstrapper.Log(LazyStringTable.GetString586(), e.Message, LogTypes.ERROR, e);
                        }

                        await Task.Delay(10);

                        // Fills the slot's second dot and moves the index to the next slot's first
                        // dot.
                        ++page;
                        _pageNames[page].Background = new SolidColorBrush(Colors.DimGray);
                        ++page;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // With no slots at all, a single placeholder page is shown and no sign buttons
                // exist.
                slotCarousel.Items.Add(CreateSlotPage(LazyStringTable.GetString587(), LazyStringTable.GetString75(),
                    LazyStringTable.GetString75(), LazyStringTable.GetString75(), LazyStringTable.GetString75(), -1,
                    false, LazyStringTable.GetString75(), LazyStringTable.GetString75()));
            }

            // Started without awaiting, so the pages appear before the server sync finishes. The
            // loaded slot list is passed in so the slots are not read a second time.
            _ = SigningDecorator(slotInfos);

            ChangeArrowButtonState();
            dotCanvas.Opacity = 0;
            loadingCanvas.Opacity = 1;

            // The buttons were created with an enabled state already; this call also sets their
            // opacity from the current hub state.
            ChangeSignatureButtonState(App.RemoteLoader != null && App.RemoteLoader.Module != null &&
                                       App.RemoteLoader.Module.State ==
                                       Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected);

            return slotInfos;
        }
        catch (CymeLorException e)
        {
            // Only this exception type is caught here and logged with its error code, giving an
            // empty list. Other exceptions reach the caller.
            Bootstrapper.Log(e.HataYeri, e.Message + LazyStringTable.GetString588() + e.CymeLorErrorCode.ErrorCode, LogTypes.ERROR, e);
        }

        return new List<ISlotInfo>();
    }

    /// <summary>
    /// The third text parameter is shown as the next line under the common name; the load loop
    /// fills it with the certificate's validity range. An empty signatureCount skips its label, and
    /// pageNumber -1 skips the page-number label.
    /// </summary>
    private StackPanel CreateSlotPage(string slotLabelText, string commonName, string certificateIssuer,
        string signatureCountInfo, string signatureCount, int pageNumber, bool isOnline = false,
        string tokenSerial = "", string certificateSerial = "")
    {
        try
        {
            var pnlCert = new StackPanel
            {
                Width = 750,
                Margin = new Thickness(0, 0, 0, 25)
            };

            var lblLastUsage = new TextBlock
            {
                Foreground = Brushes.White,
                Margin = new Thickness(0, 20, 0, 0),
                Height = 30,
                FontSize = 20,
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = signatureCountInfo
            };
            pnlCert.Children.Add(lblLastUsage);

            var lblSlotLabel = new TextBlock
            {
                Foreground = Brushes.White,
                Height = 30,
                FontSize = 20,
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = slotLabelText
            };
            pnlCert.Children.Add(lblSlotLabel);

            if (pageNumber > -1)
            {
                var lblPageNumber = new TextBlock
                {
                    Foreground = Brushes.Red,
                    Height = 30,
                    FontSize = 20,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Text = LazyStringTable.GetString372() + pageNumber + LazyStringTable.GetString373()
                };
                pnlCert.Children.Add(lblPageNumber);
            }

            var lblCommonName = new TextBlock
            {
                Foreground = Brushes.White,
                Height = 30,
                FontSize = 20,
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = commonName
            };
            pnlCert.Children.Add(lblCommonName);

            var lblCertificateIssuer = new TextBlock
            {
                Foreground = Brushes.White,
                Height = 30,
                FontSize = 20,
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = certificateIssuer
            };
            pnlCert.Children.Add(lblCertificateIssuer);

            if (signatureCount.Length > 0)
            {
                var lblSignatureCount = new TextBlock
                {
                    Foreground = Brushes.Brown,
                    Height = 50,
                    FontSize = 15,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Text = signatureCount
                };
                lblSignatureCount.Classes.Add(LazyStringTable.GetString374());
                pnlCert.Children.Add(lblSignatureCount);
            }

            // Only online pages get the sign controls, and only while a remote module is loaded.
            // The grid has two columns split 51/49 holding the info link and the sign button. A
            // second row 100 high holds a panel spanning both columns, which AlertMessage uses for
            // messages.
            if (App.RemoteLoader.Module != null && App.RemoteLoader.IsLoaded && isOnline)
            {
                var grid = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitions()
                    {
                        new ColumnDefinition(new GridLength(51, GridUnitType.Star)),
                        new ColumnDefinition(new GridLength(49, GridUnitType.Star))
                    },
                    RowDefinitions = new RowDefinitions
                    {
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Auto) { Height = new GridLength(100) },
                    },
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch
                };

                var lblCertStatus = new Button()
                {
                    Content = LazyStringTable.GetString375(),
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 0, 1, 0),
                    FontSize = 10
                };
                lblCertStatus.Classes.Add(LazyStringTable.GetString376());
                ToolTip.SetTip(lblCertStatus, LazyStringTable.GetString377());
                lblCertStatus.Click += OnLblUrlClick;

                var pnlSigningButtons = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Spacing = 5
                };

                var btnSign = new Button
                {
                    Content = LazyStringTable.GetString378(),
                    Classes = { LazyStringTable.GetString379() },
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    IsEnabled = App.RemoteLoader.Module.State ==
                                Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected,
                    Padding = new Thickness(0, 0, 3, 0),
                    Tag = new object[] { tokenSerial, certificateSerial, pnlSigningButtons },
                };
    
                btnSign.Click += BtnSign_Click;
                if (isOnline)
                {
                    _signButtons.Add(btnSign);
                }

                // Sets the initial picture and also stores the image name in CommandParameter,
                // which BtnSign_Click reads as the button's state.
                ChangeSigningStatusImage(btnSign, LazyStringTable.GetString380());

                ToolTip.SetTip(btnSign, LazyStringTable.GetString381());

                Grid.SetColumn(lblCertStatus, 0);
                Grid.SetColumn(btnSign, 1);
                Grid.SetRow(pnlSigningButtons, 1);
                Grid.SetColumnSpan(pnlSigningButtons, 2);

                grid.Children.Add(lblCertStatus);
                grid.Children.Add(btnSign);
                grid.Children.Add(pnlSigningButtons);
                pnlCert.Children.Add(grid);
            }
            else
            {
                var lblInfo = new Button()
                {
                    Content = LazyStringTable.GetString382(),
                    Classes = { LazyStringTable.GetString376() },
                    CornerRadius = new CornerRadius(25)
                };
                lblInfo.Click += OnLblUrlClick;
                pnlCert.Children.Add(lblInfo);
            }

            return pnlCert;
        }
        catch (Exception e)
        {
            // Any failure while building a page is rethrown wrapped as an internal application
            // error. The load loop's catch then turns it into an error page for that slot.
            throw new CymeLorException(LazyStringTable.GetString383(), e.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, e);
        }
    }

    /// <summary>
    /// With instant listening, the bootstrapper's cached sessions are returned as slot infos. They
    /// are refreshed first only when the cache is empty and forceLoad is false. Otherwise a new
    /// PKCS#11 manager lists the slots, and the using declaration disposes it when the method
    /// returns.
    /// </summary>
    private async Task<List<ISlotInfo>> GetSlotInfo(bool forceLoad = false)
    {
        if (CymeLorConfigurations.UseInstantListening)
        {
            if (Bootstrapper.GetSlotSessions().Count == 0 && !forceLoad)
            {
                await Bootstrapper.RefreshCertificatesAsync(false);
            }

            return Bootstrapper.GetSlotSessions().Values.Select(x => x.GetSlotInfo()).ToList();
        }
        else
        {
            using IPkcs11Manager pkcs11Manager = Factory.CreatePkcs11Manager();
            return pkcs11Manager.Slots();
        }
    }

    private void OnConnectionClosed(Exception? arg)
    {
        // Switches to the UI thread before touching controls.
        Dispatcher.UIThread.InvokeAsync(ShowRemoteDisconnected);
    }

    private void ShowRemoteDisconnected()
    {
        remoteStatusImage.Source = new Bitmap(AssetLoader.Open(new Uri(LazyStringTable.GetString368())));
        remoteButton.IsVisible = true;
        ChangeSignatureButtonState(false);
        // Passing null makes SigningDecorator read the slots itself. Because the hub is no longer
        // connected, it resets every sign button to the default image and tooltip.
        SigningDecorator(null);
    }

    private void OnReconnecting(Exception? arg)
    {
        Dispatcher.UIThread.InvokeAsync(() => SigningDecorator(null));
        // Unlike the image reset, the timer start is called directly from the hub callback. It
        // does its own dispatcher hop for the image.
        ReconnectionTimerStart();
    }

    private async Task ReconnectionTimerStart()
    {
        // Only one blink timer runs at a time; a call while it is enabled does nothing, including
        // not disabling buttons again.
        if (_timerReconnection?.IsEnabled ?? false) return;

        ChangeSignatureButtonState(false);
        await Dispatcher.UIThread.InvokeAsync(() =>
            remoteStatusImage.Source = new Bitmap(
                AssetLoader.Open(new Uri(LazyStringTable.GetString369()))));

        // Ticks every second. Each tick toggles the remote button's visibility, so it blinks until
        // the hub state settles.
        _timerReconnection = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        _timerReconnection.Tick += ChangeSigningListeningImage;
        _timerReconnection.IsEnabled = true;
        _timerReconnection.Start();
    }

    private async Task TryReconnectAsync()
    {
        // Polls every 100 ms until an attempt is made or the flag is cleared elsewhere. An attempt
        // needs two things: at least RemoteUsageReconnectionAttempInterval seconds since the last
        // attempt, and the hub Disconnected. With an interval of 30 and a previous attempt 10 s
        // ago, about 200 more polls pass first.
        if (_autoReconnection) return;

        _autoReconnection = true;
        while (_autoReconnection)
        {
            if ((DateTime.Now - _lastConnectionAttemptStart).TotalSeconds >=
                CymeLorConfigurations.RemoteUsageReconnectionAttempInterval
                && App.RemoteLoader.Module != null
                && App.RemoteLoader.Module.State ==
                Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Disconnected)
            {
                // The flag is cleared and the loop left before the connect completes. The blink
                // timer then waits for a settled state, and ListeningSign calls this method again
                // if the hub is still Disconnected, which repeats the cycle.
                _autoReconnection = false;
                _lastConnectionAttemptStart = DateTime.Now;
                _ = App.RemoteLoader.Module.ConnectAsync();
                _ = ReconnectionTimerStart();
                break;
            }

            await Task.Delay(100);
        }
    }

    private void OnButtonNext(object? sender, RoutedEventArgs e)
    {
        // The button stays hidden until ChangeArrowButtonState decides from the new index whether
        // to show it again.
        nextButton.IsVisible = false;

        slotCarousel.Next();
        ChangeArrowButtonState();
    }

    private void OnButtonBack(object? sender, RoutedEventArgs e)
    {
        previousButton.IsVisible = false;

        slotCarousel.Previous();
        ChangeArrowButtonState();
    }

    /// <summary>
    /// With more than one page, the first page shows only Next, the last shows only Previous and
    /// any middle page shows both. With three pages at index 1, both are visible. With zero or one
    /// page, both are hidden.
    /// </summary>
    private void ChangeArrowButtonState()
    {
        if (slotCarousel.Items.Count > 1)
        {
            if (slotCarousel.SelectedIndex == 0)
            {
                nextButton.IsVisible = true;
                previousButton.IsVisible = false;
            }
            else if (slotCarousel.SelectedIndex == slotCarousel.Items.Count - 1)
            {
                nextButton.IsVisible = false;
                previousButton.IsVisible = true;
            }
            else
            {
                nextButton.IsVisible = true;
                previousButton.IsVisible = true;
            }
        }
        else
        {
            nextButton.IsVisible = false;
            previousButton.IsVisible = false;
        }
    }

    /// <summary>
    /// Asks for confirmation before opening the configured online test URL. Both exception types
    /// are logged the same way so nothing escapes this async void handler.
    /// </summary>
    private static async void OnLblUrlClick(object? sender, RoutedEventArgs e)
    {
        try
        {
            var confirmed = await ConfirmOnlineTestAsync();

            if (confirmed)
            {
                Operations.OpenUrl(CymeLorConfigurations.OnlineTestUrl);
            }
        }
        catch (CymeLorException ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString6(), ex.Message, LogTypes.ERROR, ex);
        }
        catch (Exception ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString6(), ex.Message, LogTypes.ERROR, ex);
        }
    }

    private static Task<bool> ConfirmOnlineTestAsync()
    {
        // The dialog is not modal. The task completes through the TaskCompletionSource once a
        // button is clicked or the window is closed.
        var completion = new TaskCompletionSource<bool>();

        var dialog = new Window
        {
            Title = LazyStringTable.GetString377(),
            Width = 460,
            Height = 180,
            CanResize = false,
            ShowInTaskbar = true,
            WindowStartupLocation = WindowStartupLocation.CenterScreen,
            Topmost = true
        };

        var title = new TextBlock
        {
            Text = LazyStringTable.GetString377(),
            FontSize = 16,
            FontWeight = FontWeight.SemiBold,
            Margin = new Thickness(0, 0, 0, 8)
        };

        // When no URL is configured, a table string is shown in the message instead. OpenUrl still
        // receives the configured value.
        var url = string.IsNullOrEmpty(CymeLorConfigurations.OnlineTestUrl)
            ? LazyStringTable.GetString384()
            : CymeLorConfigurations.OnlineTestUrl;

        var message = new TextBlock
        {
            Text = LazyStringTable.GetString385() + url + LazyStringTable.GetString386(),
            TextWrapping = TextWrapping.Wrap,
            Margin = new Thickness(0, 0, 0, 16)
        };

        var confirmButton = new Button
        {
            Content = LazyStringTable.GetString387(),
            Padding = new Thickness(14, 6),
            IsDefault = true
        };

        var cancelButton = new Button
        {
            Content = LazyStringTable.GetString388(),
            Padding = new Thickness(14, 6),
            IsCancel = true
        };

        var buttons = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Right,
            Spacing = 8
        };
        buttons.Children.Add(cancelButton);
        buttons.Children.Add(confirmButton);

        var content = new StackPanel { Margin = new Thickness(20) };
        content.Children.Add(title);
        content.Children.Add(message);
        content.Children.Add(buttons);

        dialog.Content = content;

        // TrySetResult keeps the first result. Confirm sets true and then Close raises Closed,
        // whose TrySetResult(false) is ignored. Closing the window directly yields false.
        confirmButton.Click += (_, _) =>
        {
            completion.TrySetResult(true);
            dialog.Close();
        };
        cancelButton.Click += (_, _) =>
        {
            completion.TrySetResult(false);
            dialog.Close();
        };
        dialog.Closed += (_, _) => completion.TrySetResult(false);

        dialog.Show();
        dialog.Activate();

        return completion.Task;
    }

    private async void OnBtnListening_Click(object? sender, RoutedEventArgs e)
    {
        // Any pending automatic reconnect loop is stopped, because the user's choice now decides
        // the connection.
        _autoReconnection = false;

        if (App.RemoteLoader.Module?.State ==
            Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected)
        {
            // Connected or Connecting is treated as a user disconnect and recorded in
            // UserClosedRemoteModule. The disconnect is not awaited.
            _ = App.RemoteLoader.Module.DisconnectAsync();
            CymeLorConfigurations.UserClosedRemoteModule = true;
        }
        else if (App.RemoteLoader.Module?.State ==
                 Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connecting)
        {
            _ = App.RemoteLoader.Module.DisconnectAsync();
            CymeLorConfigurations.UserClosedRemoteModule = true;
        }
        else if (App.RemoteLoader.Module?.State ==
                 Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Disconnected)
        {
            // The blink timer starts before connecting so the image shows progress. The flag is
            // cleared only after ConnectAsync completes.
            _ = ReconnectionTimerStart();
            await App.RemoteLoader.Module.ConnectAsync();
            CymeLorConfigurations.UserClosedRemoteModule = false;
        }
        else if (App.RemoteLoader.Module?.State ==
                 Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Reconnecting)
        {
            // Reconnecting is also ended by a disconnect, but here the flag is set to false,
            // unlike the other disconnect branches. If there is no module, no branch runs.
            _ = App.RemoteLoader.Module.DisconnectAsync();
            CymeLorConfigurations.UserClosedRemoteModule = false;
        }
    }

    private void OnReconnected(string? arg)
    {
        // Only stops the reconnect loop. The image and buttons are updated by the blink timer once
        // it sees Connected.
        _autoReconnection = false;
    }

    private void ChangeSigningListeningImage(object? sender, EventArgs e)
    {
        remoteButton.IsVisible = !remoteButton.IsVisible;
        if (App.RemoteLoader.Module?.State is Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected
            or Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Disconnected)
        {
            // The timer only raises this event after ReconnectionTimerStart has assigned it, so it
            // is not null here. Stopping on Connected or Disconnected hands off to ListeningSign,
            // which makes the button visible again whatever the last toggle left.
            _timerReconnection!.Stop();
            _timerReconnection.IsEnabled = false;
            Dispatcher.UIThread.InvokeAsync(ListeningSign);
        }
    }

    private void ListeningSign()
    {
        // The asset URI is a table prefix, then the image name, then a table suffix, the same
        // pattern ChangeSigningStatusImage uses.
        var imageName = App.RemoteLoader.Module?.State ==
                        Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected
            ? LazyStringTable.GetString409()
            : LazyStringTable.GetString408();

        ChangeSignatureButtonState(
            App.RemoteLoader.Module?.State ==
            Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected);
        // Re-syncs the sign buttons with the server when connected, or resets them to default when
        // not.
        SigningDecorator(null);

        remoteStatusImage.Source = new Bitmap(
            AssetLoader.Open(new Uri(
                LazyStringTable.GetString391() + imageName + LazyStringTable.GetString392())));
        remoteButton.IsVisible = true;

        if (App.RemoteLoader.Module?.State ==
            Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Disconnected)
        {
            // Started without awaiting. If the hub is Disconnected, polling begins. Otherwise the
            // loop state is reset and the last-attempt time is set to MinValue, so after a later
            // disconnect the first attempt is not delayed.
            TryReconnectAsync();
        }
        else
        {
            _autoReconnection = false;
            _lastConnectionAttemptStart = DateTime.MinValue;
        }
    }

    private async Task OnSignatureRequestReceived(RemoteSignRequest request)
    {
        // Requests are answered through the hub module, so nothing is done without one.
        if (App.RemoteLoader.Module == null) return;

        try
        {
            // Online Sign Request
            if (request.RequestType == RemoteRequestType.Sign)
            {
                // The required fields are checked first. A missing one throws, and the generic
                // catch below sends a failure response with that message.
                if (request.Signer == null)
                {
                    throw new Exception(LazyStringTable.GetString595());
                }
                if (request.RequestId == null)
                {
                    throw new Exception(LazyStringTable.GetString596());
                }

                if (string.IsNullOrEmpty(request.LicenseKey))
                {
                    throw new Exception(LazyStringTable.GetString597());
                }

                if (string.IsNullOrEmpty(request.EncryptedPin))
                {
                    throw new Exception(LazyStringTable.GetString598());
                }

                // 1. Lisans anahtarını ayarla
                Factory.SetLicense(new System.Threading.Manager.LicenseKey(request.LicenseKey));

                // The signer and certificate are found by token serial and certificate serial. A
                // null certificate takes the failure branch below.
                var (signer, cert) = await Signers.BuildSignerAndCertificate(request.Signer.SlotSerial,
                    request.Signer.CertificateSerial);

                if (cert != null)
                {
                    // 3. İmza parametrelerini oluştur
                    var signParams = new SignatureParameters
                    {
                        SigningCertificate = cert,
                        SignaturePackaging = (SignaturePackaging)request.Packaging,
                        SignaturePolicyProfile = SignaturePolicyProfile.GetSignatureProfileByOid(request.SignatureProfile ?? SignaturePolicyProfile.None.Oid),
                        SignatureType = (SignatureType)request.SignatureType,
                        SignatureAlgorithm = SignatureAlgorithm.GetByName(request.SignatureAlgorithm ??
                                                                          SignatureAlgorithm.Sha256WithRsaSignature
                                                                              .Name),
                    };

                    // The policy type is NO_POLICY only when the lookup returns the very same None
                    // instance (reference comparison); any other profile gives EXPLICIT.
                    signParams.SignaturePolicyType = ReferenceEquals(signParams.SignaturePolicyProfile, SignaturePolicyProfile.None)
                        ? SignaturePolicyType.NO_POLICY
                        : SignaturePolicyType.EXPLICIT;

                    if (!string.IsNullOrEmpty(request.EncryptedTimestampSettings))
                    {
                        // The settings are Base64-decoded and decrypted, then split by a table
                        // separator. The second part is split again, and its first three fields go
                        // to CreateTimeStampSettings while the fourth names the digest algorithm.
                        // Fewer fields cause an index error, which the generic catch reports as a
                        // failure.
                        var decrypted = Operations.DecryptData(
                                Convert.FromBase64String(request.EncryptedTimestampSettings ?? LazyStringTable.GetString75()),
                                Operations.Osolominyo(LazyStringTable.GetString599()))
                            .Split(LazyStringTable.GetString600(), StringSplitOptions.None);
                        var time = decrypted[1].Split(LazyStringTable.GetString543(), StringSplitOptions.None);
                        signParams.TimeStampSettings = Factory.CreateTimeStampSettings(time[0], time[1], time[2],
                            DigestAlgorithm.GetByName(time[3]));
                    }

                    // PAdES fields are set only for PAdES-based types, with missing texts replaced
                    // by the table default.
                    if (signParams.SignatureType.GetSignatureBaseType() == BaseSignatureType.PAdES)
                    {
                        signParams.PAdESReason = request.PAdESReason ?? LazyStringTable.GetString75();
                        signParams.PAdESContact = request.PAdESContact ?? LazyStringTable.GetString75();
                        signParams.PAdESLocation = request.PAdESLocation ?? LazyStringTable.GetString75();
                        signParams.PAdESTitle = request.PAdESTitle ?? LazyStringTable.GetString75();
                        signParams.PAdESCertificationLevel =
                            (CertificationLevel)request.PAdESCertificationLevel;

                        signParams.PAdESShowStandartSignAppearance =
                            request.PadesShowStandardSignAppearance;
                        signParams.PAdESStandartSignAppearanceOpacity =
                            request.PAdESStandartSignAppearanceOpacity;
                        signParams.PAdESStandartSignAppearanceX = float.Parse(
                            request.PadesShowStandardSignAppearanceX.ToString(CultureInfo.InvariantCulture));
                        signParams.PAdESStandartSignAppearanceY = float.Parse(
                            request.PadesShowStandardSignAppearanceY.ToString(CultureInfo.InvariantCulture));
                        signParams.PAdESAdditionsBeforeSignature =
                            Utils.ParsePAdESTextBeforeSignJson(request.PadesAdditionBeforeSignature);
                    }

                    var privateKey = LazyStringTable.GetString75();
                    // _signButtons belongs to the UI, so the lookup runs on the dispatcher. The
                    // private key stored by ChangeStatusAsync is matched by certificate serial,
                    // and here the last matching button wins. With no match, the table default key
                    // is passed on to PIN decryption.
                    await Dispatcher.UIThread.InvokeAsync(() =>
                    {
                        foreach (var button in _signButtons)
                        {
                            if (button.Tag is object[] { Length: 3 } tag &&
                                tag[1].ToString() == request.Signer.CertificateSerial &&
                                button.DataContext is string key)
                            {
                                privateKey = key;
                            }
                        }
                    });

                    // PIN şifresini çöz
                    var pin = Utils.DecryptWithPrivateKey(privateKey, request.EncryptedPin);

                    // 2. Signer'ı başlat ve oturum aç
                    Signers.Authenticator(request.Signer.SlotSerial, pin, signer);

                    // Each file's data is replaced in place by its signature, so
                    // request.ToBeSigned is returned below as the signed files.
                    foreach (var toBeSigned in request.ToBeSigned)
                    {
                        IContent content = Factory.CreateContent(toBeSigned.FileData);
                        toBeSigned.FileData = signer.Sign(content, signParams);
                    }

                    // With instant listening the signer is left open; otherwise it is logged out
                    // and disposed after signing.
                    if (!CymeLorConfigurations.UseInstantListening)
                    {
                        signer.Logout();
                        signer.Dispose();
                    }

                    var responseData = new RemoteSignResponse
                    {
                        RequestId = request.RequestId,
                        IsSuccess = true,
                        SignedFiles = request.ToBeSigned,
                        SignerId = cert.SDNSerialNumber,
                        SignerName = cert.SDNCommonName,
                        CertificateSerial = cert.SerialNumber.ToString()
                    };

                    ClientRequestResult result;
                    // Without a stream id, the response is submitted normally; with one, it goes
                    // through the stream channel.
                    if (string.IsNullOrEmpty(request.StreamId))
                        result =
                            await App.RemoteLoader.Module.SubmitSignResponse(responseData);
                    else
                    {
                        result =
                            await App.RemoteLoader.Module.SendSignedStreamData(responseData);
                    }

                    Bootstrapper.Log(LazyStringTable.GetString601(),
                        $"{LazyStringTable.GetString602()}{result.IsSuccess}{LazyStringTable.GetString603()}{request.RequestId}",
                        LogTypes.INFO, null);
                }
                else
                {
                    // A certificate that cannot be found still gets an explicit failure response,
                    // so the request is answered.
                    var responseData = new RemoteSignResponse
                    {
                        RequestId = request.RequestId,
                        IsSuccess = false,
                        ErrorMessage = LazyStringTable.GetString604(),
                        CertificateSerial = cert?.SerialNumber.ToString() ?? LazyStringTable.GetString75()
                    };

                    var result =
                        await App.RemoteLoader.Module.SubmitSignResponse(responseData);
                    Bootstrapper.Log(LazyStringTable.GetString601(),
                        $"{LazyStringTable.GetString602()}{result.IsSuccess}{LazyStringTable.GetString603()}{request.RequestId}",
                        LogTypes.INFO, null);
                }
            }

            //Offline Sign Request
            else if (request.RequestType == RemoteRequestType.OfflineSign)
            {
                if (request.Signer == null)
                {
                    throw new Exception(LazyStringTable.GetString595());
                }

                if (string.IsNullOrEmpty(request.LicenseKey))
                {
                    throw new Exception(LazyStringTable.GetString597());
                }

                if (string.IsNullOrEmpty(request.EncryptedPin))
                {
                    throw new Exception(LazyStringTable.GetString598());
                }

                // 1. Lisans anahtarını ayarla
                Factory.SetLicense(new System.Threading.Manager.LicenseKey(request.LicenseKey));

                var (signer, cert) = await Signers.BuildSignerAndCertificate(request.Signer.SlotSerial,
                    request.Signer.CertificateSerial);

                if (cert != null)
                {
                    // 3. İmza parametrelerini oluştur
                    var signParams = new SignatureParameters()
                    {
                        SigningCertificate = cert,
                        SignaturePackaging = SignaturePackaging.Detached,
                        SignaturePolicyProfile = SignaturePolicyProfile.None,
                        SignatureType = SignatureType.PKCS7,
                        SignatureAlgorithm = SignatureAlgorithm.Sha256WithRsaSignature,
                    };

                    IContent content =
                        Factory.CreateContent(request.ToBeSigned[0].FileData);

                    // Same key lookup as the online path, but it stops at the first matching
                    // button.
                    var privateKey = LazyStringTable.GetString75();
                    await Dispatcher.UIThread.InvokeAsync(() =>
                    {
                        foreach (var button in _signButtons)
                        {
                            if (button.Tag is object[] { Length: 3 } tag &&
                                tag[1].ToString() == request.Signer.CertificateSerial &&
                                button.DataContext is string key)
                            {
                                privateKey = key;
                                return;
                            }
                        }
                    });

                    // PIN şifresini çöz
                    var pin = Utils.DecryptWithPrivateKey(privateKey, request.EncryptedPin);

                    // 2. Signer'ı başlat ve oturum aç
                    Signers.Authenticator(request.Signer.SlotSerial, pin, signer);

                    var signedData =
                        signer.Sign(content, signParams);

                    if (!CymeLorConfigurations.UseInstantListening)
                    {
                        signer.Logout();
                        signer.Dispose();
                    }

                    // The signature is Base64-encoded into a login token built with the same
                    // private key and the signer's common serial. The client URL falls back to a
                    // table string.
                    var tokenService = new TokenService(privateKey);
                    var loginToken =
                        tokenService.CreateLoginToken(request.Signer.CommonSerial,
                            Convert.ToBase64String(signedData), request.ClientUrl ?? LazyStringTable.GetString30());

                    // The response uses a fixed request and file id from the table instead of the
                    // request's id, and carries the login token.
                    var responseData = new RemoteSignResponse()
                    {
                        RequestId = LazyStringTable.GetString605(),
                        IsSuccess = true,
                        SignedFiles = new List<RemoteSigningFileData>()
                        {
                            new()
                            {
                                RequestFileId = LazyStringTable.GetString605(),
                                FileData = signedData
                            }
                        },
                        AuthToken = loginToken,
                        SignerName = cert.SDNCommonName,
                        CertificateSerial = cert.SerialNumber.ToString()
                    };

                    var result =
                        await App.RemoteLoader.Module.SubmitSignResponse(responseData);
                    Bootstrapper.Log(LazyStringTable.GetString601(),
                        $"{LazyStringTable.GetString606()}{result.IsSuccess}{LazyStringTable.GetString607()}{request.Signer.CertificateSerial}{LazyStringTable.GetString608()}{request.Signer.CommonName}",
                        LogTypes.INFO, null);
                }
                else
                {
                    var responseData = new RemoteSignResponse()
                    {
                        RequestId = LazyStringTable.GetString75(),
                        IsSuccess = false,
                        ErrorMessage = LazyStringTable.GetString604(),
                        CertificateSerial = cert?.SerialNumber.ToString() ?? LazyStringTable.GetString75()
                    };

                    var result =
                        await App.RemoteLoader.Module.SubmitSignResponse(responseData);
                    Bootstrapper.Log(LazyStringTable.GetString601(),
                        $"{LazyStringTable.GetString609()}{result.IsSuccess}{LazyStringTable.GetString607()}{request.Signer.CertificateSerial}{LazyStringTable.GetString608()}{request.Signer.CommonName}",
                        LogTypes.INFO, null);
                }
            }

            else if (request.RequestType == RemoteRequestType.CheckSigner)
            {
                // The handler runs on the UI thread and awaits the whole async lambda.
                // AdditionalData carries the certificate serial to check, and a missing value
                // throws and is reported by the catch below.
                await Dispatcher.UIThread.InvokeAsync(async () =>
                {
                    if (request.AdditionalData == null)
                    {
                        throw new Exception(LazyStringTable.GetString682());
                    }

                    foreach (var button in _signButtons)
                    {
                        if (button.Tag is not object[] tag || tag.Length != 3 ||
                            tag[1].ToString() != request.AdditionalData) continue;

                        // Only a button whose stored status is the registered image (set by
                        // ChangeStatusAsync on success) is cycled. Unregister starts without being
                        // awaited, then after 10 s it is registered again with a new key pair, so
                        // each matching button adds 10 s.
                        if (button.CommandParameter is string status && status == LazyStringTable.GetString389())
                        {
                            UnChangeStatusAsync(button);
                            await Task.Delay(10000);
                            ChangeStatusAsync(button);
                        }
                    }
                });
            }
        }
        catch (CymeLorException e)
        {
            // Both catches log the error, with the inner message appended when present. They then
            // send a failure response using the request id and certificate serial, or table
            // defaults when these are missing.
            Bootstrapper.Log(e.HataYeri, e.Message + (e.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + e.InnerException.Message), LogTypes.ERROR, e.InnerException ?? e);

            var errorResponse = new RemoteSignResponse()
            {
                RequestId = request.RequestId ?? LazyStringTable.GetString75(),
                IsSuccess = false,
                ErrorMessage = e.Message,
                CertificateSerial = request.Signer?.CertificateSerial ?? LazyStringTable.GetString75()
            };

            var result =
                await App.RemoteLoader.Module.SubmitSignResponse(errorResponse);
            Bootstrapper.Log(LazyStringTable.GetString601(),
                $"{LazyStringTable.GetString602()}{result.IsSuccess}{LazyStringTable.GetString603()}{request.RequestId ?? LazyStringTable.GetString75()}",
                LogTypes.INFO, null);
        }
        catch (Exception e)
        {
            Bootstrapper.Log(LazyStringTable.GetString601(), e.Message + (e.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + e.InnerException.Message), LogTypes.ERROR, e.InnerException ?? e);

            var errorResponse = new RemoteSignResponse()
            {
                RequestId = request.RequestId ?? LazyStringTable.GetString75(),
                IsSuccess = false,
                ErrorMessage = e.Message,
                CertificateSerial = request.Signer?.CertificateSerial ?? LazyStringTable.GetString75()
            };

            var result =
                await App.RemoteLoader.Module.SubmitSignResponse(errorResponse);
            Bootstrapper.Log(LazyStringTable.GetString601(),
                $"{LazyStringTable.GetString602()}{result.IsSuccess}{LazyStringTable.GetString603()}{request.RequestId ?? LazyStringTable.GetString75()}",
                LogTypes.INFO, null);
        }
    }

    private void BtnSign_Click(object? sender, RoutedEventArgs e)
    {
        try
        {
            // The status image name in CommandParameter acts as the toggle: the registered image
            // leads to unregistering, and any other image leads to registering. Both calls are
            // async void and are not awaited.
            if (App.RemoteLoader.Module != null && sender is Button button)
            {
                if (button.CommandParameter != null &&
                    button.CommandParameter.Equals(LazyStringTable.GetString389()))
                {
                    UnChangeStatusAsync(button);
                }
                else
                {
                    ChangeStatusAsync(button);
                }
            }
        }
        catch (CymeLorException ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString390(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
        catch (Exception ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString390(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
    }

    private void ChangeSignatureButtonState(bool enabled)
    {
        // Writes the flag to the console, then updates the buttons on the UI thread. Disabled
        // buttons are also dimmed to 30% opacity.
        Console.WriteLine(enabled.ToString());
        Dispatcher.UIThread.InvokeAsync(() =>
        {
            foreach (var button in _signButtons)
            {
                button.IsEnabled = enabled;
                button.Opacity = enabled ? 1 : 0.3;
            }
        });
    }

    private async Task SigningDecorator(List<ISlotInfo>? slotInfos)
    {
        try
        {
            Console.WriteLine(LazyStringTable.GetString592());
            if (slotInfos == null)
            {
                // Null means the caller has no slot list, so the slots are read here without
                // forcing a refresh.
                slotInfos = await GetSlotInfo(false);
            }

            if (App.RemoteLoader.Module != null &&
                App.RemoteLoader.Module.State == Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected)
            {
                // The server returns the certificate serials it holds as online for this machine's
                // MAC address. Anything other than a successful object array is treated as an
                // empty list.
                var result = await App.RemoteLoader.Module.GetOnlineCerttificateList(Utils.GetMacAddress());
                var onlineSerials = result != null && result.IsSuccess && result.Data is object[] data
                    ? data.Select(x => x.ToString() ?? string.Empty).ToList()
                    : new List<string>();
                var certificates = new List<X509Certificate>();

                // With no slots, every serial the server lists is sent to DoOfflineSignatureAsync.
                if (slotInfos.Count == 0)
                {
                    result = await App.RemoteLoader.Module.DoOfflineSignatureAsync(onlineSerials.ToArray());
                    if (result.IsSuccess)
                    {
                        Bootstrapper.Log(LazyStringTable.GetString593(), LazyStringTable.GetString594(), LogTypes.INFO, null);
                    }
                }

                foreach (var slotInfo in slotInfos)
                {
                    var signer = slotInfo.CurrentSigner is { SessionId: > 0 }
                        ? slotInfo.CurrentSigner
                        : slotInfo.OpenSession();
                    if (signer == null) continue;

                    var slotCertificates = CymeLorConfigurations.OnlySigningCertificates
                        ? signer.SigningCertificates(false)
                        : signer.Certificates(false);

                    if (slotCertificates != null)
                    {
                        // Serials present on each slot are removed from the list cumulatively, and
                        // whatever is still left is sent after each slot. For a server list [A, B,
                        // C], a first slot holding A sends [B, C], and a second slot holding B
                        // sends [C] again.
                        onlineSerials.RemoveAll(serial =>
                            slotCertificates.Any(x => x.SerialNumber.ToString() == serial));
                    }

                    if (onlineSerials.Count > 0)
                    {
                        result = await App.RemoteLoader.Module.DoOfflineSignatureAsync(onlineSerials.ToArray());
                        if (result.IsSuccess)
                        {
                            Bootstrapper.Log(LazyStringTable.GetString593(), LazyStringTable.GetString594(), LogTypes.INFO, null);
                        }
                    }

                    if (slotCertificates != null)
                    {
                        certificates.AddRange(slotCertificates);
                    }
                }

                if (certificates.Count > 0)
                {
                    var serials = certificates.Select(x => x.SerialNumber.ToString()).ToArray();
                    // The server reports registration status per local serial. Buttons whose value
                    // parses as true are registered again through ChangeStatusAsync, which also
                    // creates a fresh key pair for them.
                    result = await App.RemoteLoader.Module.GetThereRegistrationRequests(serials);

                    if (result.IsSuccess && result.Data is Dictionary<object, object> registrations)
                    {
                        foreach (var button in _signButtons)
                        {
                            if (button.Tag is object[] { Length: 3 } tag &&
                                registrations.TryGetValue(tag[1].ToString() ?? LazyStringTable.GetString75(), out var value) &&
                                bool.TryParse(value.ToString(), out var registered) && registered)
                            {
                                ChangeStatusAsync(button);
                            }
                        }
                    }
                }
            }
            else
            {
                // When the hub is not connected, every button is reset to the default image and
                // tooltip.
                foreach (var button in _signButtons)
                {
                    ChangeSigningStatusImage(button, LazyStringTable.GetString380());
                    ToolTip.SetTip(button, LazyStringTable.GetString381());
                }
            }
        }
        catch (CymeLorException ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString593(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
        catch (Exception ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString593(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
    }

    /// <summary>
    /// Builds the registration DTO for a certificate without contacting the server. It returns null
    /// when the slot or certificate cannot be found, because the exceptions thrown for a missing
    /// dictionary key or certificate are caught and logged here.
    /// </summary>
    private async Task<SignerDto?> SetSigningStatusActive(string slotSerial, string certificateSerial)
    {
        try
        {
            X509Certificate selectedCertificate;
            SlotSession slotSession;

            if (CymeLorConfigurations.UseInstantListening)
            {
                if (Bootstrapper.GetSlotSessions().Count == 0)
                {
                    await Bootstrapper.RefreshCertificatesAsync(false);
                }

                // The session dictionary is indexed by slot serial, so an unknown serial throws
                // and ends in the logged null result.
                slotSession = Bootstrapper.GetSlotSessions()[slotSerial];
                selectedCertificate = slotSession.GetCertificates(false)
                                          .FirstOrDefault(x => x.SerialNumber.ToString() == certificateSerial)
                                      ?? throw new InvalidOperationException(LazyStringTable.GetString589() + certificateSerial);
            }
            else
            {
                using IPkcs11Manager pkcs11Manager = Factory.CreatePkcs11Manager();
                var slotInfo = pkcs11Manager.FindSlot(slotSerial);
                if (slotInfo == null) return null;

                var signer = slotInfo.OpenSession();
                selectedCertificate = signer.Certificates(false)
                                          ?.FirstOrDefault(x => x.SerialNumber.ToString() == certificateSerial)
                                      ?? throw new InvalidOperationException(LazyStringTable.GetString589() + certificateSerial);
                // Outside instant mode, a one-off SlotSession is wrapped around the freshly opened
                // slot, with -1 passed as its last argument, only to read the slot description and
                // serial.
                slotSession = new SlotSession(slotInfo, signer.Certificates(false), -1);
            }

            return new SignerDto()
            {
                CommonName = selectedCertificate.SDNCommonName,
                CommonSerial = selectedCertificate.SDNSerialNumber,
                CertificateIssuer = selectedCertificate.IDNCommonName,
                CertificateSerial = selectedCertificate.SerialNumber.ToString(),
                CertificateStart = selectedCertificate.NotBefore.ToString(LazyStringTable.GetString590()),
                CertificateEnd = selectedCertificate.NotAfter.ToString(LazyStringTable.GetString590()),
                IpAddress = Utils.GetIpAddress(),
                MacAddress = Utils.GetMacAddress(),
                MachineName = Utils.GetMachineName(),
                SlotLabel = slotSession.GetSlotInfo().SlotDescription,
                SlotSerial = slotSession.GetSlotInfo().TokenSerialNumber,
                PublicKey = LazyStringTable.GetString75()
            };
        }
        catch (CymeLorException ex)
        {
            Bootstrapper.Log(ex.HataYeri, ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
        catch (Exception ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString591(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }

        return null;
    }

    private async Task AlertMessage(StackPanel message, string alertMessage)
    {
        // Replaces whatever the panel showed with an icon and the message, shows it for three
        // seconds and then hides it.
        message.Children.Clear();
        message.Children.Add(new Image
        {
            Source = new Bitmap(
                AssetLoader.Open(
                    new Uri(LazyStringTable.GetString622()))),
            Width = 30,
            Height = 20,
            VerticalAlignment = VerticalAlignment.Center
        });
        message.Children.Add(new TextBlock
        {
            Foreground = Brushes.White,
            Height = 24,
            FontSize = 15,
            HorizontalAlignment = HorizontalAlignment.Center,
            Text = alertMessage,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 41)
        });

        message.IsVisible = true;

        await Task.Delay(3000);
        message.IsVisible = false;
    }

    private async void ChangeStatusAsync(Button sender)
    {
        try
        {
            if (App.RemoteLoader.Module != null && sender.Tag is object[] { Length: 3 } tag)
            {
                var panel = tag[2] as StackPanel;
                // The alert panel from the Tag is cleared first so an earlier message does not
                // remain.
                panel?.Children.Clear();

                var dto = await SetSigningStatusActive(tag[0].ToString() ?? LazyStringTable.GetString75(),
                    tag[1].ToString() ?? LazyStringTable.GetString75());
                // Without a DTO nothing is sent and the button keeps its previous image.
                if (dto == null) return;
                
                ChangeSigningStatusImage(sender, LazyStringTable.GetString610());
                
                // A new key pair is made for each registration. The public key goes to the server,
                // and the private key is kept in the button's DataContext, where signing requests
                // later look it up to decrypt the PIN.
                var keys = Utils.CreateAndSetKeyPair();
                var privateKey = keys.Item1;
                var publicKey = keys.Item2;
                dto.PublicKey = publicKey;
                sender.DataContext = privateKey;
                
                var result =
                    await App.RemoteLoader.Module.RegisterSignaturesAsync(dto);
                if (result.IsSuccess)
                {
                    // Success stores the registered image name, which BtnSign_Click and status
                    // checks read as "registered", and hides the alert panel.
                    ChangeSigningStatusImage(sender, LazyStringTable.GetString389());
                    ToolTip.SetTip(sender, LazyStringTable.GetString611());
                    if (panel != null) panel.IsVisible = false;
                }
                else
                {
                    // On failure the default image is set first. Without an alert panel the method
                    // stops there; otherwise the error code chooses a specific image, tooltip and
                    // three-second message.
                    ChangeSigningStatusImage(sender, LazyStringTable.GetString380());
                    if (panel == null) return;
                    if (result.ErrorCode?.ErrorCode == CymeLorErrorCodes.UZAK_KULLANIM_SERTIFIKA_ENGELLENMIS.ErrorCode)
                    {
                        ChangeSigningStatusImage(sender, LazyStringTable.GetString612());
                        ToolTip.SetTip(sender, LazyStringTable.GetString381());
                        await AlertMessage(panel, LazyStringTable.GetString613());
                    }
                    else if (result.ErrorCode?.ErrorCode ==
                             CymeLorErrorCodes.UZAK_KULLANIM_SERTIFIKA_IZIN_SINIRLARI_DISINDA.ErrorCode)
                    {
                        ChangeSigningStatusImage(sender, LazyStringTable.GetString614());
                        ToolTip.SetTip(sender, LazyStringTable.GetString381());
                        await AlertMessage(panel, LazyStringTable.GetString615());
                    }
                    else if (result.ErrorCode?.ErrorCode ==
                             CymeLorErrorCodes.UZAK_KULLANIM_SUNUCU_BAGLANTISI_BULUNAMADI.ErrorCode)
                    {
                        ChangeSigningStatusImage(sender, LazyStringTable.GetString380());
                        ToolTip.SetTip(sender, LazyStringTable.GetString381());
                        await AlertMessage(panel, LazyStringTable.GetString616());
                    }
                    else if (result.ErrorCode?.ErrorCode ==
                             CymeLorErrorCodes.UZAK_KULLANIM_SERTIFIKA_ONAY_BEKLIYOR.ErrorCode)
                    {
                        ChangeSigningStatusImage(sender, LazyStringTable.GetString617());
                        ToolTip.SetTip(sender, LazyStringTable.GetString618());
                        await AlertMessage(panel, LazyStringTable.GetString619());
                    }
                    else
                    {
                        ChangeSigningStatusImage(sender, LazyStringTable.GetString380());
                        ToolTip.SetTip(sender, LazyStringTable.GetString75());
                        await AlertMessage(panel, LazyStringTable.GetString620());
                    }
                }
            }
        }
        catch (CymeLorException ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString621(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
        catch (Exception ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString621(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
    }

    private async void UnChangeStatusAsync(Button sender)
    {
        try
        {
            // Unregistering sends the same kind of DTO built from the Tag's serials, and a null
            // DTO stops before any change.
            if (App.RemoteLoader.Module != null && sender.Tag is object[] values && values.Length == 3)
            {
                var serialKey = await SetSigningStatusActive(values[0].ToString() ?? LazyStringTable.GetString75(),
                    values[1].ToString() ?? LazyStringTable.GetString75());

                if (serialKey == null) return;

                ChangeSigningStatusImage(sender, LazyStringTable.GetString610());

                var unregisterResult =
                    await App.RemoteLoader.Module.UnRegisterSignatureAsync(serialKey);

                // Success restores the default image and tooltip. On failure only a log entry is
                // written, and the button keeps the interim image set above.
                if (unregisterResult.IsSuccess)
                {
                    ChangeSigningStatusImage(sender, LazyStringTable.GetString380());
                    ToolTip.SetTip(sender, LazyStringTable.GetString381());
                }
                else
                {
                    Bootstrapper.Log(LazyStringTable.GetString623(),
                        $"{LazyStringTable.GetString624()}{unregisterResult.ErrorCode}{LazyStringTable.GetString625()}{unregisterResult.Message ?? LazyStringTable.GetString75()}",
                        LogTypes.ERROR, null);
                }
            }
        }
        catch (CymeLorException ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString621(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
        catch (Exception ex)
        {
            Bootstrapper.Log(LazyStringTable.GetString621(), ex.Message + (ex.InnerException == null
                ? LazyStringTable.GetString75()
                : LazyStringTable.GetString313() + ex.InnerException.Message), LogTypes.ERROR, ex.InnerException ?? ex);
        }
    }

    private void ChangeSigningStatusImage(Button btn, string url)
    {
        // The asset URI is a table prefix, then the name, then a table suffix, shown as a 16×16
        // icon.
        var image = new Image
        {
            Source = new Bitmap(
                AssetLoader.Open(
                    new Uri(LazyStringTable.GetString391() + url + LazyStringTable.GetString392()))),
            Width = 16,
            Height = 16
        };
        btn.Content = image;
        // The name is also stored as the button's state, so whatever image is shown decides what a
        // later click does.
        btn.CommandParameter = url;
    }
}
