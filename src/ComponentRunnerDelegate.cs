/// <summary>
/// Holds the callback type that is applied to each found component of type T.
/// </summary>
public class ComponentRunnerDelegate<T>
{
  public delegate void Run(T component);
}
