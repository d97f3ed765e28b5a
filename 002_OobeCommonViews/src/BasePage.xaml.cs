/*
 * Builds a page view from its XAML-defined Title, Content and Buttons. The constructor sets the
 * title's top margin and light font, scales the button row's margins to the screen, and optionally
 * takes Content out of flex flow at full height. Button margins are recomputed on every relayout.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Oobe.Common.Styles;
using Oobe.Common.Utils;
namespace Oobe.Common.Views {
    [global::Tizen.NUI.Xaml.XamlCompilation(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
    public partial class BasePage : View {
        public BasePage(int titleTopMargin = 0, bool isAbsolutePosition = false)
        {
            InitializeComponent();
            TitleConfiguration(titleTopMargin);
            SetButtonsHorizontalMargins();
            if(isAbsolutePosition){
                FlexLayout.SetFlexPositionType(Content, FlexLayout.PositionType.Absolute);
                Content.HeightSpecification = LayoutParamPolicies.MatchParent;
            }
            // Re-reads screen orientation and ratios after each layout pass, so margins follow
            // rotation or resizing.
            this.Relayout += (s, e) => SetButtonsHorizontalMargins();
        }

        public void TitleConfiguration(int topMargin)
        {
            Title.Margin = new Extents(0, 0, (ushort)topMargin, 0);
            Title.FontStyle = FontsStyles.AddLightFontStyle(new PropertyMap());
        }

        void SetButtonsHorizontalMargins()
        {
            // For example, portrait with XRatio 1.5 gives 96 on each side; the bottom margin is
            // YRatio times 80.
            int margin = ScreenSizeUtils.IsPortrait ? 64 : 104;
            Buttons.Margin = new(
                (ushort)(ScreenSizeUtils.XRatio * margin),
                (ushort)(ScreenSizeUtils.XRatio * margin),
                top: 0,
                (ushort)(ScreenSizeUtils.YRatio * 80));
        }
    }
}
