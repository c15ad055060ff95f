using System.Collections.Generic;

/// <summary>
/// Property values keyed by name, as built by CProperty.ToUserProperty. A name added again keeps
/// the latest value.
/// </summary>
public class CDataProperty
{
    private Dictionary<string, object> mData = new Dictionary<string, object>();

    public void Add(string propName, object value)
    {
        mData[propName] = value;
    }
}
