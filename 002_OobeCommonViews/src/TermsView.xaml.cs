/*
 * Shows a terms text in a scroller and keeps the agree checkbox disabled until the user scrolls to
 * the end of the text. The constructor builds the layout, sizes it from the screen orientation and
 * the system font size, and then wires the events. Reaching the end enables the checkbox and makes
 * the agree label toggle it on tap. Each change of the checkbox's selection is passed to the
 * caller's callback.
 */
using System;
using Oobe.Common.Controls;
using Oobe.Common.Styles;
using Oobe.Common.Utils;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Xaml;

namespace Oobe.Common.Views
{
    [XamlFilePath("res\\layout\\TermsView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsView
    {
        private TapGestureDetector tapGestureDetector;
        // How far the checkbox is moved up now, so a later relayout moves it only by the change.
        private float agreeCheckBoxShift;

        public TermsView(string terms, Action<bool> action)
        {
            tapGestureDetector = new TapGestureDetector();
            InitializeComponent();
            ConfigureFontStyle();
            ConfigureSize();
            // Each relayout of the guide label keeps the checkbox moved up by the agree label's
            // extra height.
            GuideLabel.Relayout += (s, e) =>
            {
                float extraHeight = ScreenSizeUtils.GetExtraSizeHeight(AgreeLabel);
                // Example: with a stored shift of 0 and an extra height of 10, the checkbox moves
                // up by 10; if a later relayout gives 4, it moves back down by 6.
                AgreeCheckBox.PositionY += agreeCheckBoxShift - extraHeight;
                agreeCheckBoxShift = extraHeight;
            };

            TermsLabel.Text = terms;
            Scroller.Scrollbar = new Scrollbar(ScrollbarStyles.Default);
            Scroller.Scrolling += (sender, args) =>
            {
                if (AgreeCheckBox.IsEnabled)
                {
                    return;
                }

                // Adding the scrollbar height and a 1-pixel tolerance lets the end count as
                // reached even if the scroll position stops just short of it.
                if (args.ScrollPosition.Y >= TermsLabel.SizeHeight - Scroller.Scrollbar.SizeHeight - 1)
                {
                    AgreeLabel.TextColor = new Color("#001447");
                    AgreeCheckBox.IsEnabled = true;
                    // Once the checkbox is enabled, the early return above stops this handler from
                    // being added or attached again.
                    tapGestureDetector.Detected += delegate (object source, TapGestureDetector.DetectedEventArgs e)
                    {
                        if (e.TapGesture.Type == Gesture.GestureType.Tap)
                        {
                            AgreeCheckBox.IsSelected = !AgreeCheckBox.IsSelected;
                        }
                    };
                    tapGestureDetector.Attach(AgreeLabel);
                }
            };
            AgreeCheckBox.ControlStateChangedEvent += (sender, e) =>
            {
                // Other state changes, such as pressed or focused, leave the selected state
                // unchanged and do not call the callback.
                if (e.CurrentState.Contains(ControlState.Selected) != e.PreviousState.Contains(ControlState.Selected))
                {
                    action?.Invoke(AgreeCheckBox.IsSelected);
                }
            };

            if (ScreenSizeUtils.IsPortrait)
            {
                // This runs after ConfigureSize, so in portrait the fixed height set there is
                // replaced by the parent's height.
                Bounding.HeightSpecification = LayoutParamPolicies.MatchParent;
            }
        }

        private void ConfigureFontStyle()
        {
            GuideLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
            AgreeLabel.FontStyle = FontsStyles.AddRegularFontStyle(new PropertyMap());
        }

        private void ConfigureSize()
        {
            var scale = TextUtils.GetFontSizeScale(Tizen.System.SystemSettings.FontSize);
            var guideHeight = 48 * scale + (ScreenSizeUtils.IsPortrait ? 72 : 63);
            var agreeHeight = 48 * scale + 55;
            // Example in portrait at scale 1: guide 48+72=120, agree 48+55=103, scroller
            // 1616-223=1393.
            var scrollerHeight = (int)((ScreenSizeUtils.IsPortrait ? 1616 : 760) - guideHeight - agreeHeight);
            var width = ScreenSizeUtils.IsPortrait ? 824 : 1664;
            Bounding.Size = new Size(width * ScreenSizeUtils.XRatio, scrollerHeight * ScreenSizeUtils.YRatio, 0);
            Footnote.SizeWidth = (ScreenSizeUtils.IsPortrait ? 680 : 1520) * ScreenSizeUtils.XRatio;
            Linear.CellPadding = (Size2D)new Size(20 * ScreenSizeUtils.XRatio, 20 * ScreenSizeUtils.YRatio, 0);
            AgreeCheckBox.Size = new Size((int)(scale * 24 * ScreenSizeUtils.XRatio), (int)(scale * 24 * ScreenSizeUtils.YRatio));
        }
    }
}
