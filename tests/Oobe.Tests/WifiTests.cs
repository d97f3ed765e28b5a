/*
 * Tests the Wi-Fi page against a Wi-Fi service whose networks come from the file named by
 * TIZEN_WIFI_NETWORKS. Each test gets a fresh WifiView on the default layer, with two networks:
 * Home, secured with secret123, and Cafe, open. Popups open on top of that layer, and Top returns
 * the topmost. Dispose removes the view and any popups, restores the window size, the Wi-Fi state
 * and the variable, and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using Oobe.Common.Resources.Wifi;
using Oobe.Common.Views;
using Oobe.Common.Views.Extensions;
using Tizen.Network.WiFi;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Tests
{
    public class WifiTests : IDisposable
    {
        private readonly string savedNetworks = Environment.GetEnvironmentVariable("TIZEN_WIFI_NETWORKS");
        /// <summary>
        /// Each line holds a network's name, hardware address, security type and password,
        /// separated by semicolons. Cafe has no security and an empty password.
        /// </summary>
        private readonly string networks = Path.GetTempFileName();
        private readonly Layer layer = Window.Instance.GetDefaultLayer();
        /// <summary>
        /// Counted before the constructor body adds view, since field initializers run first.
        /// Dispose removes children down to this count.
        /// </summary>
        private readonly int shown = Window.Instance.GetDefaultLayer().Children.Count;
        private readonly bool wasActive = WiFiManager.IsActive;
        /// <summary>
        /// Made before the constructor writes the network file; the tests list networks only after
        /// clicking Scan. True starts the view with the list shown, while false starts it with the
        /// prompt shown and Scan disabled.
        /// </summary>
        private readonly WifiView view = new WifiView(true);

        public WifiTests()
        {
            File.WriteAllLines(networks, new[] { "Home;00:11:22:33:44:55;Wpa2Psk;secret123", "Cafe;66:77:88:99:aa:bb;None;" });
            Environment.SetEnvironmentVariable("TIZEN_WIFI_NETWORKS", networks);
            layer.Add(view);
        }

        public void Dispose()
        {
            while (layer.Children.Count > shown)
            {
                layer.Remove(layer.Children.Last());
            }
            StandInHost.Resize(1920, 1080);
            (wasActive ? WiFiManager.ActivateAsync() : WiFiManager.DeactivateAsync()).Wait();
            Environment.SetEnvironmentVariable("TIZEN_WIFI_NETWORKS", savedNetworks);
            File.Delete(networks);
        }

        [Fact]
        public void ScanListsTheNetworksInRange()
        {
            Assert.True(view.ListView.Visibility);
            Assert.False(view.PromptView.Visibility);
            Assert.True(view.Scan.IsEnabled);

            StandInHost.Click(view.Scan);

            Assert.Equal(new[] { "Home", "Cafe" }, Rows().Select(r => r.Text));
            Assert.True(view.WifiLabel.Visibility);
            Assert.False(view.WifiScanningPlaceHolder.Visibility);
        }

        [Fact]
        public void WifiOffTurnsWifiOffAndOn()
        {
            var off = new WifiView(false);
            Assert.False(off.ListView.Visibility);
            Assert.True(off.PromptView.Visibility);
            Assert.False(off.Scan.IsEnabled);

            // WifiOff toggles Wi-Fi. The first click turns it off and hides the list, and the
            // second turns it back on.
            StandInHost.Click(view.WifiOff);
            Assert.False(WiFiManager.IsActive);
            Assert.False(view.ListView.Visibility);
            Assert.True(view.PromptView.Visibility);
            Assert.False(view.Scan.IsEnabled);

            StandInHost.Click(view.WifiOff);
            Assert.True(WiFiManager.IsActive);
            Assert.True(view.ListView.Visibility);
            Assert.True(view.Scan.IsEnabled);
            // The footer is made once, however often Wi-Fi is turned on.
            Assert.Equal(2, view.ListView.Children.Count);
        }

        [Fact]
        public void SizesFollowOrientation()
        {
            StandInHost.Frame();
            Assert.Equal((1664f, 568f), (view.SizeWidth, view.SizeHeight));
            Assert.Equal(568 - 80 - 10, view.ListView.SizeHeight);

            StandInHost.Resize(1080, 1920);
            StandInHost.Frame();
            Assert.Equal((824f, 1472f), (view.SizeWidth, view.SizeHeight));
            // 1080x1920 is the portrait design at scale 1. The list here is 100 shorter than the
            // view (1472 to 1372), against 90 in landscape.
            Assert.Equal(1372, view.ListView.SizeHeight);
        }

        [Fact]
        public void PasswordPopupConnectsWithTheRightPassphrase()
        {
            StandInHost.Click(view.Scan);
            // Home is secured, so tapping its row opens the password popup.
            StandInHost.Tap(Rows()[0]);
            var popup = Assert.IsType<WifiPasswordPopupView>(Top());

            Assert.Equal(String.Format(Translations.WIFI_ENTER_PASSWORD_TO_JOIN, "Home"), popup.Title.Text);
            popup.Entry.Text = "secret1";
            // OK needs at least eight characters: secret1 has seven and leaves it disabled, while
            // secret12 has eight and enables it.
            Assert.False(popup.OkButton.IsEnabled);
            popup.Entry.Text = "secret12";
            Assert.True(popup.OkButton.IsEnabled);
            StandInHost.Click(popup.OkButton);
            // A wrong password shows the failure text and keeps the popup open.
            Assert.True(popup.ConnectionFailure.Visibility);
            Assert.Same(popup, Top());

            popup.Entry.Text = "secret123";
            StandInHost.Click(popup.OkButton);
            Assert.Same(view, Top());
        }

        [Fact]
        public void PasswordPopupCancelDismisses()
        {
            StandInHost.Click(view.Scan);
            StandInHost.Tap(Rows()[0]);
            var popup = Assert.IsType<WifiPasswordPopupView>(Top());

            StandInHost.Click(popup.CancelButton);

            Assert.Same(view, Top());
            // A dismissed popup no longer follows the window's orientation.
            StandInHost.Resize(1080, 1920);
            Assert.Equal(1184f, popup.SizeWidth);
        }

        [Fact]
        public void AddNetworkNeedsAnSsidAndAPasswordRowForSecuredTypes()
        {
            // Half as wide and three quarters as high as the design.
            StandInHost.Resize(960, 810);
            var popup = OpenAddNetwork();
            Assert.False(popup.AddButton.IsEnabled);
            popup.SsidEntry.Text = "Home";
            Assert.True(popup.AddButton.IsEnabled);
            popup.SsidEntry.Text = "";
            Assert.False(popup.AddButton.IsEnabled);
            Assert.Null(popup.EntryPassView.GetParent());

            ChooseSecurityType(popup, WifiUISecurityType.WPA2PSK);
            Assert.Same(popup.ContextView, popup.EntryPassView.GetParent());
            // 592 is half of 1184, the popup's landscape design width seen in the cancel test, and
            // 427.5 is three quarters of 570.
            Assert.Equal((592f, 427.5f), (popup.SizeWidth, popup.SizeHeight));
            // Turned to portrait, the password row keeps its room and the typed password.
            popup.PassEntry.Text = "secret123";
            StandInHost.Resize(810, 960);
            // 810x960 is three quarters of the portrait design's width and half its height, so the
            // 570 design height gives 285.
            Assert.Equal((762f, 285f, 130f), (popup.SizeWidth, popup.SizeHeight, popup.ContextView.SizeHeight));
            Assert.Equal("secret123", popup.PassEntry.Password);
            ChooseSecurityType(popup, WifiUISecurityType.None);
            Assert.Null(popup.EntryPassView.GetParent());

            StandInHost.Click(popup.CancelButton);
            Assert.Same(view, Top());
            StandInHost.Resize(960, 810);
            // After cancel, the popup keeps its portrait width when the window turns landscape
            // again.
            Assert.Equal(762f, popup.SizeWidth);
        }

        [Fact]
        public void AddNetworkConnectsToTheNetworkInRange()
        {
            var popup = OpenAddNetwork();
            popup.SsidEntry.Text = "Nowhere";
            StandInHost.Click(popup.AddButton);
            // An SSID that is not in the network file shows the SSID failure.
            Assert.True(popup.FailureSsidLabel.Visibility);

            popup.SsidEntry.Text = "Home";
            ChooseSecurityType(popup, WifiUISecurityType.WPA2PSK);
            popup.PassEntry.Text = "secret12";
            StandInHost.Click(popup.AddButton);
            // Home with a wrong eight-character password shows the password failure, and the popup
            // stays.
            Assert.True(popup.FailurePassLabel.Visibility);
            Assert.Same(popup, Top());

            popup.PassEntry.Text = "secret123";
            StandInHost.Click(popup.AddButton);
            Assert.Same(view, Top());
        }

        /// <summary>
        /// The list's first child holds one label per network. Its last child is the add-network
        /// entry that OpenAddNetwork taps.
        /// </summary>
        private TextLabel[] Rows() => view.ListView.Children[0].Children.Cast<TextLabel>().ToArray();

        private View Top() => layer.Children.Last();

        private AddNewNetworkPupupView OpenAddNetwork()
        {
            StandInHost.Tap(view.ListView.Children.Last());
            return Assert.IsType<AddNewNetworkPupupView>(Top());
        }

        private void ChooseSecurityType(AddNewNetworkPupupView popup, WifiUISecurityType type)
        {
            StandInHost.Tap(popup.SecurityTypeView);
            var types = Assert.IsType<ChangeSecurityTypePopupView>(Top());
            // Picks the row whose translatable text is the type's UI name. Single fails unless
            // exactly one row matches.
            StandInHost.Tap(types.Children.Cast<TextLabel>().Single(r => r.TranslatableText == type.GetUIName()));
            Assert.Same(popup, Top());
        }
    }
}
