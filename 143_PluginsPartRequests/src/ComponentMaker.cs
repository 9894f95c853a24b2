/*
 * Builds a component in the current component library from a part request task. MakeComponent
 * reads the task's parameters and resolves the vault item revisions listed in its JSON "Parts"
 * parameter. GetItems turns those revisions into item records, and InitializeModels adds one model
 * choice per effective revision. InitializeParameteres then adds the remaining map entries as
 * parameters, all on the first component definition of the default group. The library document is
 * saved in binary form and refreshed before it is returned, and each failed precondition check
 * returns null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DXP;
using ComponentLib;
using Plugins.PartRequests.Wpf;
using VaultExplorer.Common.Utils;
using Alt = Melnotro.Controls;
using VaultExplorer.Common.Constants;
using Newtonsoft.Json;
using VaultExplorer.Common.Classes;

namespace Plugins.PartRequests
{
    class ComponentMaker
    {
        /// <summary>
        /// Flag set passed to both vault lookups in this class.
        /// </summary>
        private readonly TEDMS_VaultFlagSet waitForeverFlag = new TEDMS_VaultFlagSet(TEDMS_VaultFlag.VaultFlag_WaitForever);
        /// <summary>
        /// Options given to GetItemsByGUID so the returned items include their attachments and
        /// children.
        /// </summary>
        private readonly TEDMS_GetOptionSet optionsToGetEffectiveRevisionWithoutParams = new TEDMS_GetOptionSet(TEDMS_GetOption.GetOption_IncludeAttachments, TEDMS_GetOption.GetOption_IncludeChildren);

        /// <summary>
        /// Returns null when either argument is null, when the task has no non-empty Parts
        /// parameter, when the design data does not expose the item popup interface, or when the
        /// current library has no component set or no definitions in its default group.
        /// </summary>
        public IComponentLibraryDocument MakeComponent(IEDMS_Vault vault, IEDMS_TaskExt sourcePartRequest)
        {
            if (vault == null || sourcePartRequest == null)
            {
                return null;
            }

            var paramsMap = TaskAttributeUtils.GetAllTaskParameters(sourcePartRequest);
            // The description is put into the same map as the task parameters, so it becomes an
            // ordinary component parameter unless the excluded-names list below removes it.
            paramsMap["Description"] = sourcePartRequest.GetDescription();

            string tagGuid, parts;
            paramsMap.TryGetValue("Parts", out parts);

            if (string.IsNullOrEmpty(parts))
            {
                return null;
            }

            var edmsFileEditor = DXP.GlobalVars.EDesignData as IEDesignData_VaultAspectItemsPopup;
            if (edmsFileEditor == null)
            {
                return null;
            }

            // The create-and-edit call runs before the current component library is fetched below,
            // and everything after it works on that current library.
            var targetFolder = IEDMS_VaultHelper.CreateFolder(vault);
            targetFolder.SetGUID("CBD6C510-B4E4-4BEB-8825-A135A0494234");
            edmsFileEditor.CreateAndEditItem(vault, targetFolder, "CB3C11C4-E317-11DF-B822-12313F0024A2", null);

            var result = ComponentLib.GlobalVars.CmplibManager.GetCurrentComponentLibrary();
            var componentSet = result?.GetComponentSet();
            if (componentSet == null)
            {
                return null;
            }

            var componentDefinitions = componentSet.DefaultGroup()?.ComponentDefinitions();
            if (componentDefinitions == null || componentDefinitions.Count() == 0)
            {
                return null;
            }

            paramsMap.TryGetValue("TagGuid", out tagGuid);

            // Parts and TagGuid were already read, so removing excluded names here does not affect
            // the part list.
            foreach (var paramName in VaultExplorer.Common.Constants.Constants.CParamNamesNotTransmittedToCMPLib)
            {
                paramsMap.Remove(paramName);
            }

            // Parts holds a JSON array of key/value pairs, and only the keys are used, joined with
            // '|' into one list for a single vault query;
            // [{"Key":"A","Value":"x"},{"Key":"B","Value":"y"}] gives "A|B".
            var partsList = JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(parts);
            var idList = string.Join("|", partsList.Select(pair => pair.Key));
            var partItems = vault.GetItemRevisionsByGUID(idList, waitForeverFlag);

            // Models and parameters are added only to this first definition.
            var componentDefinition = componentDefinitions.Get(0);

            var items = this.GetItems(vault, partItems);

            InitializeModels(vault, items, componentSet, result, componentDefinition);

            InitializeParameteres(paramsMap, componentSet, result, componentDefinition);

            string description = string.Empty;

            // The document is saved before the refresh; the description returned through Refresh
            // is not used.
            result.DoFileSave("BINARY");
            result.Refresh(ref description);

            return result;
        }

        /// <summary>
        /// Maps a content-type GUID to the model kind string used for required models and model
        /// links. Any other GUID gives an empty string, which InitializeModels then uses as a model
        /// kind of its own.
        /// </summary>
        private static string ConvertToModelType(string contentTypeGuid)
        {
            switch (contentTypeGuid)
            {
                case "CB22DA24-E317-11DF-B822-12313F0024A2":
                    return "SCHLIB";

                case "CB09A478-E317-11DF-B822-12313F0024A2":
                    return "PCBLIB";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Starts the map with the description, then fills in the entries from GetParameters
        /// followed by those from GetSystemParameters; how clashing names are resolved depends on
        /// FillParametersMap.
        /// </summary>
        private Dictionary<string,string> GetParametersMap(IEDMS_TaskExt argSourcePartRequest)
        {
            var result = new Dictionary<string, string> { ["Description"] = argSourcePartRequest.GetDescription() };

            var parameters = argSourcePartRequest.GetSystemParameters();
            var systemParams = argSourcePartRequest.GetParameters();

            TaskAttributeUtils.FillParametersMap(result, systemParams);
            TaskAttributeUtils.FillParametersMap(result, parameters);

            return result;
        }

        /// <summary>
        /// For each map entry, finds or creates the set-level required parameter of that name, then
        /// adds a new parameter linked to it and holding the value to the definition. An empty map
        /// adds nothing.
        /// </summary>
        private void InitializeParameteres(IDictionary<string, string> paramsList, IComponentSet componentSet,
            IComponentLibraryDocument result, IComponentDefinition componentDefinition)
        {
            var parameters = componentDefinition.Parameters();

            var rparams = componentSet.RequiredParameters();

            foreach (var pair in paramsList)
            {
                var rparam = rparams.FindOrCreate(pair.Key);

                var parameter = result.CreateParameter();
                parameter.SetRequiredParameter(rparam);
                parameter.SetValue(pair.Value);

                parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Collects the item GUIDs of the given revisions into a '|' separated list and fetches
        /// those items in one query. Entries that are not IULB_ItemRevision and blank GUIDs are
        /// skipped, so revisions with item GUIDs A, blank and B give "A|B". Returns null for a null
        /// result, for no revisions, or when no GUID is left.
        /// </summary>
        private IULB_ItemsResult GetItems(IEDMS_Vault vault, IULB_ItemRevisionsResult itemRevisionsResult)
        {
            var itemRevisions = itemRevisionsResult?.GetItemRevisions();

            if (itemRevisions == null || itemRevisions.GetCount() == 0)
            {
                return null;
            }

            var itemGuids = new StringBuilder();

            // i holds the revision count and j the index.
            for (int i = itemRevisions.GetCount(), j = 0; j < i; ++j)
            {
                var itemRevision = itemRevisions.Get(j) as IULB_ItemRevision;

                string ItemGuid;

                if (itemRevision != null)
                {
                    if (!string.IsNullOrWhiteSpace(ItemGuid = itemRevision.GetItemGUID()))
                    {
                        // The separator goes only between entries, never before the first one.
                        if (itemGuids.Length > 0)
                        {
                            itemGuids.Append("|");
                        }

                        itemGuids.Append(ItemGuid);
                    }
                }
            }

            if (itemGuids.Length == 0)
            {
                return null;
            }

            return vault.GetItemsByGUID(itemGuids.ToString(), optionsToGetEffectiveRevisionWithoutParams, waitForeverFlag);
        }

        /// <summary>
        /// Adds one model choice per effective revision. Revisions of the same kind get separate
        /// required models: for kinds SCHLIB, SCHLIB, PCBLIB, the first SCHLIB uses the
        /// FindOrCreate result at index 0. The second SCHLIB finds Iterator 1 beyond the single
        /// cached model and gets a new one from AddForModelKind, and PCBLIB uses its own index 0.
        /// </summary>
        private void InitializeModels(IEDMS_Vault argVault, IULB_ItemsResult itemsResult, IComponentSet componentSet,
            IComponentLibraryDocument result, IComponentDefinition componentDefinition)
        {
            var itemRevisions = itemsResult.AsEnumerableRevisions();

            if (!itemRevisions.Any())
            {
                return;
            }

            var cache = new Dictionary<string, RequiredModelCacheEntry>();

            var rmodels = componentSet.RequiredModels();
            var modelLinks = componentSet.ModelLinks();

            foreach (var itemRevision in itemRevisions)
            {
                var modelKind = ConvertToModelType(itemRevision.GetContentTypeGUID());

                var entry = default(RequiredModelCacheEntry);

                if (!cache.TryGetValue(modelKind, out entry))
                {
                    entry.Models = new List<IRequiredModel> { rmodels.FindOrCreate(modelKind) };
                }

                // Post-increment: i is the index before the increment.
                var i = entry.Iterator++;

                // The entry is a struct, so the incremented copy must be written back; without
                // this every revision of a kind would reuse index 0.
                cache[modelKind] = entry;

                IRequiredModel rmodel;

                if (i < entry.Models.Count)
                {
                    rmodel = entry.Models[i];
                }
                else
                {
                    rmodel = rmodels.AddForModelKind(modelKind);
                    entry.Models.Add(rmodel);
                }

                // Links are found or created by vault GUID and revision GUID; each link records
                // the kind, the HRID as model name, and the item and revision GUIDs.
                var modelLink = modelLinks.FindOrCreate(argVault.GetVaultGUID(), itemRevision.GetGUID());
                modelLink.SetModelKind(modelKind);
                modelLink.SetModelName(itemRevision.GetHRID());
                modelLink.SetItemGUID(itemRevision.GetItemGUID());
                modelLink.SetRevisionGUID(itemRevision.GetGUID());

                var modelChoice = result.CreateModelChoice();
                modelChoice.SetRequiredModel(rmodel);
                modelChoice.SetModelLink(modelLink);

                componentDefinition.ModelChoices().Add(modelChoice);
            }
        }

        /// <summary>
        /// Per model kind: the required models handed out so far, and the index of the next one to
        /// use.
        /// </summary>
        struct RequiredModelCacheEntry
        {
            public int Iterator { get; set; }
            public List<IRequiredModel> Models { get; set; }
        }
    }
}
