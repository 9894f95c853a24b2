/*
 * Checks that every data object in a project's schematics has a non-empty unique id that no other
 * object shares, whether in the same schematic or in another one. Check runs the scan and prefixes
 * any failure with the project file name. It then throws IntegrityCheckerException when
 * DebugAdapter test mode is on, and otherwise logs the failure and returns the result. The private
 * scan visits schematics one at a time and stops at the first problem it finds. It gathers each
 * schematic's ids with the per-schematic overload, then merges them into a project-wide dictionary
 * to catch ids repeated across schematics.
 */
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Objects;
using NLog;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Debug
{
    public class ProjectIntegrityChecker
    {
        private readonly ProjectData projectData;

        public ProjectIntegrityChecker(ProjectData projectData)
        {
            this.projectData = projectData;
        }

        public IntegrityCheckerResult Check()
        {
            var validUniqueIds = CheckUniqueIds();
            if (!validUniqueIds.Result)
            {
                var logMessage = "Validation of " + PathHelper.GetFileNameWithoutExtension(projectData.ProjectFilePath) + "'s ProjectData:";
                // Duplicate messages span several lines and missing-id messages span one, so the
                // split decides whether to log line by line or as a single line after the prefix.
                var messages = validUniqueIds.Message.Split('\n').ToList();
                if (messages.Count != 1)
                {
                    if (DebugAdapter.Instance.TestMode)
                    {
                        throw new IntegrityCheckerException(logMessage
                                                            + "\n"
                                                            + validUniqueIds.Message);
                    }
                    
                    // The prefix and each message line become separate error entries.
                    Logger.Error(logMessage);
                    messages.ForEach(msg => Logger.Error(msg));
                }
                else
                {
                    var message = logMessage + " " + validUniqueIds.Message;

                    if (DebugAdapter.Instance.TestMode)
                    {
                        throw new IntegrityCheckerException(message);
                    }
                    else
                    {
                        Logger.Error(message);
                    }
                }
            }

            // Outside test mode the failing result is still returned after logging, so callers
            // must inspect Result themselves.
            return validUniqueIds;
        }

        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private IntegrityCheckerResult CheckUniqueIds()
        {
            // Maps each unique id to the first object seen with it across all schematics checked
            // so far.
            var globalUniqueIds = new System.Collections.Generic.Dictionary<string, ISchDataObject>();

            foreach (var schematic in projectData.Schematics.Values)
            {
                // A fresh dictionary per schematic lets the overload report in-schematic
                // duplicates separately from cross-schematic ones.
                var schUniqueIds = new System.Collections.Generic.Dictionary<string, ISchDataObject>();
                if (CheckUniqueIds(schematic, schUniqueIds, out var result))
                {
                    foreach (var id in schUniqueIds)
                    {
                        var uniqueId = id.Key;
                        var dataObject1 = id.Value;
                        // For example, if schematic A holds id X and schematic B also holds X, the
                        // clash is reported while B is merged. The earlier object's schematic id
                        // comes from its document, because only the object is stored.
                        if (globalUniqueIds.TryGetValue(uniqueId, out var dataObject2))
                        {
                            return new IntegrityCheckerResult(false, 
                                $"UniqueID = {uniqueId} is duplicated between two different schematics:\n" +
                                $"{dataObject1.GetType().Name} [{(dataObject1 as ISchDataGraphicalObject)?.GetLocation().GetString()}] from {dataObject1.GetOwnerContainer()?.GetType().Name ?? "---"} (SCH:{schematic.SchData.GetUniqueId()})\n" +
                                $"{dataObject2.GetType().Name} [{(dataObject2 as ISchDataGraphicalObject)?.GetLocation().GetString()}] from {dataObject2.GetOwnerContainer()?.GetType().Name ?? "---"} (SCH:{(dataObject2 as SchDataObject)?.GetDocument()?.GetUniqueId()})");
                        }
                        // The TryGetValue check above guarantees the key is new, so Add cannot
                        // throw here.
                        globalUniqueIds.Add(uniqueId, dataObject1);
                    }
                }

                // The result is non-null only when the overload failed, and then nothing from this
                // schematic was merged.
                if (result != null)
                {
                    return result;
                }
            }

            return new IntegrityCheckerResult(true);
        }

        private bool CheckUniqueIds(SchematicData schematic, System.Collections.Generic.Dictionary<string, ISchDataObject> schUniqueIds, out IntegrityCheckerResult result)
        {
            result = null;

            var allschema = schematic.SchData.GetAllChildrenOfSchData(true);
            foreach (var schDataObject in allschema)
            {
                var uniqueId = schDataObject.GetUniqueId();
                // An empty id is reported at once and ends the scan of this schematic.
                if (uniqueId.Length == 0)
                {
                    result = new IntegrityCheckerResult(false, 
                        $"Missing UniqueID on {schDataObject.GetType().Name} [{(schDataObject as ISchDataGraphicalObject)?.GetLocation().GetString()}] from {schDataObject.GetOwnerContainer()?.GetType().Name ?? "---"} ({schematic.GetFilePath()})");
                    break;
                }

                // The message lists the current object first and the earlier holder of the same id
                // second.
                if (schUniqueIds.TryGetValue(uniqueId, out var dataObject))
                {
                    result = new IntegrityCheckerResult(false, 
                        $"UniqueID = {uniqueId} is duplicated in a single schematic ({schematic.GetFilePath()}):\n" +
                        $"{schDataObject.GetType().Name} [{(schDataObject as ISchDataGraphicalObject)?.GetLocation().GetString()}] from {schDataObject.GetOwnerContainer()?.GetType().Name ?? "---"}\n" +
                        $"{dataObject.GetType().Name} [{(dataObject as ISchDataGraphicalObject)?.GetLocation().GetString()}] from {dataObject.GetOwnerContainer()?.GetType().Name ?? "---"}");
                    break;
                }
                    
                schUniqueIds.Add(uniqueId, schDataObject);
            }
            
            // True only when the whole walk finished without setting a failure result.
            return result == null;
        }
    }
}
