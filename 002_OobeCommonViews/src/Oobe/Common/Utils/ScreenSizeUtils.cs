using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Common.Utils
{
    /// <summary>
    /// The window measured against the sizes the views are designed for: 1920x1080 in
    /// landscape, 1080x1920 in portrait.
    /// </summary>
    public static class ScreenSizeUtils
    {
        /// <summary>
        /// True when the window is taller than wide; a square window counts as landscape.
        /// </summary>
        public static bool IsPortrait
        {
            get
            {
                var size = Window.Instance.WindowSize;
                return size.Width < size.Height;
            }
        }

        /// <summary>
        /// Window width over the design width, e.g. 0.5 for a 960x540 window.
        /// </summary>
        public static float XRatio
        {
            get
            {
                return Window.Instance.WindowSize.Width / (IsPortrait ? 1080f : 1920f);
            }
        }

        /// <summary>
        /// Window height over the design height.
        /// </summary>
        public static float YRatio
        {
            get
            {
                return Window.Instance.WindowSize.Height / (IsPortrait ? 1920f : 1080f);
            }
        }

        /// <summary>
        /// How much taller than its current height the label's text needs at its current width;
        /// 0 when the text fits.
        /// </summary>
        public static float GetExtraSizeHeight(TextLabel label)
        {
            return Math.Max(0, label.GetHeightForWidth(label.SizeWidth) - label.SizeHeight);
        }
    }
}
