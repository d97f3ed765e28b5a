/*
 * Scales sizes laid out for a 1280x720 screen to the current window, with separate width and
 * height ratios.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Common.Utils
{
    public static class Config
    {
        public static Size2D ScaledSize(Size2D size)
        {
            // On a 1920x1080 window, 100x50 becomes 150x75; the int casts drop any fraction.
            return new Size2D(
                 (int)(size.Width * WidthScaleFactor),
                 (int)(size.Height * HeightScaleFactor)
                );
        }

        /// <summary>
        /// Read once, when the class is first used.
        /// </summary>
        static readonly float WidthScaleFactor = Window.Instance.WindowSize.Width / 1280f;
        static readonly float HeightScaleFactor = Window.Instance.WindowSize.Height / 720f;
    }
}
