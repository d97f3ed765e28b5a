// Stand-in for the device platform's UI toolkit: text label and text field.
using System;
using System.Globalization;

namespace Tizen.NUI.BaseComponents;

public class TextLabel : View
{
    private string text = string.Empty;

    /// <summary>The text; while TranslatableText is set (and Text not set since), that key's translation.</summary>
    public string Text
    {
        get => TranslatableText != null ? Translate(TranslatableText) : text;
        set => (text, TranslatableText) = (value ?? string.Empty, null);
    }

    /// <summary>A key, looked up in the current culture through NUIApplication.MultilingualResourceManager.</summary>
    public string TranslatableText { get; set; }

    public Color TextColor { get; set; }
    public float PixelSize { get; set; }
    public float PointSize { get; set; }
    public string FontFamily { get; set; }
    public float FontSizeScale { get; set; } = 1f;
    public PropertyMap FontStyle { get; set; }
    public bool MultiLine { get; set; }
    public bool Ellipsis { get; set; } = true;
    public LineWrapMode LineWrapMode { get; set; }
    public HorizontalAlignment HorizontalAlignment { get; set; }
    public VerticalAlignment VerticalAlignment { get; set; }
    public bool EnableMarkup { get; set; }

    /// <summary>
    /// The height the text needs at this width: a character is half the pixel size wide and a line 1.2 times
    /// it high; multi-line text wraps by word.
    /// </summary>
    public float GetHeightForWidth(float width)
    {
        int perLine = PixelSize > 0 ? Math.Max(1, (int)(width / (PixelSize * 0.5f))) : int.MaxValue;
        int lines = 0;
        foreach (string paragraph in MultiLine ? Text.Split('\n') : new[] { string.Empty })
        {
            int column = -1;
            lines++;
            foreach (string word in paragraph.Split(' '))
            {
                if (column >= 0 && column + 1 + word.Length > perLine)
                {
                    lines++;
                    column = -1;
                }

                for (column += 1 + word.Length; column > perLine; column -= perLine)
                {
                    lines++;
                }
            }
        }

        return lines * 1.2f * PixelSize;
    }

    private static string Translate(string key) => NUIApplication.MultilingualResourceManager?.GetString(key, CultureInfo.CurrentCulture) ?? key;
}

public class TextField : View
{
    private string text = string.Empty;
    private int maxLength = int.MaxValue;

    public event EventHandler<TextChangedEventArgs> TextChanged;

    /// <summary>The text, cut to MaxLength; a change raises TextChanged.</summary>
    public string Text
    {
        get => text;
        set
        {
            value = value ?? string.Empty;
            value = value.Substring(0, Math.Min(value.Length, maxLength));
            if (value != text)
            {
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs { TextField = this });
            }
        }
    }

    public int MaxLength
    {
        get => maxLength;
        set
        {
            maxLength = value;
            Text = text;
        }
    }

    public string TranslatablePlaceholderText { get; set; }
    public Color TextColor { get; set; }
    public float PixelSize { get; set; }
    public string FontFamily { get; set; }
    public float FontSizeScale { get; set; } = 1f;
    public PropertyMap FontStyle { get; set; }
    public HorizontalAlignment HorizontalAlignment { get; set; }
    public VerticalAlignment VerticalAlignment { get; set; }

    public class TextChangedEventArgs : EventArgs
    {
        public TextField TextField { get; init; }
    }
}
