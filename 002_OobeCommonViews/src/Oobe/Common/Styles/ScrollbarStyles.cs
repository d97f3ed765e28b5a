using Tizen.NUI;
using Tizen.NUI.Components;

namespace Oobe.Common.Styles
{
    public static class ScrollbarStyles
    {
        /// <summary>
        /// A thin dark thumb on a light track; each read gives a new style, so a scrollbar may
        /// change its own without touching the others.
        /// </summary>
        public static ScrollbarStyle Default
        {
            get
            {
                return new ScrollbarStyle
                {
                    TrackThickness = 6,
                    ThumbThickness = 6,
                    TrackColor = new Color("#E7EBF0"),
                    ThumbColor = new Color("#001447"),
                };
            }
        }
    }
}
