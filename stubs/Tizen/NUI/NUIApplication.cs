// Stand-in for the device platform's UI toolkit: the application and its loop.
using System;
using System.Resources;
using System.Threading;

namespace Tizen.NUI;

public class NUIApplication : Tizen.Applications.Application
{
    /// <summary>Where TranslatableText keys are looked up.</summary>
    public static ResourceManager MultilingualResourceManager { get; set; }

    /// <summary>Calls OnCreate, then runs a frame about every 16 ms until Exit or Ctrl-C.</summary>
    public void Run(string[] args)
    {
        ConsoleCancelEventHandler onCancel = (sender, e) =>
        {
            e.Cancel = true;
            Exit();
        };
        Console.CancelKeyPress += onCancel;
        try
        {
            OnCreate();
            while (!StandInHost.ExitRequested)
            {
                StandInHost.Frame();
                Thread.Sleep(16);
            }
        }
        finally
        {
            Console.CancelKeyPress -= onCancel;
        }
    }

    protected virtual void OnCreate()
    {
    }
}
