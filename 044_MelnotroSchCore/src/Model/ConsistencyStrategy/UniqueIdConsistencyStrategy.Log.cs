using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Model.ConsistencyStrategy
{
    public partial class UniqueIdConsistencyStrategy
    {
        /// <summary>
        /// Logs a unique id change; with eAllSupportedObjects the object's kind and its owner's
        /// unique id are added.
        /// </summary>
        private static void LogRegenerationDetails(ISchDataObject dataObject, ISchDataContainer ownerDataContainer,
            string existingUniqueId, string newUniqueId, LogSettings logSettings)
        {
            if ((logSettings & (LogSettings.eRegenerations | LogSettings.eGenerations)) == 0)
            {
                return;
            }

            string kind = string.IsNullOrEmpty(existingUniqueId) ? "generated" : "regenerated";
            if ((logSettings & LogSettings.eAllSupportedObjects) != 0)
            {
                Logger.Info("Unique id {0}: {1} -> {2} ({3}, owner {4})", kind, existingUniqueId, newUniqueId,
                    dataObject.GetObjectID(), (ownerDataContainer as ISchDataObject)?.GetUniqueId() ?? string.Empty);
            }
            else
            {
                Logger.Info("Unique id {0}: {1} -> {2}", kind, existingUniqueId, newUniqueId);
            }
        }
    }
}
