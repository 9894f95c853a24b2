// Stand-in for the CAD host: the explorer's revision details (where-used of an item revision) and the vault queries they make of the server's items, revisions and links.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// "Host Plugins.RevisionAspects.BaseDetails.Wpf.dll VaultExplorer WhereUsed "Item=CAP-100|Revision=CAP-100-1|Columns=Item,Revision,State""
    /// lists where the item is used, each parent item followed by its revisions, through the where-used aspect's export.
    /// </summary>
    public static class RevisionAspectsHost
    {
        public static int WhereUsed(HostClient client, Assembly plugin, Rt_EDMS.IEDMS_Vault vault, Dictionary<string, string> values, TextWriter output)
        {
            var item = vault.ItemByGUID(values.TryGetValue("Item", out var itemName) ? itemName : string.Empty);
            if (item == null)
            {
                client.Report("error", "The vault has no item '" + itemName + "'.");
                return 1;
            }
            var revision = values.TryGetValue("Revision", out var revisionName) ? vault.ItemRevisionByGUID(revisionName) : null;
            var exportType = plugin.GetType("Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed.ExportDataProvider", true);
            var handlerType = exportType.GetConstructors().Single().GetParameters()[0].ParameterType;
            var rows = new List<string>();
            Action<object, EventArgs> onRow = (s, e) => rows.Add(string.Join(" | ", (IEnumerable<string>)e.GetType().GetProperty("Values").GetValue(e)));
            var export = Activator.CreateInstance(exportType, Delegate.CreateDelegate(handlerType, onRow.Target, onRow.Method));
            var columns = (values.TryGetValue("Columns", out var names) ? names : "Item,Revision,State").Split(',').Select(c => c.Trim()).ToList();
            exportType.GetMethods().Single(m => m.Name == "LoadData" && m.GetParameters().Length == 4).Invoke(export, new object[] { columns, vault, item, revision });
            output.WriteLine("[columns] " + string.Join(" | ", columns));
            rows.ForEach(r => output.WriteLine("[parent] " + r));
            output.WriteLine("[result] " + rows.Count + " rows");
            return client.ErrorCount > 0 ? 1 : 0;
        }
    }

    /// <summary>A vault request's context: named texts that come back with the result (IEDM_AsyncContext).</summary>
    public class VaultContext : IHostObject
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Type[] HostInterfaces => new[] { typeof(Rt_EDMS.IEDM_AsyncContext) };

        public string GetParameter(string argName, string argDefault) => parameters.TryGetValue(argName, out var value) ? value : argDefault;
        public void SetParameter(string argName, string argValue) => parameters[argName] = argValue;
    }

    /// <summary>The outcome of a vault request (IEDM_RecordResultList): the stand-in's requests succeed or carry the server's message.</summary>
    public class VaultOutcome : IHostObject
    {
        private readonly string message;

        public VaultOutcome(string message)
        {
            this.message = message;
        }

        public Type[] HostInterfaces => new[] { typeof(Rt_EDMS.IEDM_RecordResultList) };

        public bool GetSuccess() => message == null;
        public string GetMessage() => message ?? string.Empty;
    }

    /// <summary>
    /// The answer of a vault request (items, revisions, links or life cycle states), handed to the
    /// request's callback when it is made.
    /// </summary>
    public class VaultAnswer : IHostObject
    {
        private readonly Type kind;
        private readonly Func<IEnumerable<object>> read;
        private readonly string vaultGuid;
        private readonly object context;
        private List<object> records;
        private string failure;

        public VaultAnswer(Type kind, string vaultGuid, object context, Func<IEnumerable<object>> read)
        {
            this.kind = kind;
            this.vaultGuid = vaultGuid;
            this.context = context;
            this.read = read;
        }

        public Type[] HostInterfaces => new[] { kind };

        private List<object> Records
        {
            get
            {
                if (records == null)
                {
                    try
                    {
                        records = read().ToList();
                    }
                    catch (Exception e)
                    {
                        failure = e.Message;
                        records = new List<object>();
                    }
                }
                return records;
            }
        }

        public object GetResult() => Records == null ? null : HostObject.Wrap(new VaultOutcome(failure));
        public object GetOutput() => GetResult();
        public string VaultGUID() => vaultGuid;
        /// <summary>The request's context (the host's own object: wrapped when handed out).</summary>
        public object GetContext() => context;
        public bool IsDone() => true;
        public bool WaitUntilDone(int argSeconds) => true;
        public void CancelCallback() { }

        public object GetItems() => List<VaultItemRecord>();
        public object GetItemRevisions() => List<VaultRevisionRecord>();
        public object GetLifeCycleStateChanges() => new ItemList(new object[0]);
        public object GetItemLinks() => List<VaultLinkRecord>();
        public object GetItemRevisionLinks() => List<VaultLinkRecord>();
        public object GetLifeCycleStates() => List<VaultStateRecord>();
        public object GetFirstItem() => Records.OfType<VaultItemRecord>().FirstOrDefault();
        public object GetFirstItemRevision() => Records.OfType<VaultRevisionRecord>().FirstOrDefault();

        /// <summary>Answers the callback with this answer, as the host does once the server replied.</summary>
        public object Answer(Rt_EDMS.IEDM_AsyncCallback callback)
        {
            var wrapped = HostObject.Wrap(this);
            callback?.HandleResult((Rt_EDMS.IEDM_AsyncResult)wrapped);
            return wrapped;
        }

        private ItemList List<T>() => new ItemList(Records.OfType<T>().Select(r => HostObject.Wrap(r)));
    }

    /// <summary>An item of the server's vault (IULB_Item).</summary>
    public class VaultItemRecord : IHostObject
    {
        private readonly ALU_Item item;

        public VaultItemRecord(ALU_Item item)
        {
            this.item = item;
        }

        public Type[] HostInterfaces => new[] { typeof(Rt_EDMS.IULB_Item) };

        public string GetGUID() => item.GUID;
        public string GetHRID() => item.HRID;
        public string GetDescription() => item.Description ?? string.Empty;
        public string GetContentTypeGUID() => item.ContentTypeGUID ?? string.Empty;
        public string GetFolderGUID() => item.FolderGUID ?? string.Empty;
        public string GetLifeCycleDefinitionGUID() => item.LifeCycleDefinitionGUID ?? string.Empty;
        public string GetRevisionNamingSchemeGUID() => item.RevisionNamingSchemeGUID ?? string.Empty;
        public bool GetIsActive() => true;
    }

    /// <summary>A revision of the server's vault (IULB_ItemRevision).</summary>
    public class VaultRevisionRecord : IHostObject
    {
        private readonly ALU_ItemRevision revision;

        public VaultRevisionRecord(ALU_ItemRevision revision)
        {
            this.revision = revision;
        }

        public Type[] HostInterfaces => new[] { typeof(Rt_EDMS.IULB_ItemRevision) };

        public string GetGUID() => revision.GUID;
        public string GetHRID() => revision.HRID;
        public string GetItemGUID() => revision.ItemGUID;
        public string GetItemHRID() => revision.ItemHRID ?? string.Empty;
        public string GetRevisionId() => revision.RevisionId ?? string.Empty;
        public string GetDescription() => revision.Description ?? string.Empty;
        public string GetComment() => revision.Comment ?? string.Empty;
        public string GetContentTypeGUID() => revision.ContentTypeGUID ?? string.Empty;
        public string GetFolderGUID() => revision.FolderGUID ?? string.Empty;
        public string GetLifeCycleStateGUID() => revision.LifeCycleStateGUID ?? string.Empty;
        public double GetCreatedDate() => revision.CreatedAt.ToOADate();
        public bool GetIsActive() => revision.IsActive;
        public int GetParameterCount() => revision.RevisionParameters.Count;
        public string GetParameterName(int argI) => revision.RevisionParameters[argI].HRID;
        public string GetParameterValue(int argI) => revision.RevisionParameters[argI].ParameterValue;
    }

    /// <summary>A link between items or revisions (IULB_ItemLink, IULB_ItemRevisionLink); links of the stand-in stay in its one vault.</summary>
    public class VaultLinkRecord : IHostObject
    {
        private readonly string parent;
        private readonly string child;
        private readonly string vaultGuid;

        public VaultLinkRecord(string parent, string child, string vaultGuid, bool revisions)
        {
            this.parent = parent;
            this.child = child;
            this.vaultGuid = vaultGuid;
            HostInterfaces = new[] { revisions ? typeof(Rt_EDMS.IULB_ItemRevisionLink) : typeof(Rt_EDMS.IULB_ItemLink) };
        }

        public Type[] HostInterfaces { get; }

        public string GetParentItemGUID() => parent;
        public string GetChildItemGUID() => child;
        public string GetParentItemRevisionGUID() => parent;
        public string GetChildItemRevisionGUID() => child;
        public string GetParentVaultGUID() => vaultGuid;
        public string GetChildVaultGUID() => vaultGuid;
    }

    /// <summary>A life cycle state of the server's vault (IULB_LifeCycleState).</summary>
    public class VaultStateRecord : IHostObject
    {
        private readonly ALU_LifeCycleState state;

        public VaultStateRecord(ALU_LifeCycleState state)
        {
            this.state = state;
        }

        public Type[] HostInterfaces => new[] { typeof(Rt_EDMS.IULB_LifeCycleState) };

        public string GetGUID() => state.GUID;
        public string GetHRID() => state.HRID;
    }

    /// <summary>The item and link queries of the explorer's revision aspects, answered from the server's vault.</summary>
    public partial class EnterpriseVault
    {
        private VaultClient Client => new VaultClient(GetServiceURL()) { SessionID = connection.SessionId };

        private static List<string> Guids(string list) => (list ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(g => g.Trim()).ToList();

        public Rt_EDMS.IEDM_AsyncContext CreateAsyncContext() => HostObject.Wrap<Rt_EDMS.IEDM_AsyncContext>(new VaultContext());

        /// <summary>The item of that GUID or, failing that, of that HRID; null when there is none.</summary>
        public object ItemByGUID(string argGUID)
        {
            var item = Client.GetItems(new[] { argGUID }.GenerateSqlInClause("GUID")).FirstOrDefault() ?? Client.GetItems(new[] { argGUID }.GenerateSqlInClause("HRID")).FirstOrDefault();
            return item == null ? null : HostObject.Wrap(new VaultItemRecord(item));
        }

        /// <summary>The revision of that GUID or, failing that, of that HRID; null when there is none.</summary>
        public object ItemRevisionByGUID(string argGUID)
        {
            var revision = Client.GetItemRevisions(new[] { argGUID }.GenerateSqlInClause("GUID")).FirstOrDefault() ?? Client.GetItemRevisions(new[] { argGUID }.GenerateSqlInClause("HRID")).FirstOrDefault();
            return revision == null ? null : HostObject.Wrap(new VaultRevisionRecord(revision));
        }

        /// <summary>The items of the GUIDs with all their revisions.</summary>
        public object GetItemsByGUID(string argGUIDList, Rt_EDMS.TEDMS_GetOptions argOptions, Rt_EDMS.TEDMS_VaultFlags argFlags, Rt_EDMS.IEDM_AsyncCallback argCallback, object argContext)
        {
            var guids = Guids(argGUIDList);
            return Answer(typeof(Rt_EDMS.IULB_ItemsResult), argContext, () =>
            {
                var items = Client.GetItems(guids.GenerateSqlInClause("GUID"));
                var revisions = Client.GetItemRevisions(guids.GenerateSqlInClause("ItemGUID")).Where(r => r.IsActive);
                return items.Select(i => (object)new VaultItemRecord(i)).Concat(revisions.Select(r => new VaultRevisionRecord(r)));
            }).Answer(argCallback);
        }

        public object GetItemRevisionsByGUID(string argGUIDList, Rt_EDMS.TEDMS_VaultFlags argFlags, Rt_EDMS.IEDM_AsyncCallback argCallback, object argContext)
        {
            var guids = Guids(argGUIDList);
            return Answer(typeof(Rt_EDMS.IULB_ItemRevisionsResult), argContext, () => Client.GetItemRevisions(guids.GenerateSqlInClause("GUID")).Select(r => new VaultRevisionRecord(r))).Answer(argCallback);
        }

        /// <summary>The links from the parent items to the child items (either list may be empty: any).</summary>
        public object GetItemLinks(string argFilter_ParentItemGUIDs, string argFilter_ChildItemGUIDs, Rt_EDMS.TEDMS_VaultFlags argFlags, Rt_EDMS.IEDM_AsyncCallback argCallback, object argContext)
        {
            var filter = LinkFilter("ParentItemGUID", argFilter_ParentItemGUIDs, "ChildItemGUID", argFilter_ChildItemGUIDs);
            return Answer(typeof(Rt_EDMS.IULB_ItemLinksResult), argContext, () => Client.GetItemLinks(filter).Select(l => new VaultLinkRecord(l.ParentItemGUID, l.ChildItemGUID, GetVaultGUID(), false))).Answer(argCallback);
        }

        public object GetItemRevisionLinks(string argFilter_ParentItemRevisionGUIDs, string argFilter_ChildItemRevisionGUIDs, Rt_EDMS.TEDMS_VaultFlags argFlags, Rt_EDMS.IEDM_AsyncCallback argCallback, object argContext)
        {
            var filter = LinkFilter("ParentItemRevisionGUID", argFilter_ParentItemRevisionGUIDs, "ChildItemRevisionGUID", argFilter_ChildItemRevisionGUIDs);
            return Answer(typeof(Rt_EDMS.IULB_ItemRevisionLinksResult), argContext, () => Client.GetItemRevisionLinks(filter).Select(l => new VaultLinkRecord(l.ParentItemRevisionGUID, l.ChildItemRevisionGUID, GetVaultGUID(), true))).Answer(argCallback);
        }

        public object GetItemRevisionLinksByChildrenAndParents(string argFilter_ParentItemRevisionGUIDs, string argFilter_ChildItemRevisionGUIDs, Rt_EDMS.TEDMS_VaultFlags argFlags, Rt_EDMS.IEDM_AsyncCallback argCallback, object argContext)
        {
            return GetItemRevisionLinks(argFilter_ParentItemRevisionGUIDs, argFilter_ChildItemRevisionGUIDs, argFlags, argCallback, argContext);
        }

        public object GetAllLifeCycleStates(Rt_EDMS.TEDMS_VaultFlags argFlags, Rt_EDMS.IEDM_AsyncCallback argCallback, object argContext)
        {
            return Answer(typeof(Rt_EDMS.IULB_LifeCycleStatesResult), argContext, () => Client.GetLifeCycleStates().Select(s => new VaultStateRecord(s))).Answer(argCallback);
        }

        private VaultAnswer Answer(Type kind, object context, Func<IEnumerable<object>> read) => new VaultAnswer(kind, GetVaultGUID(), context, read);

        private static string LinkFilter(string parentField, string parents, string childField, string children)
        {
            var clauses = new List<string>();
            if (Guids(parents).Count > 0)
            {
                clauses.Add(Guids(parents).GenerateSqlInClause(parentField));
            }
            if (Guids(children).Count > 0)
            {
                clauses.Add(Guids(children).GenerateSqlInClause(childField));
            }
            return string.Join(" AND ", clauses);
        }
    }
}
