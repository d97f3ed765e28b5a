// Stand-in for the device platform's binding: a command that runs an action.
using System;
using System.Windows.Input;

namespace Tizen.NUI.Binding;

public class Command : ICommand
{
    private readonly Action execute;

    public Command(Action execute)
    {
        this.execute = execute;
    }

    /// <summary>Never raised: the command can always run.</summary>
    public event EventHandler CanExecuteChanged
    {
        add
        {
        }
        remove
        {
        }
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute();
}
