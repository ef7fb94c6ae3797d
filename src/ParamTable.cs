using System.Collections.Generic;

/// <summary>
/// Named parameters handed to timer callbacks and scene loads.
/// </summary>
public class ParamTable
{
    private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

    public void Set(string key, object value)
    {
        mValues[key] = value;
    }

    public string GetString(string key)
    {
        object value;
        return mValues.TryGetValue(key, out value) && value != null ? value.ToString() : null;
    }
}
