/*
 * Abstract base for a pin table's group managers. Each manager keeps its own groups for one table.
 * It reads that table's DataTranslator on every access, so a translator the table recreates is
 * picked up. UpdateMembership re-evaluates a record by removing it and then adding it again.
 * RebuiltNetName passes names through unchanged unless a subclass overrides it.
 */
using System.Collections.Generic;

namespace FPGA.PinMapper.PinInfoDataStorage.Groups
{
    public abstract class GroupManager<TItem> where TItem : BaseGroup
    {
        public abstract IEnumerable<TItem> Items { get; }
        public abstract void Add(PinTableRecord record);
        public abstract void Remove(PinTableRecord record);
        protected abstract void Clear();
        public abstract void FullRefresh();
                
        public GroupManager(PinTable pinTable)
        {
            PinTable = pinTable;
        }

        protected PinTable PinTable { get; }

        protected DataTranslators.DataTranslator DataTranslator => PinTable.DataTranslator;

        public virtual void UpdateMembership(PinTableRecord record)
        {
            Remove(record);
            Add(record);
        }

        public virtual string RebuiltNetName(PinTableRecord record, string melnotroNetName)
        {
            return melnotroNetName;
        }
    }
}
