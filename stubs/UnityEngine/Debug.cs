// Stand-in for Unity's Debug (UnityEngine): writes the game's log lines to the console; errors and exceptions
// go to standard error and are also kept in EngineLoop.Errors.
using System;

namespace UnityEngine
{
  public static class Debug
  {
    public static void Log(object message)
    {
      Console.Out.WriteLine(message);
    }

    public static void Log(object message, Object context)
    {
      Log(message);
    }

    public static void LogWarning(object message)
    {
      Console.Out.WriteLine("Warning: " + message);
    }

    public static void LogWarning(object message, Object context)
    {
      LogWarning(message);
    }

    public static void LogError(object message)
    {
      string line = "Error: " + message;
      EngineLoop.Errors.Add(line);
      Console.Error.WriteLine(line);
    }

    public static void LogError(object message, Object context)
    {
      LogError(message);
    }

    public static void LogException(Exception exception)
    {
      string line = "Exception: " + exception;
      EngineLoop.Errors.Add(line);
      Console.Error.WriteLine(line);
    }

    public static void LogException(Exception exception, Object context)
    {
      LogException(exception);
    }
  }
}
