using System;
using Oobe.Common.Utils;
using Tizen.NUI;
using Tizen.NUI.Xaml;

namespace Oobe.Common.Views.Extensions
{
    /// <summary>
    /// A size in design pixels that keeps its shape: both sides are scaled by the smaller of the
    /// window's ratios, as suits images such as switches.
    /// </summary>
    public class SizeExtension : IMarkupExtension
    {
        public float Width { get; set; }

        public float Height { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            float ratio = Math.Min(ScreenSizeUtils.XRatio, ScreenSizeUtils.YRatio);
            return new Size(Width * ratio, Height * ratio);
        }
    }
}
