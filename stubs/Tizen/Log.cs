// Stand-in for the device platform's log: writes "D/tag: message" lines to standard error.
using System;

namespace Tizen;

public static class Log
{
    public static void Debug(string tag, string message) => Write("D", tag, message);

    public static void Error(string tag, string message) => Write("E", tag, message);

    private static void Write(string level, string tag, string message)
    {
        Console.Error.WriteLine(level + "/" + tag + ": " + message);
    }
}
