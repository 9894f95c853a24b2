using System;
using System.Globalization;
using Melnotro.Controls.Wpf;

namespace VaultExplorer.Common.Wpf.Classes.WorkspaceFramework
{
    /// <summary>
    /// A row of a task folder (part requests and the like): the fields every vault task has.
    /// </summary>
    public class TaskItem : NotifyPropertyChangedBase
    {
        private string guid;
        private string description;
        private string createdBy;
        private string createdAt;

        public string Guid { get => guid; set => Set(ref guid, value); }
        public string Description { get => description; set => Set(ref description, value); }
        public string CreatedBy { get => createdBy; set => Set(ref createdBy, value); }
        public string CreatedAt { get => createdAt; set => Set(ref createdAt, value); }

        public virtual void CopyFrom(TaskItem sourceItem)
        {
            Guid = sourceItem.Guid;
            Description = sourceItem.Description;
            CreatedBy = sourceItem.CreatedBy;
            CreatedAt = sourceItem.CreatedAt;
        }

        public virtual void CopyTo(TaskItem targetItem)
        {
            targetItem.CopyFrom(this);
        }

        /// <summary>
        /// A task attribute's date text (the server writes it culture-invariant), or null when it is not a date.
        /// </summary>
        public static DateTime? ConvertToDateTime(string value)
        {
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var result))
            {
                return result.ToLocalTime();
            }
            return null;
        }

        public override string ToString() => $"Guid:{Guid}, Description:{Description}, CreatedBy:{CreatedBy}, CreatedAt:{CreatedAt}";
    }
}
