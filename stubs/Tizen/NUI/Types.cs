// Stand-in for the device platform's UI toolkit: value types and enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI;

public record Size2D(int Width, int Height);

public record Size(float Width, float Height, float Depth = 0)
{
    public static explicit operator Size2D(Size size) => new Size2D((int)size.Width, (int)size.Height);
}

/// <summary>A position; one got from View.Position2D moves that view when X or Y is set.</summary>
public class Position2D(int x, int y)
{
    internal View Owner { get; init; }

    public int X
    {
        get => x;
        set
        {
            x = value;
            Owner?.PositionX = value;
        }
    }

    public int Y
    {
        get => y;
        set
        {
            y = value;
            Owner?.PositionY = value;
        }
    }
}

public record Position(float X, float Y, float Z = 0);

public record ParentOrigin() : Position(0.5f, 0.5f, 0.5f)
{
    public static ParentOrigin Center { get; } = new ParentOrigin();
}

public record PivotPoint() : Position(0.5f, 0.5f, 0.5f)
{
    public static PivotPoint Center { get; } = new PivotPoint();
}

public record Extents
{
    public Extents(ushort start, ushort end, ushort top, ushort bottom) => (Start, End, Top, Bottom) = (start, end, top, bottom);

    public ushort Start { get; }
    public ushort End { get; }
    public ushort Top { get; }
    public ushort Bottom { get; }
}

public record Color
{
    /// <summary>Parses "#RRGGBB" or "#RRGGBBAA".</summary>
    public Color(string hex) => (R, G, B, A) = (Channel(hex, 1), Channel(hex, 3), Channel(hex, 5), hex.Length > 7 ? Channel(hex, 7) : 1f);

    public static Color White { get; } = new Color("#FFFFFF");
    public static Color Black { get; } = new Color("#000000");

    public float R { get; }
    public float G { get; }
    public float B { get; }
    public float A { get; }

    private static float Channel(string hex, int index) => int.Parse(hex.Substring(index, 2), NumberStyles.HexNumber) / 255f;
}

public record Vector3(float X, float Y, float Z);

public record Degree(float Value);

public record Radian
{
    public Radian(Degree degree) => Value = degree.Value * MathF.PI / 180f;

    public float Value { get; }
}

public record Rotation(Radian Angle, Vector3 Axis);

public class PropertyValue(object value)
{
    internal object Value { get; } = value;
}

public class PropertyMap
{
    /// <summary>
    /// Values can be added here but never read back, unlike NUI's PropertyMap, which offers Find,
    /// so a FontStyle or Background map set on a view has no effect in this stub.
    /// </summary>
    private readonly Dictionary<string, PropertyValue> values = new Dictionary<string, PropertyValue>();

    public PropertyMap Add(string key, PropertyValue value)
    {
        values[key] = value;
        return this;
    }
}

public static class LayoutParamPolicies
{
    public const int MatchParent = -1;
}

public enum ClippingModeType { Disabled, ClipToBoundingBox }

public enum ResizePolicyType { Fixed, FillToParent, FitToChildren }

public enum DisposeTypes { Explicit, Implicit }

public enum WindowType { Normal, Notification }

public enum NotificationLevel { None, High }

public enum LineWrapMode { Word }

public enum HorizontalAlignment { Begin, Center }

public enum VerticalAlignment { Top, Center, Bottom }
