using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Common.Views
{
    /// <summary>
    /// Shows a view above the window's content, over a backdrop that covers the window so the
    /// views below cannot be touched while the popup is shown.
    /// </summary>
    public class Popup
    {
        private readonly View content;
        private readonly float backdropOpacity;
        private readonly bool dismissOnBackdropTap;
        private readonly bool centered;
        private View backdrop;
        private TapGestureDetector backdropDetector;

        /// <param name="content">The view to show.</param>
        /// <param name="backdropOpacity">Opacity of the black backdrop; 0 leaves the window's
        /// content undimmed.</param>
        /// <param name="dismissOnBackdropTap">Whether a tap on the backdrop dismisses the popup.</param>
        /// <param name="centered">Whether the view is centred on the window; otherwise it keeps
        /// its own position.</param>
        public Popup(View content, float backdropOpacity, bool dismissOnBackdropTap, bool centered)
        {
            this.content = content;
            this.backdropOpacity = backdropOpacity;
            this.dismissOnBackdropTap = dismissOnBackdropTap;
            this.centered = centered;
        }

        public void Show()
        {
            backdrop = new View
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                BackgroundColor = Color.Black,
                Opacity = backdropOpacity,
            };
            if (dismissOnBackdropTap)
            {
                backdropDetector = new TapGestureDetector();
                backdropDetector.Detected += (s, e) => Dismiss();
                backdropDetector.Attach(backdrop);
            }

            if (centered)
            {
                // Position now offsets the view from the window's centre.
                content.PositionUsesPivotPoint = true;
                content.ParentOrigin = ParentOrigin.Center;
                content.PivotPoint = PivotPoint.Center;
            }

            Layer layer = Window.Instance.GetDefaultLayer();
            layer.Add(backdrop);
            layer.Add(content);
        }

        /// <summary>
        /// Removes and disposes the view and its backdrop; does nothing when the popup is not shown.
        /// </summary>
        public void Dismiss()
        {
            if (backdrop == null)
            {
                return;
            }

            Layer layer = Window.Instance.GetDefaultLayer();
            layer.Remove(content);
            layer.Remove(backdrop);
            content.Dispose();
            backdrop.Dispose();
            backdrop = null;
            backdropDetector = null;
        }
    }
}
