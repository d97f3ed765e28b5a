/*
 * A Wi-Fi setup panel that shows either the found-network list or a prompt, depending on whether
 * Wi-Fi is on. The constructor sizes the spinner from the system font scale, sets the initial
 * on/off layout and wires all event handlers. The scan button swaps the label for the scanning
 * placeholder, awaits a scan, fills the list and swaps back. The WifiOff toggle activates or
 * deactivates the radio and switches between list and prompt. Relayout snaps the panel to fixed
 * design sizes scaled by the screen ratios.
 */
using Oobe.Common.Styles;
using Oobe.Common.Utils;
using System;
using Tizen.Network.WiFi;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.System;
using Tizen.NUI.Xaml;

namespace Oobe.Common.Views
{
    [XamlFilePath("res\\layout\\WifiView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WifiView : View
    {
        public WifiView(bool state)
        {
            InitializeComponent();

            // The spinner's base size of 25 by 26 grows with the font-size scale and the screen
            // ratios, so larger system fonts give a larger spinner.
            Progress.Size = new Size(TextUtils.GetFontSizeScale(SystemSettings.FontSize) * 25 * ScreenSizeUtils.XRatio,
                                     TextUtils.GetFontSizeScale(SystemSettings.FontSize) * 26 * ScreenSizeUtils.YRatio, 0);

            Scan.Relayout += (s, e) =>
            {
                // Portrait uses a fixed design height; landscape fills whatever space is left
                // under the top panel, less a 10-unit gap.
                ListView.SizeHeight = ScreenSizeUtils.IsPortrait ? 1372 * ScreenSizeUtils.YRatio : (SizeHeight - TopPanel.SizeHeight - 10);
            };


            ConfigureFontStyle();
            ScanningAnimation();
            // Starts in the idle state, with the label shown and the placeholder hidden.
            FinishScan();
            if(state)
            {
                TurnOn(state);
            }
            else
            {
                // The message is a translatable text key shown in the prompt.
                TurnOff("WIFI_TURN_ON_WIFI", state);
            }
            Relayout += WifiView_Relayout;

            Scan.Clicked += async (s, e) =>
            {
                StartScan();
                await WiFiManager.ScanAsync();
                // The list is only replaced once the scan has completed, and the label is only
                // restored after it has been filled.
                ListView.SetItems(WiFiManager.GetFoundAPs());
                FinishScan();
            };
            // WifiOff is selectable, so a click has already set its selection to the state wanted.
            WifiOff.Clicked += async (s, e) =>
            {
                if (WifiOff.IsSelected)
                {
                    await WiFiManager.ActivateAsync();
                    TurnOn(true);
                }
                else
                {
                    await WiFiManager.DeactivateAsync();
                    TurnOff("WIFI_TURN_ON_WIFI", false);
                }
            };
        }

        private void WifiView_Relayout(object sender, EventArgs e)
        {
            float width = ScreenSizeUtils.XRatio  * (ScreenSizeUtils.IsPortrait ?  824 : 1664);
            float height = ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? 1472 :  568);
            // Setting the size below can raise Relayout again; returning once the size already
            // matches stops repeated resizing.
            if (SizeWidth == width && SizeHeight == height)
            {
                return;
            }
            SizeWidth = width;
            SizeHeight = height;
            TopPanel.SizeWidth = width;
            Separator.SizeWidth = width;
            ListView.SizeWidth = width;
            // The Scan relayout handler also sets this height, so whichever handler runs last
            // decides the landscape height.
            ListView.SizeHeight = ScreenSizeUtils.YRatio * (ScreenSizeUtils.IsPortrait ? 1372 : 475);
        }
        

        /// <summary>
        /// The state argument drives both the Scan button's enabled flag and the toggle's
        /// selection, so the two stay in step.
        /// </summary>
        public void TurnOn(bool state)
        {
            ListView.CreateFooter();
            PromptView.Hide();
            ListView.Show();
            Scan.IsEnabled = state;
            WifiOff.IsSelected = state;
        }

        public void TurnOff(string message, bool state)
        {
            ListView.Hide();
            Prompt.TranslatableText = message;
            PromptView.Show();
            Scan.IsEnabled = state;
            WifiOff.IsSelected = state;

        }
        public void StartScan()
        {
            WifiLabel.Hide();
            WifiScanningPlaceHolder.Show();
        }

        public void FinishScan()
        {
            WifiScanningPlaceHolder.Hide();
            WifiLabel.Show();
        }

        private void ConfigureFontStyle()
        {
            WifiLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            ScanningLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            Prompt.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
        }

        private void ScanningAnimation()
        {
            Animation scanningAnimation = null;
            // The animation lives in this closure. It is built once when Progress becomes visible
            // and disposed when it is hidden. The rotation is then reset to 0 degrees so the next
            // spin starts from rest.
            Progress.VisibilityChanged += (s, e) =>
            {
                if (e.Visibility == false)
                {
                    scanningAnimation?.Stop();
                    scanningAnimation?.Clear();
                    scanningAnimation?.Dispose();
                    scanningAnimation = null;
                    Progress.Orientation = new Rotation(new Radian(new Degree(0)), new Vector3(0, 0, -1));
                }
                else
                {
                    if (scanningAnimation == null)
                    {
                        scanningAnimation = new Animation(1000);
                        scanningAnimation.Looping = true;
                        // Rotates from the current angle to 180 degrees about the -Z axis over
                        // 1000 ms at a constant speed, repeating while it loops.
                        scanningAnimation.AnimateTo(
                        Progress, "Orientation",
                        new Rotation(new Radian(new Degree(180)), new Vector3(0, 0, -1)),
                        new AlphaFunction(AlphaFunction.BuiltinFunctions.Linear));
                        scanningAnimation.Play();
                    }
                }
            };
        }
    }
}
