using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// Helpers for comparing schematic handles among the objects of a sheet.
    /// </summary>
    public static class UniqueIdGeneratorUtils
    {
        /// <summary>
        /// Returns true if the object with given SchHandle exists only once or if it is the last object 
        /// in the search path with the same SchHandle.
        /// </summary>
        /// <param name="schHandle">Searched SchHandle</param>
        /// <param name="dataObject">Object that should be check</param>
        public static bool IsOnlyOrLastObjectWithGivenSchHandle(IUniqueIdGenerator generator, string schHandle, ISchDataObject dataObject)
        {
            // Only objects owned by a sheet are searched; an empty handle, a non-sheet owner or an
            // empty sheet gives false.
            if (!string.IsNullOrEmpty(schHandle) && dataObject.GetOwnerContainer() is ISchDataSheet sheet && sheet.Count() > 0)
            {
                // The search runs backwards, so the first hit is the last object with this handle
                // and the result tells whether it is dataObject.
                for (int i = sheet.Count() - 1; i >= 0; i--)
                {
                    ISchDataObject obj = sheet.GetAt(i);
                    string objSchHandle = GetSchHandleForMapping(obj);
                    // An object matches on its own handle or, failing that, on the handle the
                    // generator maps to its unique id; objects with no handle of their own are
                    // skipped.
                    if (!string.IsNullOrEmpty(objSchHandle) && (schHandle.Equals(objSchHandle) || 
                        (generator.TryGetSchHandleByUniqueIdMapping(obj.GetUniqueId(), out objSchHandle) && schHandle.Equals(objSchHandle)))
                       ) 
                    {
                        return dataObject == obj;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only components whose kind is not eModeComponent and real sheet symbols give a handle;
        /// everything else gives an empty string and is not matched.
        /// </summary>
        public static string GetSchHandleForMapping(ISchDataObject dataObject)
        {
            return dataObject switch
            {
                ISchDataComponent comp when comp.GetComponentKind() != RT_Workspace.TComponentKind.eModeComponent => comp.GetHandle(),
                ISchDataSheetSymbol sheetSymbol when sheetSymbol.GetObjectID() == Rt_Schematic.TObjectId.eSheetSymbol => sheetSymbol.GetHandle(),
                _ => string.Empty,
            };
        }
    }
}
