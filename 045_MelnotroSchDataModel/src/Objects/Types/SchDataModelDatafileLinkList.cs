/*
 * Defines a model datafile link holding an entity name, a file kind and a location, plus a list
 * that creates such links. The library identifier is the location itself, and its kind is derived
 * from it on each call. Assign copies each source link's three fields into new links made by
 * AddNew, so the list owns its items.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Helpers;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Library;
using Melnotro.Sch.DataModel.Utils;

namespace Melnotro.Sch.DataModel.Objects.Types
{
  class SchDataModelDatafileLink : ISch_ModelDatafileLink
  {
    private string entityName;
    private string fileKind;
    private string location;    

    public SchDataModelDatafileLink()
    {
      // Fields start as empty strings, not null.
      entityName = string.Empty;
      fileKind = string.Empty;
      location = string.Empty;      
    }
    
    public string GetState_EntityName()
    {
      return entityName;
    }

    public string GetState_FileKind()
    {
      return fileKind;
    }

    public TLibIdentifierKind GetState_LibIdentifierKind()
    {
      // Follows the latest SetState_Location, since nothing is cached.
      return RtLibraryExt.GetLibIdentifierKindFromIdentifier(location);      
    }

    public string GetState_LibraryIdentifier()
    {
      return location;
    }

    public string GetState_Location()
    {
      return location;
    }

    public void SetState_EntityName(string argValue)
    {
      entityName = argValue;
    }

    public void SetState_FileKind(string argValue)
    {
      fileKind = argValue;
    }

    public void SetState_Location(string argValue)
    {
      location = argValue;
    }    
  }

  class SchDataModelDatafileLinkList : ISchDataModelDatafileLinkList
  {
    private List<ISch_ModelDatafileLink> list;

    public SchDataModelDatafileLinkList()
    {
      list = new List<ISch_ModelDatafileLink>();
    }   

    public ISch_ModelDatafileLink AddNew()
    {
      var item = new SchDataModelDatafileLink();
      // The new link is added before it is returned, so its setters change the stored entry.
      list.Add(item);

      return item;
    }  

    public void Assign(ISchDataModelDatafileLinkList argSource)
    {
      // Clearing comes before the null check, so Assign(null) leaves the list empty.
      list.Clear();

      if (argSource == null)
      {
        return;
      }

      for (int i = 0; i < argSource.GetCount(); i++)
      {
        ISch_ModelDatafileLink item = argSource.GetItem(i);

        ISch_ModelDatafileLink newDatafileLink = AddNew();
        newDatafileLink.SetState_EntityName(item.GetState_EntityName());
        newDatafileLink.SetState_Location(item.GetState_Location());
        newDatafileLink.SetState_FileKind(item.GetState_FileKind());
      }
    }

    public void Clear()
    {
      list.Clear();
    }

    public int GetCount()
    {
      return list.Count;
    }

    public ISch_ModelDatafileLink GetItem(int argIndex)
    {
      // An out-of-range index returns null rather than throwing.
      if (argIndex < 0 || argIndex >= GetCount())
      {
        return null;
      }

      return list[argIndex];
    }    
  }
}
