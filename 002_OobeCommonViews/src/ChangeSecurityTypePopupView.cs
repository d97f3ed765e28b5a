using System;
using System.Collections.Generic;
using Oobe.Common.Styles;
using Oobe.Common.Utils;
using Oobe.Common.Views.Extensions;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Common.Views
{
    /// <summary>
    /// Offers the security types, one row each; tapping a row chooses that type.
    /// </summary>
    public class ChangeSecurityTypePopupView : View
    {
        /// <summary>
        /// Invoked once a type is chosen.
        /// </summary>
        public Action OnDismiss;

        // Detectors live as long as their rows, so taps keep reaching them.
        private readonly List<TapGestureDetector> detectors = new List<TapGestureDetector>();

        public ChangeSecurityTypePopupView(WifiUISecurityType securityType)
        {
            WifiUISecurityType = securityType;
            BackgroundColor = Color.White;
            Size = new Size(ScreenSizeUtils.XRatio * (ScreenSizeUtils.IsPortrait ? 1016 : 1184), ScreenSizeUtils.YRatio * 568);
            Padding = new Extents(0, 0, (ushort)(ScreenSizeUtils.YRatio * 20), (ushort)(ScreenSizeUtils.YRatio * 20));
            Layout = new LinearLayout { LinearOrientation = LinearLayout.Orientation.Vertical };

            Add(CreateRow("WIFI_CHOOSE_SECURITY_TYPE", 40, "#001447"));
            foreach (WifiUISecurityType type in Enum.GetValues(typeof(WifiUISecurityType)))
            {
                // The current type stands out from the others.
                TextLabel row = CreateRow(type.GetUIName(), 22, type == securityType ? "#0A0E4A" : "#707070");
                var detector = new TapGestureDetector();
                detector.Detected += (s, e) =>
                {
                    WifiUISecurityType = type;
                    OnDismiss?.Invoke();
                };
                detector.Attach(row);
                detectors.Add(detector);
                Add(row);
            }
        }

        /// <summary>
        /// The chosen type; until a row is tapped, the type the popup was opened with.
        /// </summary>
        public WifiUISecurityType WifiUISecurityType { get; private set; }

        private static TextLabel CreateRow(string translatableText, int pixelSize, string color)
        {
            return new TextLabel
            {
                TranslatableText = translatableText,
                SizeHeight = ScreenSizeUtils.YRatio * 88,
                WidthResizePolicy = ResizePolicyType.FillToParent,
                Padding = new Extents((ushort)(ScreenSizeUtils.XRatio * 80), 0, 0, 0),
                PixelSize = ScreenSizeUtils.YRatio * pixelSize,
                TextColor = new Color(color),
                FontFamily = "BreezeSans",
                FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap()),
                VerticalAlignment = VerticalAlignment.Center,
            };
        }
    }
}
