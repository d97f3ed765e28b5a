// Stand-in for the device platform's UI toolkit: animations, brought to their end by StandInHost.Frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI;

/// <summary>The pace of an animation; the stand-in draws no frames between start and end, so it is not used.</summary>
public class AlphaFunction
{
    public AlphaFunction(BuiltinFunctions function)
    {
    }

    public enum BuiltinFunctions { Linear, EaseOutSine }
}

/// <summary>
/// Sets properties of views, named as in AnimateTo, to end values. A playing animation that does not loop
/// ends at the next frame: its targets get their end values, then Finished is raised.
/// </summary>
public class Animation : IDisposable
{
    private static readonly List<Animation> playing = new List<Animation>();
    private readonly List<(View Target, string Property, object Value)> targets = new List<(View, string, object)>();

    public Animation(int durationMilliSeconds = 0) => Duration = durationMilliSeconds;

    public enum States { Stopped, Playing }

    public enum EndActions { Cancel, StopFinal }

    public event EventHandler Finished;

    public int Duration { get; set; }
    public AlphaFunction DefaultAlphaFunction { get; set; }

    /// <summary>A looping animation plays until stopped and never finishes.</summary>
    public bool Looping { get; set; }

    public States State { get; private set; }

    public void AnimateTo(View target, string property, object destinationValue, AlphaFunction alphaFunction = null) => targets.Add((target, property, destinationValue));

    public void Play()
    {
        if (State != States.Playing)
        {
            State = States.Playing;
            playing.Add(this);
        }
    }

    /// <summary>Stops where it is, without Finished.</summary>
    public void Stop() => Stop(EndActions.Cancel);

    /// <summary>Stops without Finished; with StopFinal the targets first get their end values.</summary>
    public void Stop(EndActions action)
    {
        if (State == States.Playing && action == EndActions.StopFinal)
        {
            foreach (var (target, property, value) in targets)
            {
                var info = target.GetType().GetProperty(property);
                info.SetValue(target, info.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, info.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        State = States.Stopped;
        playing.Remove(this);
    }

    /// <summary>Stops and forgets the targets.</summary>
    public void Clear()
    {
        Stop();
        targets.Clear();
    }

    public void Dispose() => Clear();

    internal static void FinishPlaying()
    {
        foreach (Animation animation in playing.ToArray())
        {
            if (!animation.Looping && animation.State == States.Playing)
            {
                animation.Stop(EndActions.StopFinal);
                animation.Finished?.Invoke(animation, EventArgs.Empty);
            }
        }
    }
}
