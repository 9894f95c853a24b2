/*
 * Keeps implementation designators in insertion order, with duplicates allowed and null values
 * skipped; reads outside the range give an empty string, and ExportToString joins them with a
 * comma and a space.
 */
using System.Collections.Generic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects.Types
{
  class SchDataImplementationDesignatorList : ISchDataImplementationDesignatorList
  {
    private List<string> list;

    public SchDataImplementationDesignatorList()
    {
      list = new List<string>();
    }

    public void Add(string argValue)
    {
      if (argValue != null)
        list.Add(argValue);
    }

    public void Assign(ISchDataImplementationDesignatorList argSource)
    {
      // A null source leaves the current contents in place rather than clearing them.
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

    public string ExportToString()
    {
      return string.Join(", ", list);
    }

    public int GetCount()
    {
      return list.Count;
    }

    public string GetValue(int argIndex)
    {
      if (argIndex < 0 || argIndex >= GetCount())
        return string.Empty;

      return list[argIndex];
    }
  }
}
