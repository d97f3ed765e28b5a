// Stand-in for the device platform's UI toolkit: scrolling views.
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI.Components;

public class ScrollEventArgs(Position scrollPosition) : EventArgs
{
    /// <summary>How far the content is scrolled, as a positive offset.</summary>
    public Position ScrollPosition { get; } = scrollPosition;
}

public class ScrollableBase : View
{
    public enum Direction { Horizontal, Vertical }

    /// <summary>Raised while the content scrolls: see StandInHost.Scroll.</summary>
    public event EventHandler<ScrollEventArgs> Scrolling;

    public bool HideScrollbar { get; set; }

    /// <summary>The scrollbar drawn over the content; it is none of the children.</summary>
    public Scrollbar Scrollbar { get; set; }

    public Direction ScrollingDirection { get; set; } = Direction.Vertical;

    internal void RaiseScrolling(ScrollEventArgs args) => Scrolling?.Invoke(this, args);
}

public class ScrollbarStyle
{
    public float TrackThickness { get; set; }
    public float ThumbThickness { get; set; }
    public Color TrackColor { get; set; }
    public Color ThumbColor { get; set; }
}

/// <summary>A scrollbar of the given look; the stand-in draws nothing, so the look is not kept.</summary>
public class Scrollbar : View
{
    public Scrollbar(ScrollbarStyle style)
    {
    }
}
