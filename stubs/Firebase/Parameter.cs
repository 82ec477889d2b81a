// Stand-in for Firebase Analytics' Parameter (Firebase.Analytics): one named value of an event.
namespace Firebase.Analytics
{
  public class Parameter
  {
    public string Name { get; private set; }
    public object Value { get; private set; }

    public Parameter(string parameterName, string parameterValue)
    {
      Name = parameterName;
      Value = parameterValue;
    }
  }
}
