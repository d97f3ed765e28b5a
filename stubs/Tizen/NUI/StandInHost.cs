// Stand-in for the device platform: the host side, through which time and input reach the views as a
// device's render loop and touch screen would bring them.
using System;
using System.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

namespace Tizen.NUI;

public static class StandInHost
{
    private static volatile bool exitRequested;

    /// <summary>True after Application.Current.Exit(); a new Application resets it.</summary>
    public static bool ExitRequested
    {
        get => exitRequested;
        internal set => exitRequested = value;
    }

    /// <summary>
    /// One frame: ends the playing animations that do not loop, runs the layouts of the views in the window,
    /// then raises Relayout on each view in the window that is new there or whose size changed (or on
    /// every view after a Resize).
    /// </summary>
    public static void Frame()
    {
        Animation.FinishPlaying();
        Walk(Window.Instance.GetDefaultLayer(), view =>
        {
            (float x, float y, float width, float height) = (view.PositionX, view.PositionY, view.SizeWidth, view.SizeHeight);
            view.Layout?.Measure(new MeasureSpecification(new LayoutLength(width)), new MeasureSpecification(new LayoutLength(height)));
            view.Layout?.Layout(new LayoutLength(x), new LayoutLength(y), new LayoutLength(x + width), new LayoutLength(y + height));
        });
        Walk(Window.Instance.GetDefaultLayer(), view =>
        {
            if (view.Size != view.LastRelayoutSize)
            {
                view.LastRelayoutSize = view.Size;
                view.RaiseRelayout();
            }
        });
    }

    /// <summary>Nothing when disabled; else toggles selection when selectable, raises Clicked, runs Command.</summary>
    public static void Click(Button button) => button.Click();

    /// <summary>Raises Detected on each tap gesture detector attached to the view.</summary>
    public static void Tap(View view)
    {
        foreach (TapGestureDetector detector in view.Detectors.ToArray())
        {
            detector.Raise(view);
        }
    }

    /// <summary>Raises Scrolling with the content scrolled down by y.</summary>
    public static void Scroll(ScrollableBase scrollable, float y) => scrollable.RaiseScrolling(new ScrollEventArgs(new Position(0, y)));

    /// <summary>
    /// Resizes the window, raising OrientationChanged when portrait and landscape swap; the window is laid
    /// out anew, so the next frame raises Relayout on every view in it.
    /// </summary>
    public static void Resize(int width, int height)
    {
        Window.Instance.Resize(width, height);
        Walk(Window.Instance.GetDefaultLayer(), view => view.LastRelayoutSize = null);
    }

    private static void Walk(View view, Action<View> action)
    {
        action(view);
        foreach (View child in view.Children.ToArray())
        {
            Walk(child, action);
        }
    }
}
