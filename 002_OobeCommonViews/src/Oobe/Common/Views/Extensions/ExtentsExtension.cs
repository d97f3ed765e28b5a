using System;
using Oobe.Common.Utils;
using Tizen.NUI;
using Tizen.NUI.Xaml;

namespace Oobe.Common.Views.Extensions
{
    /// <summary>
    /// Margins and paddings in design pixels: Start and End scale with the window's XRatio,
    /// Top and Bottom with its YRatio; the fractions are dropped.
    /// </summary>
    public class ExtentsExtension : IMarkupExtension
    {
        public float Start { get; set; }

        public float End { get; set; }

        public float Top { get; set; }

        public float Bottom { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return new Extents(
                (ushort)(Start * ScreenSizeUtils.XRatio),
                (ushort)(End * ScreenSizeUtils.XRatio),
                (ushort)(Top * ScreenSizeUtils.YRatio),
                (ushort)(Bottom * ScreenSizeUtils.YRatio));
        }
    }
}
