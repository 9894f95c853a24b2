/*
 * Keeps unique aliases as keys of a SortedList with null values, so index-based access follows
 * sorted order, not insertion order. Out-of-range indices are ignored or give an empty string, and
 * the comma text form joins or splits aliases on commas.
 */
namespace Melnotro.Sch.DataModel.Objects.Types
{
  using System.Collections;

  using RT_SchDataModel;

  class SchDataAliasList : ISchDataAliasList
  {
    private SortedList list;

    public SchDataAliasList()
    {
      list = new SortedList();
    }

    public void Add(string argValue)
    {
      // The Contains check keeps repeated values out, since SortedList.Add throws on an existing
      // key.
      if (argValue != null)
        if (!list.Contains(argValue))
          list.Add(argValue, null);
    }

    public void Assign(ISchDataAliasList argSource)
    {
      if (argSource == null)
        return;

      Clear();
      for (int i = 0; i < argSource.GetCount(); i++)
        Add(argSource.GetValue(i));
    }

    public void Clear()
    {
      list.Clear();
    }

    public void Delete(int argIndex)
    {
      if (argIndex < 0 || argIndex >= GetCount())
        return;

      list.Remove(GetValue(argIndex));
    }

    public string GetCommaText()
    {
      string result = string.Empty;
      foreach (string each in list.GetKeyList())
      {
        if (!string.IsNullOrEmpty(result))
          result += ",";
        result += each;
      }

      return result;
    }

    public int GetCount()
    {
      return list.Count;
    }

    public string GetValue(int argIndex)
    {
      if (argIndex < 0 || argIndex >= GetCount())
        return string.Empty;

      return (string)list.GetKey(argIndex);
    }

    public void Remove(string argValue)
    {
      if (argValue != null && list.Contains(argValue))
        list.Remove(argValue);
    }

    public void SetCommaText(string argValue)
    {
      Clear();
      if (string.IsNullOrEmpty(argValue))
        return;

      // Parts are not trimmed, so 'a, b' stores 'a' and ' b'.
      var parts = argValue.Split(new[] { ',' });
      foreach (var each in parts)
        Add(each);
    }

    public void SetValue(int argIndex, string argValue)
    {
      if (argIndex < 0 || argIndex >= GetCount())
        return;

      // The new value takes its own sorted place, possibly not argIndex; if it already exists, the
      // list just loses one entry.
      list.Remove(GetValue(argIndex));
      Add(argValue);
    }
  }
}
