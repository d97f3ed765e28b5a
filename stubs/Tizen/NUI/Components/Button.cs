// Stand-in for the device platform's UI toolkit: buttons and their states.
using System;
using System.Windows.Input;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI.Components;

/// <summary>A set of control states.</summary>
public sealed record ControlState
{
    /// <summary>
    /// Only the selected and disabled states are kept, as two bits; NUI's ControlState also has
    /// Normal, Pressed and Focused, which this stub lacks.
    /// </summary>
    private readonly int bits;

    private ControlState(int bits) => this.bits = bits;

    public static ControlState Selected { get; } = new ControlState(1);
    public static ControlState Disabled { get; } = new ControlState(2);

    /// <summary>Whether this set holds all of the given states.</summary>
    public bool Contains(ControlState state) => (bits & state.bits) == state.bits;

    internal static ControlState Of(bool selected, bool enabled) => new ControlState((selected ? 1 : 0) | (enabled ? 0 : 2));
}

public class ControlStateChangedEventArgs(ControlState previousState, ControlState currentState) : EventArgs
{
    public ControlState PreviousState { get; } = previousState;
    public ControlState CurrentState { get; } = currentState;
}

public class ClickedEventArgs : EventArgs
{
}

public class Button : View
{
    private bool isSelected;

    public event EventHandler<ClickedEventArgs> Clicked;

    /// <summary>Raised when IsSelected or IsEnabled changes.</summary>
    public event EventHandler<ControlStateChangedEventArgs> ControlStateChangedEvent;

    /// <summary>Run on each click that it can execute.</summary>
    public ICommand Command { get; set; }

    /// <summary>Whether a click toggles IsSelected.</summary>
    public bool IsSelectable { get; set; }

    public bool IsSelected
    {
        get => isSelected;
        set => ChangeState(() => isSelected = value);
    }

    public override bool IsEnabled
    {
        get => base.IsEnabled;
        set => ChangeState(() => base.IsEnabled = value);
    }

    public ControlState ControlState => ControlState.Of(isSelected, IsEnabled);

    public string Text { get; set; }
    public float PointSize { get; set; }

    internal void Click()
    {
        if (IsEnabled)
        {
            if (IsSelectable)
            {
                IsSelected = !IsSelected;
            }

            Clicked?.Invoke(this, new ClickedEventArgs());
            if (Command?.CanExecute(null) == true)
            {
                Command.Execute(null);
            }
        }
    }

    private void ChangeState(Action change)
    {
        ControlState previous = ControlState;
        change();
        if (previous != ControlState)
        {
            ControlStateChangedEvent?.Invoke(this, new ControlStateChangedEventArgs(previous, ControlState));
        }
    }
}

public class CheckBox : Button
{
    public CheckBox() => IsSelectable = true;
}
