using System;
using UnityEngine;

/// <summary>
/// Log of the game by category. The message is built only when it is written.
/// </summary>
public static class Loger
{
  public static void Log(string category, Func<string> message)
  {
    Debug.Log("[" + category + "] " + message());
  }
}
