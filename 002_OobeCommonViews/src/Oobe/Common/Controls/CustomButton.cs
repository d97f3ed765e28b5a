using Tizen.NUI.Components;

namespace Oobe.Common.Controls
{
    /// <summary>
    /// The page buttons of BasePage (back, start, next); a type of their own, so their look can
    /// be styled apart from other buttons.
    /// </summary>
    public class CustomButton : Button
    {
    }
}
