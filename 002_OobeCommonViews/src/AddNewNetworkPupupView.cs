/*
 * A popup for adding a Wi-Fi network by hand: the user enters an SSID, picks a security type and,
 * for protected types, a password, and then the code scans for that SSID and tries to connect. The
 * constructor wires the controls. ResetViewTo records the chosen type and switches between a
 * layout with a password row and one without it. ConnectingToNetwork scans for the SSID and tries
 * each access point found until one connects. Sizes come from ScreenSizeUtils ratios and the
 * system font scale, and they are recomputed when the window's orientation changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oobe.Common.Styles;
using Oobe.Common.Utils;
using Oobe.Common.Views.Extensions;
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Network.WiFi;
using Tizen.System;

namespace Oobe.Common.Views
{
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class AddNewNetworkPupupView : View
    {
        /// <summary>
        /// Invoked on Cancel, after a successful connection, and when a connect task cannot be
        /// cast; whoever holds the popup reacts to it.
        /// </summary>
        public Action OnDismiss;

        /// <summary>
        /// Set only in ResetViewTo; it chooses the layout after rotation and gives the access
        /// point's security type and the log text when connecting.
        /// </summary>
        private WifiUISecurityType currentSecurityType;
        private TapGestureDetector securityTypeDetector;

        public  AddNewNetworkPupupView()
        {
            InitializeComponent();

            ConfigureFontStyle();
            ConfigureSize();

            CancelButton.Relayout += (s, e) => {
                // The top margin shrinks as the font grows, e.g. a scale of 1.5 gives 40 - 24 =
                // 16.
                Title.Margin = new Extents(0, 0, (ushort) (40 - (TextUtils.GetFontSizeScale(SystemSettings.FontSize) * 16)), 0);
            };

            SsidEntry.TextChanged += (s, e) =>
            {
                // Add can only be pressed while the SSID field holds at least one character.
                AddButton.IsEnabled = SsidEntry.Text.Length > 0;
            };

            Reveal.Clicked += (s, e) =>
            {
                PassEntry.Revealed = !PassEntry.Revealed;
            };

            // The detector is kept in a field so it stays referenced while attached to
            // SecurityTypeView.
            securityTypeDetector = new TapGestureDetector();
            securityTypeDetector.Detected += (s, e) =>
            {
                OpenSecurityTypePopup();
            };
            securityTypeDetector.Attach(SecurityTypeView);

            CancelButton.Clicked += (s, e) => {
                OnDismiss?.Invoke();
            };
            AddButton.Clicked += async (s, e) => {
                await ConnectingToNetwork();
            };

            // Starts with no security type, so the password row is left out; this also records
            // currentSecurityType before any connect attempt.
            ResetViewTo(WifiUISecurityType.None);
            Window.Instance.OrientationChanged += Instance_OrientationChanged;
        }

        private void Instance_OrientationChanged(object sender, WindowOrientationChangedEventArgs e)
        {
            ConfigureSize();
            // ConfigureSize gives the size without the password row; a password type keeps it.
            if (currentSecurityType != WifiUISecurityType.None)
            {
                ResetViewToPasswordOnly();
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A dismissed popup is disposed; it stops following the window's orientation.
            if (type == DisposeTypes.Explicit)
            {
                Window.Instance.OrientationChanged -= Instance_OrientationChanged;
            }
            base.Dispose(type);
        }

        private void ConfigureFontStyle()
        {
            Title.FontStyle = FontsStyles.AddLightFontStyle(new PropertyMap());
            SsidEntry.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            SecurityTypeLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            FailurePassLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            FailureSsidLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
        }

        private void OpenSecurityTypePopup()
        {
            // The nested popup opens with the current type preselected; in portrait it is shifted
            // up by 28 scaled units.
            ChangeSecurityTypePopupView view = new ChangeSecurityTypePopupView(currentSecurityType);
            Popup popup = new Popup(view, 0f, false, true);
            view.PositionY = ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? -28 : 0);

            view.OnDismiss += () => {
                // The type chosen in the nested view is applied and then that popup closes;
                // reselecting the same type still clears the password.
                ResetViewTo(view.WifiUISecurityType);
                popup.Dismiss();
            };
            popup.Show();
        }

        private void ResetViewTo(WifiUISecurityType securityType)
        {
            Log.Debug("oobe", "Reseting view to " + securityType.GetUIName());
            FailureSsidLabel.Hide();

            // Every type change clears the password, hides its failure label and turns reveal off,
            // so text never carries over between types.
            ResetPassword();
            currentSecurityType = securityType;
            SecurityTypeLabel.TranslatableText = securityType.GetUIName();
            // Only None and the four password-based types have a layout; any other value throws.
            switch (securityType)
            {
                case WifiUISecurityType.None:
                    ResetViewToNoPassword();
                    break;
                case WifiUISecurityType.WEP:
                case WifiUISecurityType.WPAPSK:
                case WifiUISecurityType.WPA2PSK:
                case WifiUISecurityType.WPA2Mixed:
                    ResetViewToPasswordOnly();
                    break;
                default:
                    throw new NotImplementedException("UI for Security type " + securityType.GetUIName() + " was not implemented");
            }
        }

        private void ResetViewToPasswordOnly()
        {
            // Taller content area than the 228 used without a password, and a fixed outer height
            // of 570 in both orientations; the password row is placed inside ContextView.
            ContextView.SizeHeight = ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? 260 : 270);
            Size = new Size(ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 1016 : 1184), ScreenSizeUtils.YRatio * 570);
            ContextView.Add(EntryPassView);
        }

        private void ResetViewToNoPassword()
        {
            // All three are detached, and ContextView and ButtonsView are then added back in that
            // order, so the buttons follow the content; EntryPassView stays out.
            EntryPassView.Unparent();
            ContextView.Unparent();
            ButtonsView.Unparent();

            Size = new Size(ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 1016 : 1184), ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? 459 : 456));
            ContextView.SizeHeight = ScreenSizeUtils.YRatio * 228;

            this.Add(ContextView);
            this.Add(ButtonsView);
        }

        private void ResetPassword()
        {
            PassEntry.Revealed = false;
            PassEntry.Text = String.Empty;
            FailurePassLabel.Hide();
        }

        private async Task ConnectingToNetwork()
        {
            // Scan failures show the password failure label, while an empty result shows the SSID
            // one.
            Log.Debug("oobe", "Scanning for SSID = " +  SsidEntry.Text);

            IEnumerable<WiFiAP> potentialAps = null;
            try
            {
                await WiFiManager.ScanSpecificAPAsync(SsidEntry.Text);
                potentialAps = WiFiManager.GetFoundSpecificAPs();
                // Count() enumerates the result here and again below.
                Log.Debug("oobe", $"Found {potentialAps.Count()} potential APs");
            }
            catch
            {
                FailurePassLabel.Show();
                return;
            }

            bool connectionSuccess = false;
            // A scan that finds nothing shows the SSID failure label and leaves the popup open.
            if(potentialAps == null || potentialAps.Count() == 0)
            {
                FailureSsidLabel.Show();
                return;
            }
            else
            {
                foreach(var ap in potentialAps)
                {
                    // The password itself is masked in the log.
                    Log.Debug("oobe", "Trying to add new network: SSID: " + ap.NetworkInformation.Bssid + " (" + ap.NetworkInformation.Essid + "), Password: " + (PassEntry == null ? "not set" : "XXXXXXXX") + ", Security type: " + currentSecurityType.GetUIName());
                    
                    // The same SSID can match several access points; each one gets the chosen
                    // security type and passphrase before its attempt.
                    ap.SecurityInformation.SecurityType = currentSecurityType.GetApSecurityType();
                    if (PassEntry != null)
                    {
                        // The passphrase is set even for the None type, where ResetPassword has
                        // left the field empty.
                        ap.SecurityInformation.SetPassphrase(PassEntry.Password);
                    }
                    Task<bool> connectingTask = null;
                    try
                    {
                        // The as-cast yields null when ConnectAsync does not return a Task<bool>;
                        // an exception thrown while starting the connection skips to the next
                        // access point.
                        connectingTask = ap.ConnectAsync() as Task<bool>;
                    } catch (Exception e)
                    {
                        string message = "Failed to connect to WiFI " + ap.NetworkInformation.Bssid + " (" + ap.NetworkInformation.Essid + ")Password: " + (PassEntry == null ? "not set" : "XXXXXXXX")
                            + ", Security type: " + currentSecurityType.GetUIName() + " " + e.Message;
                        Log.Error("oobe", message);
                        continue;
                    }

                    // A failed cast fires OnDismiss and ends the attempt, as the popup is closed.
                    if(connectingTask == null)
                    {
                        Log.Error("oobe", "Failed to cast connection task");
                        OnDismiss?.Invoke();
                        return;
                    }
                   
                    try
                    {
                        // Awaiting rethrows a connection error, which is logged before the next
                        // access point is tried; the first true result ends the loop.
                        if (await connectingTask == true)
                        {
                            connectionSuccess = true;
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        string message = "Failed to connect to WiFI " + ap.NetworkInformation.Bssid + " (" + ap.NetworkInformation.Essid + ")Password: " + (PassEntry == null ? "not set" : "XXXXXXXX")
                            + ", Security type: " + currentSecurityType.GetUIName() + " " + e.Message;
                        Log.Error("oobe", message);
                        continue;
                    }
                }
            }

            // Success closes the popup through OnDismiss; if every access point failed, the
            // password failure label is shown.
            if (connectionSuccess)
            {
                OnDismiss?.Invoke();
            } else
            {
                FailurePassLabel.Show();
            }
        }

        private void ConfigureSize()
        {
            // Font scale enlarges text-bound sizes, e.g. a scale of 2 gives the password field a
            // height of 54 times YRatio.
            var fontSizeScale = TextUtils.GetFontSizeScale(SystemSettings.FontSize);
            // Same outer size as ResetViewToNoPassword, so a password layout must be reapplied
            // after this call.
            Size = new Size(ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 1016 : 1184), ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? 459 : 456));
            PassEntry.Size = new Size(ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 860 : 1028), ScreenSizeUtils.YRatio * (fontSizeScale * 27));
            Reveal.Size = new Size(ScreenSizeUtils.XRatio * fontSizeScale * 48, ScreenSizeUtils.YRatio * fontSizeScale * 48);
            Separator.SizeWidth = ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 856 : 1024);
            Separator2.SizeWidth = ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 856 : 1024);
            // The password row's top margin falls as the font grows: a scale of 1 gives 48 times
            // YRatio, and a scale of 2 gives 16 times YRatio.
            EntryPassView.Margin = new Extents(0, 0,(ushort) (ScreenSizeUtils.YRatio * (80 - fontSizeScale * 32)), 0);
        }
    }
}
