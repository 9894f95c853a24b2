/*
 * A bindable part request task item that adds an image, state, request id, assignee, required
 * date, manufacturer, part numbers and component type fields to the base TaskItem. Every property
 * except Image passes its new value to the base Set with its backing field by ref, while Image is
 * a plain auto-property. CopyFrom and CopyTo let the base class copy its own data first, then copy
 * each field of this class in turn, so a new property must be added to both methods. ToString puts
 * the base text together with these fields.
 */
using System.Windows.Media;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Wpf.Classes.WorkspaceFramework;

namespace Plugins.PartRequests.Wpf
{
    /// <summary>
    /// Represents a part request task item.
    /// </summary>
    public class PartRequestTaskItem : TaskItem
    {
        /// <summary>
        /// Assigned directly rather than through Set, unlike the other properties.
        /// </summary>
        public ImageSource Image { get; set; }

        private string state;
        public string State
        {
            get => state;
            set => Set(ref state, value);
        }

        private int requestId;
        public int RequestId
        {
            get => requestId;
            set => Set(ref requestId, value);
        }

        private string assignee;
        public string Assignee
        {
            get => assignee;
            set => Set(ref assignee, value);
        }

        /// <summary>
        /// Kept as text, not as a date value, so any formatting is up to whoever fills it.
        /// </summary>
        private string requiredToDate;
        public string RequiredToDate
        {
            get => requiredToDate;
            set => Set(ref requiredToDate, value);
        }

        private string manufacturer;
        public string Manufacturer
        {
            get => manufacturer;
            set => Set(ref manufacturer, value);
        }

        private string manufacturerPartNumbers;
        public string ManufacturerPartNumbers
        {
            get => manufacturerPartNumbers;
            set => Set(ref manufacturerPartNumbers, value);
        }

        private string componentTypeGuid;
        public string ComponentTypeGuid
        {
            get => componentTypeGuid;
            set => Set(ref componentTypeGuid, value);
        }

        private string componentTypeHrid;
        public string ComponentTypeHrid
        {
            get => componentTypeHrid;
            set => Set(ref componentTypeHrid, value);
        }

        public override void CopyFrom(TaskItem sourceItem)
        {
            base.CopyFrom(sourceItem);

            // Throws InvalidCastException for a TaskItem of another type, after the base copy has
            // already run.
            var v = (PartRequestTaskItem)sourceItem;

            // Copies the ImageSource reference, so both items share the same image object.
            Image = v.Image;
            RequestId = v.RequestId;
            State = v.State;
            Assignee = v.Assignee;
            RequiredToDate = v.RequiredToDate;
            Manufacturer = v.Manufacturer;
            ManufacturerPartNumbers = v.ManufacturerPartNumbers;
            ComponentTypeGuid = v.ComponentTypeGuid;
            ComponentTypeHrid = v.ComponentTypeHrid;
        }
        public override void CopyTo(TaskItem targetItem)
        {
            base.CopyTo(targetItem);

            // Same cast rule as CopyFrom: the target must be a PartRequestTaskItem.
            var v = (PartRequestTaskItem)targetItem;

            v.Image = Image;
            v.RequestId = RequestId;
            v.State = State;
            v.Assignee = Assignee;
            v.RequiredToDate = RequiredToDate;
            v.Manufacturer = Manufacturer;
            v.ManufacturerPartNumbers = ManufacturerPartNumbers;
            v.ComponentTypeGuid = ComponentTypeGuid;
            v.ComponentTypeHrid = ComponentTypeHrid;
        }

        public override string ToString()
        {
            // An unset RequestId prints as 0 and null strings print as empty text.
            return $"PartRequestTaskItem({base.ToString()}; State:{State}, ReqId:{RequestId}, Assignee:{Assignee}, " +
                $"ToDate:{RequiredToDate}, Manufacturer:{Manufacturer}, ManufacturerPart#s:{ManufacturerPartNumbers}, " +
                $"CompType:{ComponentTypeGuid}/{ComponentTypeHrid})";
        }

    }

}
