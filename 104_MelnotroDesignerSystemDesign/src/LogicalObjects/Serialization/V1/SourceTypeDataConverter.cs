/*
 * Maps SourceType to SourceTypeData and back, pairing Local with Local and Managed with Managed.
 * Any other value throws NotImplementedException, so a new member needs a case in both switches.
 */
using System;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  internal static class SourceTypeDataConverter
  {
    internal static SourceTypeData FromObject(SourceType obj)
    {
      switch (obj)
      {
        case SourceType.Local:
          return SourceTypeData.Local;
        case SourceType.Managed:
          return SourceTypeData.Managed;
      }

      throw new NotImplementedException("FromObject");
    }

    internal static SourceType ToObject(SourceTypeData data)
    {
      switch (data)
      {
        case SourceTypeData.Local:
          return SourceType.Local;
        case SourceTypeData.Managed:
          return SourceType.Managed;
      }

      throw new NotImplementedException("ToObject");
    }
  }
}
