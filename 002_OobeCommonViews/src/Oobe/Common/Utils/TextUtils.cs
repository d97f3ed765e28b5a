using Tizen.System;

namespace Oobe.Common.Utils
{
    public static class TextUtils
    {
        /// <summary>
        /// The factor by which texts grow at the system font size: 1 for normal, up to 2.5 for
        /// giant. Views size the rows holding texts with it.
        /// </summary>
        public static float GetFontSizeScale(SystemSettingsFontSize fontSize)
        {
            switch (fontSize)
            {
                case SystemSettingsFontSize.Small:
                    return 0.8f;
                case SystemSettingsFontSize.Large:
                    return 1.5f;
                case SystemSettingsFontSize.Huge:
                    return 1.9f;
                case SystemSettingsFontSize.Giant:
                    return 2.5f;
                default:
                    return 1.0f;
            }
        }
    }
}
