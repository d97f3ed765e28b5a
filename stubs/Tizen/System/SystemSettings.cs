// Stand-in for the device platform's system settings: language and font size, settable.
using System;

namespace Tizen.System;

public enum SystemSettingsFontSize
{
    Small,
    Normal,
    Large,
    Huge,
    Giant,
}

public class LocaleLanguageChangedEventArgs : EventArgs
{
}

public static class SystemSettings
{
    private static string localeLanguage = "en_US";

    /// <summary>Locale such as "en_US"; setting it raises <see cref="LocaleLanguageChanged"/>.</summary>
    public static string LocaleLanguage
    {
        get => localeLanguage;
        set
        {
            localeLanguage = value;
            LocaleLanguageChanged?.Invoke(null, new LocaleLanguageChangedEventArgs());
        }
    }

    public static event EventHandler<LocaleLanguageChangedEventArgs> LocaleLanguageChanged;

    public static SystemSettingsFontSize FontSize { get; set; } = SystemSettingsFontSize.Normal;
}
