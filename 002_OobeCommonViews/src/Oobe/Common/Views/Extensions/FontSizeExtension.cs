using System;
using Oobe.Common.Utils;
using Tizen.NUI.Xaml;

namespace Oobe.Common.Views.Extensions
{
    /// <summary>
    /// A font size in design pixels, scaled by the smaller of the window's ratios so the text
    /// fits both ways. With UseDpi the size is given in points instead, for PointSize: 72
    /// points to the 96 pixels of an inch at the reference density.
    /// </summary>
    public class FontSizeExtension : IMarkupExtension
    {
        public float Value { get; set; }

        public bool UseDpi { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            float pixels = Value * Math.Min(ScreenSizeUtils.XRatio, ScreenSizeUtils.YRatio);
            return UseDpi ? pixels * 72 / 96 : pixels;
        }
    }
}
