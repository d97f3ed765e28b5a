/*
 * Shows a background image from the application's resource directory and holds one content view,
 * which the Content setter swaps in and stretches to fill the page.
 */
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Views
{
    public class Page : View
    {
        View content;
        
        public Page()
        {
            BackgroundImage = Application.Current.DirectoryInfo.Resource + "0_BG_WHITEsmall.png";
        }
        
        public View Content
        {
            get => content;
            set
            {
                // Setting the current view again does nothing, and setting null is ignored, so the
                // existing content stays attached.
                if (value == content)
                {
                    return;
                }
                
                if (value)
                {
                    Remove(content);
                    
                    value.HeightResizePolicy = ResizePolicyType.FillToParent;
                    value.WidthResizePolicy = ResizePolicyType.FillToParent;
                    
                    Add(value);
                    content = value;
                }
            }
        }
    }
}
