// Stand-in for the device platform's application framework.
using Tizen.NUI;

namespace Tizen.Applications;

/// <summary>The application's folders, beside the program's binaries.</summary>
public class DirectoryInfo
{
    public string Resource => global::System.AppContext.BaseDirectory + "res/";

    /// <summary>Made when first asked for.</summary>
    public string Data => global::System.IO.Directory.CreateDirectory(global::System.AppContext.BaseDirectory + "data/").FullName;
}

public class Application
{
    private static Application current;

    public Application()
    {
        current = this;
        StandInHost.ExitRequested = false;
    }

    /// <summary>The last application made, or a default one made when first asked for.</summary>
    public static Application Current => current ?? new Application();

    public DirectoryInfo DirectoryInfo { get; } = new DirectoryInfo();

    /// <summary>Ends the program's loop: see StandInHost.ExitRequested.</summary>
    public void Exit() => StandInHost.ExitRequested = true;
}
