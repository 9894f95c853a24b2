/*
 * Builds object-id sets minus given ids. ObjectsExcept works on a copy, so the input set,
 * including the shared spatial set that SpatialObjectsExcept starts from, is left unchanged, and
 * ids not in the set are ignored.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
  public static class IteratorHelper
  {
    public static HashSet<TObjectId> ObjectsExcept(HashSet<TObjectId> objectIdSet, TObjectId[] objectIds)
    {
      var hashSet = new HashSet<TObjectId>(objectIdSet);
      foreach (var id in objectIds) hashSet.Remove(id);
      return hashSet;
    }

    public static HashSet<TObjectId> SpatialObjectsExcept(params TObjectId[] objectIds)
    {
      return ObjectsExcept(RtSchematicExt.SpatialObjectsSet, objectIds);
    }
  }
}
