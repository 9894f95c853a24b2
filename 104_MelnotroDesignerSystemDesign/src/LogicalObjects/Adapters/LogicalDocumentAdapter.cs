/*
 * Presents a LogicalDocument through ISdDocument. Identity fields pass straight through, and
 * SetUniqueId writes back to the document. Modules, connections and conflicts are reached by
 * count-and-index pairs. Each indexed getter fetches the item from the document and routes it
 * through AdapterFactory.GetAdapter, so asking twice for the same item yields the same cached
 * adapter, and a null item yields null.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class LogicalDocumentAdapter : ParametrizedObjectAdapter<LogicalDocument>, ISdDocument
  {
        internal LogicalDocumentAdapter(LogicalDocument adaptedObject)
            : base(adaptedObject)
        {
        }

        #region ISdDocument

        public string GetUniqueId()
        {
            return AdaptedObject.UniqueId;
        }

        public void SetUniqueId(string argValue)
        {
            AdaptedObject.UniqueId = argValue;
        }

        public int GetDocumentId()
        {
            return AdaptedObject.DocumentId;
        }

        /// <summary>
        /// The document path is the document's FileName.
        /// </summary>
        public string GetDocumentPath()
        {
            return AdaptedObject.FileName;
        }

        public int GetModuleCount()
        {
          return AdaptedObject.ModuleCount;
        }

        public ISdModule GetModule(int argIndex)
        {
          return AdapterFactory.GetAdapter<ISdModule>(AdaptedObject.GetModule(argIndex));
        }

        public int GetConnectionCount()
        {
          return AdaptedObject.ConnectionCount;
        }

        public ISdConnection GetConnection(int argIndex)
        {
          return AdapterFactory.GetAdapter<ISdConnection>(AdaptedObject.GetConnection(argIndex));
        }

        public int GetConflictCount()
        {
          return AdaptedObject.ConflictCount;
        }

        public ISdConflict GetConflict(int argIndex)
        {
          // Conflicts go through the factory's conflict selector, which only knows
          // ConflictPinNetName and throws for any other conflict type.
          return AdapterFactory.GetAdapter<ISdConflict>(AdaptedObject.GetConflict(argIndex));
        }

        #endregion
  }
}
