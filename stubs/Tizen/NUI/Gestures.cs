// Stand-in for the device platform's UI toolkit: tap gestures.
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI;

public class Gesture
{
    public enum GestureType { Tap }

    public GestureType Type { get; init; }
}

public class TapGesture : Gesture
{
}

/// <summary>Raises Detected when a view it is attached to is tapped: see StandInHost.Tap.</summary>
public class TapGestureDetector
{
    public event EventHandler<DetectedEventArgs> Detected;

    public void Attach(View view)
    {
        if (!view.Detectors.Contains(this))
        {
            view.Detectors.Add(this);
        }
    }

    internal void Raise(View view) => Detected?.Invoke(this, new DetectedEventArgs { TapGesture = new TapGesture { Type = Gesture.GestureType.Tap }, View = view });

    public class DetectedEventArgs : EventArgs
    {
        public TapGesture TapGesture { get; init; }
        public View View { get; init; }
    }
}
