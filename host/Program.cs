// The start: does the engine's part and no more. Builds the boot scene's objects (BootScene.Build),
// runs the frame loop and prints what the game logs. Lines on standard input, if any, are the
// player's touches in screen pixels: "down X Y", "move X Y", "up", "wait N" (frames).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
  public static int Main(string[] args)
  {
    int frames = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 300;
    BootScene.Build();

    List<string> script = new List<string>();
    if (Console.IsInputRedirected)
    {
      string line;
      while ((line = Console.In.ReadLine()) != null)
        script.Add(line);
    }

    int frame = 0;
    foreach (string line in script)
    {
      string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
      if (p.Length == 0)
        continue;
      switch (p[0])
      {
        case "down":
          EngineLoop.TouchDown(0, new Vector2(Number(p[1]), Number(p[2])));
          break;
        case "move":
          EngineLoop.TouchMove(0, new Vector2(Number(p[1]), Number(p[2])));
          break;
        case "up":
          EngineLoop.TouchUp(0);
          break;
        case "wait":
          int n = int.Parse(p[1], CultureInfo.InvariantCulture);
          EngineLoop.Step(n);
          frame += n;
          continue;
        default:
          Console.Error.WriteLine("unknown input: " + line);
          continue;
      }
      EngineLoop.Step();
      frame++;
    }
    if (frame < frames)
      EngineLoop.Step(frames - frame);
    EngineLoop.ApplicationQuit();
    return 0;
  }

  static float Number(string s)
  {
    return float.Parse(s, CultureInfo.InvariantCulture);
  }
}
