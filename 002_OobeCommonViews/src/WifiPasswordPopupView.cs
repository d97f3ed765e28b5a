/*
 * Shows a popup that asks for the passphrase of a Wi-Fi access point and connects with it when OK
 * is pressed. The popup sizes itself from the screen ratios and the system font scale. The
 * constructor wires the entry, reveal, cancel and OK handlers. OK sets the passphrase and awaits
 * the connection, then calls OnDismiss on success or shows the failure label on any exception.
 * While the attempt runs, or while the password is too short, OK stays disabled. Orientation
 * changes resize the popup until an explicit dispose unsubscribes the handler.
 */
using System;
using System.Diagnostics;
using Oobe.Common.Resources.Wifi;
using Oobe.Common.Styles;
using Oobe.Common.Utils;
using Tizen;
using Tizen.Network.WiFi;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Xaml;
using Tizen.System;
using Button = Tizen.NUI.Components.Button;

namespace Oobe.Common.Views
{
    [XamlFilePath("res/layout/WifiPasswordPopupView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WifiPasswordPopupView : View
    {
        /// <summary>
        /// The caller must assign this before Cancel is pressed or a connection succeeds, because
        /// both handlers invoke it directly.
        /// </summary>
        public Action OnDismiss;

        /// <summary>
        /// This stays true for the whole connect attempt, so UpdateOKButton keeps OK disabled and a
        /// second press can't start a parallel attempt.
        /// </summary>
        private bool isConnecting = false;

        const int MinPasswordLength = 8;

        public WifiPasswordPopupView(WiFiAP wifiAp)
        {
            InitializeComponent();

            Relayout += WifiPasswordPopup_Relayout;

            ConfigureSize();
            ConfigureFontStyle();

            Title.Text = String.Format(Translations.WIFI_ENTER_PASSWORD_TO_JOIN, wifiAp.NetworkInformation.Essid);
            ConnectionFailure.Hide();

            Entry.TextChanged += (s, e) => UpdateOKButton();
            Reveal.Clicked += (s, e) => TogglePasswordVisibility();
            CancelButton.Clicked += (s, e) => OnDismiss();
            Window.Instance.OrientationChanged += Instance_OrientationChanged;
            OkButton.Clicked += async (s, e) =>
            {
                try
                {
                    isConnecting = true;
                    UpdateOKButton();
                    Log.Debug("oobe", $"connecting to wifi {wifiAp.NetworkInformation.Essid} with password XXXXXXXX");
                    wifiAp.SecurityInformation.SetPassphrase(Entry.Password);
                    await wifiAp.ConnectAsync();
                    // This line is reached only if ConnectAsync finished without throwing. An
                    // exception from SetPassphrase or ConnectAsync shows ConnectionFailure instead
                    // and leaves the popup open.
                    OnDismiss();
                }
                catch (Exception ex)
                {
                    Log.Error("oobe", ex.ToString());
                    ConnectionFailure.Show();
                }
                finally
                {
                    // This runs on success and on failure alike, so the button state always
                    // reflects the current password once the attempt ends.
                    isConnecting = false;
                    UpdateOKButton();
                }
            };
        }

        private void Instance_OrientationChanged(object sender, WindowOrientationChangedEventArgs e)
        {
            ConfigureSize();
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
            Title.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            Entry.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            ConnectionFailure.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
        }

        private void UpdateOKButton()
        {
            // For example, a 7-character password leaves OK disabled, while an 8-character one
            // enables it unless a connection is in progress.
            OkButton.IsEnabled = Entry.Password.Length >= MinPasswordLength && !isConnecting;
        }

        private void TogglePasswordVisibility()
        {
            Entry.Revealed = !Entry.Revealed;
        }
        // We need calculate overflow and add the missing pixels to the view size, so there is no overflow on bigger fonts.
        private void  WifiPasswordPopup_Relayout(object sender, EventArgs e)
        {
            float extraHeight = ScreenSizeUtils.GetExtraSizeHeight(Title);

            if (extraHeight > 0)
            {
                // Changing SizeHeight triggers another relayout. Unsubscribing after the first
                // positive overflow stops the height from growing again. A zero result keeps the
                // handler attached and adds nothing.
                Relayout -= WifiPasswordPopup_Relayout;
            }

            SizeHeight += extraHeight;
        }

        private void ConfigureSize()
        {
            float fontSizeScale = TextUtils.GetFontSizeScale(SystemSettings.FontSize);

            // For example, in portrait with a font scale of 1.5 the height is YRatio × (356 + 72)
            // = YRatio × 428, and in landscape it is YRatio × 425.
            Size = new Size(
               ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 1016 : 1184),
               ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? 356 + 48 * fontSizeScale : 353 + 48 * fontSizeScale)
            );

            Reveal.Size = new Size(ScreenSizeUtils.XRatio * fontSizeScale * 48,
                                               ScreenSizeUtils.YRatio * fontSizeScale * 48);

            Entry.Size = new Size(ScreenSizeUtils.XRatio * 680, ScreenSizeUtils.YRatio * fontSizeScale * 27);

            // The separator is 160 units narrower than the popup in both orientations: 1016 − 856
            // and 1184 − 1024.
            Separator.SizeWidth = ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 856 : 1024);
            // override layout ratio
            Reveal.Margin = new Extents(0,
                                     0,
                                     0,
                                     (ushort)(ScreenSizeUtils.YRatio * fontSizeScale * 8));
        }
    }
}
