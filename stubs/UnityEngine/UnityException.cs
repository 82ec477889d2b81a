// Stand-in for Unity's UnityException (UnityEngine): an error raised by the engine itself.
using System;

namespace UnityEngine
{
  public class UnityException : Exception
  {
    public UnityException()
    {
    }

    public UnityException(string message) : base(message)
    {
    }
  }
}
