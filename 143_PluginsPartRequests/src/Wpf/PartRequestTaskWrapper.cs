/*
 * Adapts an EDMS task object into a part-request list item by copying its GUID, description and
 * named attributes onto PartRequestTaskItem properties. UpdateFrom matches attributes by their
 * GUID string and stores the Parts attribute as JSON. RefreshPartsCore turns that JSON into
 * PartItems, and RefreshParameters rebuilds ParameterItems from the task's parameter list. The
 * Refresh methods can be called again later to reload from the same EdmsTask. SetAttachments
 * replaces the pending attachment add and delete lists by copying.
 */
namespace Plugins.PartRequests.Wpf
{
    using System.Collections.Generic;
    using System.Linq;

    using DXP;

    using Newtonsoft.Json;

    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.Utils;
    using VaultExplorer.Common.Wpf.Classes.WorkspaceFramework;

    public class PartRequestTaskWrapper : PartRequestTaskItem
    {
        private string serializedParts;

        /// <summary>
        /// Runs the IEDMS_TaskBase constructor first and then applies the additional fields, so any
        /// field with the same GUID overwrites the value taken from the system parameters. A Parts
        /// field here only updates serializedParts; this constructor does not parse it into
        /// PartItems.
        /// </summary>
        public PartRequestTaskWrapper(IEDMS_TaskExt edmsTask) : this((IEDMS_TaskBase)edmsTask)
        {
            if (edmsTask != null)
            {
                this.UpdateFrom(edmsTask.GetAdditionalFields());
            }
        }
      
        /// <summary>
        /// Field initializers run before either constructor body, so these collections exist even
        /// though they are declared after the first constructor. They are only cleared and
        /// refilled, never replaced, so the lists returned by the properties stay live.
        /// </summary>
        private readonly List<StringItemWithID> parameterItems = new List<StringItemWithID>();
        private readonly List<StringItemWithID> partItems = new List<StringItemWithID>();
        private readonly AttachmentsStorage attachments = new AttachmentsStorage(false);
        
        /// <summary>
        /// A null task leaves the wrapper empty, with EdmsTask null and no items. Otherwise the
        /// system parameters are read first because UpdateFrom sets serializedParts, which
        /// RefreshPartsCore parses next.
        /// </summary>
        public PartRequestTaskWrapper(IEDMS_TaskBase edmsTask)
        {
            if (edmsTask == null)
            {
                return;
            }

            this.EdmsTask = edmsTask;
            this.Guid = edmsTask.GetGUID();
            this.Description = edmsTask.GetDescription();

            this.UpdateFrom(edmsTask.GetSystemParameters());

            this.RefreshPartsCore(this.serializedParts);
            this.RefreshParameters();
        }

        /// <summary>
        /// Returns the live list, which RefreshParts clears and refills in place; ParameterItems
        /// below behaves the same way with RefreshParameters.
        /// </summary>
        public IList<StringItemWithID> PartItems
        {
            get
            {
                return this.partItems;
            }
        }

        public IList<StringItemWithID> ParameterItems
        {
            get
            {
                return this.parameterItems;
            }
        }

        public IList<string> AttachmentsToAdd
        {
            get
            {
                return this.attachments.ToAdd;
            }
        }

        public IList<string> AttachmentsToDelete
        {
            get
            {
                return this.attachments.ToDelete;
            }
        }

        protected internal IEDMS_TaskBase EdmsTask { get; }

        /// <summary>
        /// Make defensive copy of attachments.
        /// </summary>
        protected internal void SetAttachments(AttachmentsStorage value)
        {
            // Clears before copying so the result matches value exactly. A null list in value
            // leaves the matching list here empty, and the caller's list objects are not kept.
            this.attachments.ToAdd.Clear();
            this.attachments.ToDelete.Clear();

            if (value.ToAdd != null)
            {
                this.attachments.ToAdd.AddRange(value.ToAdd);
            }

            if (value.ToDelete != null)
            {
                this.attachments.ToDelete.AddRange(value.ToDelete);
            }
        }
        
        /// <summary>
        /// Rereads Parts from the system parameters, not from additional fields, and stores it in
        /// serializedParts before parsing. Without an EdmsTask, the current PartItems stay as they
        /// are.
        /// </summary>
        protected internal void RefreshParts()
        {
            if (this.EdmsTask == null)
            {
                return;
            }

            var parts = this.serializedParts =
                TaskAttributeUtils.GetFieldValue(this.EdmsTask.GetSystemParameters(), "Parts");
            this.RefreshPartsCore(parts);
        }

        protected internal void RefreshParameters()
        {
            // The list is cleared before the null check, so a wrapper without a task ends up with
            // no parameter items.
            this.parameterItems.Clear();

            var parameters = this.EdmsTask?.GetParameters();
            if (parameters == null)
            {
                return;
            }


            for (int num = 0; num < parameters.GetCount(); num++)
            {
                var parameter = parameters.GetAttribute(num);
                // Null attributes are skipped, so ParameterItems can hold fewer entries than
                // GetCount reports.
                if (parameter == null)
                {
                    continue;
                }
                
                var item = new StringItemWithID(parameter.GetGUID(), parameter.GetHRID());
                // Each refresh assigns a new upper-case GUID string, so the Tag tells rows apart
                // even when two parameters share a GUID, but the Tag changes on every refresh.
                item.Tag = VaultExplorer.Common.Utils.Helpers.NewGuidUpperString(); // use row unique identifier
                this.parameterItems.Add(item);
            }
        }
        
        private void RefreshPartsCore(string parts)
        {
            this.partItems.Clear();

            if (!string.IsNullOrWhiteSpace(parts))
            {
                // Expects Newtonsoft's shape for key/value pairs; for example,
                // [{"Key":"a","Value":"b"}] gives one item built from the pair (a, b). Malformed
                // JSON throws.
                var listParts = JsonConvert.DeserializeObject<List<System.Collections.Generic.KeyValuePair<string, string>>>(parts);
                this.partItems.AddRange(listParts.Select(pair => new StringItemWithID(pair)));
            }
        }

        /// <summary>
        /// Each attribute's GUID string picks the target property, and its HRID supplies the value.
        /// Other GUIDs are ignored, and a later duplicate overwrites an earlier one. Text values
        /// fall back to an empty string when HRID is null.
        /// </summary>
        private void UpdateFrom(IEDMS_TaskAttributeList parameters)
        {
            for (int num = 0; num < parameters.GetCount(); num++)
            {
                var parameter = parameters.GetAttribute(num);
                var guid = parameter.GetGUID();

                switch (guid)
                {
                    case "Id":
                        // int.Parse throws on a missing or non-numeric Id, which aborts the
                        // constructor.
                        this.RequestId = int.Parse(parameter.GetHRID());
                        break;

                    case "AssigneeUserName":
                        this.Assignee = parameter.GetHRID() ?? string.Empty;
                        break;

                    case "TaskStateHrid":
                        this.State = parameter.GetHRID() ?? string.Empty;
                        break;

                    case "CreatedByName":
                        this.CreatedBy = parameter.GetHRID() ?? string.Empty;
                        break;

                    case "CreatedAt":
                        // CreatedAt keeps the date and time in a fixed year-month-day format,
                        // while RequiredToDate below uses the current culture's short date pattern
                        // through "d". A null from ConvertToDateTime gives an empty string.
                        var createdAtT = TaskItem.ConvertToDateTime(parameter.GetHRID());
                        this.CreatedAt = createdAtT.HasValue
                            ? createdAtT.Value.ToString("yyyy-MM-dd HH:mm")
                            : string.Empty;
                        break;

                    case "Manufacturer":
                        this.Manufacturer = parameter.GetHRID() ?? string.Empty;
                        break;

                    case "ManufacturerPartNumbers":
                        this.ManufacturerPartNumbers = parameter.GetHRID() ?? string.Empty;
                        break;

                    case "RequiredToDate":
                        var requiredToDateT = TaskItem.ConvertToDateTime(parameter.GetHRID());
                        this.RequiredToDate = requiredToDateT.HasValue
                            ? requiredToDateT.Value.ToString("d")
                            : string.Empty;
                        break;

                    case "TagGuid":
                        this.ComponentTypeGuid = parameter.GetHRID() ?? string.Empty;
                        break;

                    case "Parts":
                        this.serializedParts = parameter.GetHRID() ?? string.Empty;
                        break;
                }
            }
        }
    }
}
