// Stand-in for Firebase Remote Config's ConfigValue (Firebase.RemoteConfig): one value read back as text, number or flag.
using System;
using System.Globalization;

namespace Firebase.RemoteConfig
{
  public struct ConfigValue
  {
    private readonly string m_Text;

    public ConfigValue(object value)
    {
      if (value == null)
      {
        m_Text = string.Empty;
      }
      else if (value is bool)
      {
        m_Text = (bool)value ? "true" : "false";
      }
      else
      {
        m_Text = Convert.ToString(value, CultureInfo.InvariantCulture);
      }
    }

    public string StringValue
    {
      get { return m_Text ?? string.Empty; }
    }

    public long LongValue
    {
      get
      {
        double d;
        if (double.TryParse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
        {
          return (long)d;
        }
        // Unreadable text gives 0 in this stub, where Firebase throws a FormatException.
        return 0;
      }
    }

    public bool BooleanValue
    {
      get
      {
        string s = StringValue.Trim().ToLowerInvariant();
        return s == "true" || s == "1";
      }
    }
  }
}
