// Stand-in for the device platform's UI toolkit: the window and its layer.
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI;

public class WindowOrientationChangedEventArgs : EventArgs
{
}

/// <summary>The root of the window's views, as large as the window.</summary>
public class Layer : View
{
}

/// <summary>The one window, 1920x1080 until StandInHost.Resize changes it.</summary>
public class Window
{
    private static Window instance;
    private readonly Layer layer = new Layer { Size2D = new Size2D(1920, 1080) };
    private NotificationLevel notificationLevel;

    private Window()
    {
    }

    /// <summary>Raised when the window turns between portrait and landscape.</summary>
    public event EventHandler<WindowOrientationChangedEventArgs> OrientationChanged;

    public static Window Instance => instance ??= new Window();

    public Size2D WindowSize => layer.Size2D;

    public WindowType Type { get; set; }

    public void SetNotificationLevel(NotificationLevel level) => notificationLevel = level;

    public NotificationLevel GetNotificationLevel() => notificationLevel;

    public Layer GetDefaultLayer() => layer;

    internal void Resize(int width, int height)
    {
        bool wasPortrait = layer.SizeHeight > layer.SizeWidth;
        layer.Size2D = new Size2D(width, height);
        if (wasPortrait != height > width)
        {
            OrientationChanged?.Invoke(this, new WindowOrientationChangedEventArgs());
        }
    }
}
