/*
 * Shows the access points of a scan as tappable rows in a vertical scrolling list, with a footer
 * row below them. SetItems throws the old rows away and builds new ones, and keeps a tap detector
 * for each row in rowDetectors. CreateFooter adds the footer a single time. A tap on a secured
 * access point opens a password popup, a tap on an open one connects to it, and a tap on the
 * footer opens a popup for adding a network. Each popup closes through its view's OnDismiss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oobe.Common.Styles;
using Oobe.Common.Utils;
using Oobe.Common.Views;
using Tizen;
using Tizen.Network.WiFi;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

namespace Oobe.Common.Controls
{
    /// <summary>
    /// The access points found by a scan, one row each, and below them a footer that adds a
    /// network by its name.
    /// </summary>
    public class ListView : ScrollableBase
    {
        /// <summary>
        /// Holds only the access-point rows, so SetItems can clear them without touching the
        /// footer, which is added to the list itself below this view.
        /// </summary>
        private readonly View rows = new View();
        // Detectors live as long as their rows, so taps keep reaching them.
        private readonly List<TapGestureDetector> rowDetectors = new List<TapGestureDetector>();
        /// <summary>
        /// Stays null until CreateFooter runs, and so also marks that the footer exists.
        /// </summary>
        private TapGestureDetector footerDetector;

        public ListView()
        {
            Layout = new LinearLayout { LinearOrientation = LinearLayout.Orientation.Vertical };
            rows.Layout = new LinearLayout { LinearOrientation = LinearLayout.Orientation.Vertical };
            rows.WidthResizePolicy = ResizePolicyType.FillToParent;
            rows.HeightResizePolicy = ResizePolicyType.FitToChildren;
            Add(rows);
        }

        /// <summary>
        /// Replaces the rows with one per access point: a secured one opens the password popup,
        /// an open one is connected to.
        /// </summary>
        public void SetItems(IEnumerable<WiFiAP> aps)
        {
            // ToList copies the children first, because removing from the live Children collection
            // while looping over it would change it.
            foreach (View row in rows.Children.ToList())
            {
                rows.Remove(row);
                row.Dispose();
            }
            rowDetectors.Clear();

            foreach (WiFiAP ap in aps)
            {
                var detector = new TapGestureDetector();
                rowDetectors.Add(detector);
                // Each lambda captures the ap of its own loop pass, so a tap acts on that row's
                // access point.
                TextLabel row = CreateRow(detector, () => OnRowTapped(ap));
                row.Text = ap.NetworkInformation.Essid;
                rows.Add(row);
            }
        }

        /// <summary>
        /// Adds the footer below the rows; once made, later calls keep it.
        /// </summary>
        public void CreateFooter()
        {
            if (footerDetector != null)
            {
                return;
            }

            footerDetector = new TapGestureDetector();
            TextLabel footer = CreateRow(footerDetector, () =>
            {
                var view = new AddNewNetworkPupupView();
                // Dims the window to half opacity, closes when the backdrop is tapped, and centres
                // the view.
                var popup = new Popup(view, 0.5f, true, true);
                view.OnDismiss += popup.Dismiss;
                popup.Show();
            });
            footer.TranslatableText = "WIFI_ADD_NEW_NETWORK";
            Add(footer);
        }

        private async void OnRowTapped(WiFiAP ap)
        {
            // Every type other than None needs a password, so the popup takes over and no
            // connection is tried here.
            if (ap.SecurityInformation.SecurityType != WiFiSecurityType.None)
            {
                var view = new WifiPasswordPopupView(ap);
                var popup = new Popup(view, 0.5f, true, true);
                view.OnDismiss += popup.Dismiss;
                popup.Show();
                return;
            }

            // The method is async void, so no caller can catch its failure; it is caught and
            // logged here instead.
            try
            {
                Log.Debug("oobe", "connecting to open wifi " + ap.NetworkInformation.Essid);
                await ap.ConnectAsync();
            }
            catch (Exception e)
            {
                Log.Error("oobe", "Failed to connect to WiFi " + ap.NetworkInformation.Bssid + " (" + ap.NetworkInformation.Essid + ") " + e.Message);
            }
        }

        private static TextLabel CreateRow(TapGestureDetector detector, Action onTap)
        {
            var row = new TextLabel
            {
                SizeHeight = ScreenSizeUtils.YRatio * 80,
                WidthResizePolicy = ResizePolicyType.FillToParent,
                Padding = new Extents((ushort)(ScreenSizeUtils.XRatio * 40), 0, 0, 0),
                PixelSize = ScreenSizeUtils.YRatio * 22,
                TextColor = new Color("#000C2B"),
                FontFamily = "BreezeSans",
                FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap()),
                VerticalAlignment = VerticalAlignment.Center,
            };
            // The gesture arguments are ignored. Because the caller keeps the detector, the
            // handler stays reachable for as long as the row exists.
            detector.Detected += (s, e) => onTap();
            detector.Attach(row);
            return row;
        }
    }
}
