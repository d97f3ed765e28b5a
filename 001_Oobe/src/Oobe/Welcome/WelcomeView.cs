using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Welcome
{
    /// <summary>
    /// The last step: a short welcome text; Start on its page finishes setup.
    /// </summary>
    public class WelcomeView : TextLabel
    {
        public WelcomeView()
        {
            TranslatableText = "WELCOME_TEXT";
            TextColor = new Color("#001447");
            PixelSize = 29;
            MultiLine = true;
            LineWrapMode = LineWrapMode.Word;
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
            WidthSpecification = LayoutParamPolicies.MatchParent;
            HeightSpecification = LayoutParamPolicies.MatchParent;
        }
    }
}
