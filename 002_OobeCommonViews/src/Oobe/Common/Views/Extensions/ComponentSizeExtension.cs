using System;
using Oobe.Common.Utils;
using Tizen.NUI;
using Tizen.NUI.Xaml;

namespace Oobe.Common.Views.Extensions
{
    /// <summary>
    /// A view's size in design pixels, the width scaled by the window's XRatio and the height by
    /// its YRatio. With ChangeOnPortraitMode a portrait window takes WidthPortrait and
    /// HeightPortrait instead.
    /// </summary>
    public class ComponentSizeExtension : IMarkupExtension
    {
        public float Width { get; set; }

        public float Height { get; set; }

        public float WidthPortrait { get; set; }

        public float HeightPortrait { get; set; }

        public bool ChangeOnPortraitMode { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            bool portrait = ChangeOnPortraitMode && ScreenSizeUtils.IsPortrait;
            return new Size(
                (portrait ? WidthPortrait : Width) * ScreenSizeUtils.XRatio,
                (portrait ? HeightPortrait : Height) * ScreenSizeUtils.YRatio);
        }
    }
}
