using System;
using System.Collections.Generic;
using RT_SystemDesign.ECO;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    /// <summary>
    /// Represents base class for any logical connection
    /// </summary>
    public abstract class LogicalConnection : ParametrizedObject
    {
        /// <summary>
        /// Type of source connection
        /// </summary>
        public abstract TSdConnectionType ConnectionType { get; }

        /// <summary>
        /// Private list kept behind the read-only view so changes go only through the add and
        /// remove methods.
        /// </summary>
        private readonly List<ModuleEntry> moduleEntries = new List<ModuleEntry>();

        /// <summary>
        /// Initializes a new instance of <see cref="LogicalConnection"/> class.
        /// </summary>
        /// <param name="id">Object Id</param>
        public LogicalConnection(int id) : base(id)
        {
        }

        /// <summary>
        /// Every connection subtype reports the same kind; the concrete variant is told by
        /// ConnectionType instead.
        /// </summary>
        public override LogicalObjectKind Kind
        {
            get { return LogicalObjectKind.LogicalConnection; }
        }

        /// <summary>
        /// Connection designator (uniqueness should be ensured by Project infrastructure)
        /// </summary>
        public string Designator { get; set; }

        /// <summary>
        /// Collection of module entry that bind a connection to a module
        /// </summary>
        public IReadOnlyList<ModuleEntry> ModuleEntries
        {
            // Returns the live list as read-only, so callers see later changes but cannot change
            // it.
            get { return moduleEntries; }
        }

        /// <summary>
        /// Добавляет вход модуля
        /// </summary>
        /// <param name="entry">Вход модуля</param>
        public void AddModuleEntry(ModuleEntry entry)
        {
            // No duplicate or null check, so the same module entry can be listed more than once.
            moduleEntries.Add(entry);
        }

        /// <summary>
        /// Убирает вход модуля
        /// </summary>
        /// <param name="entry">Вход модуля</param>
        public void RemoveModuleEntry(ModuleEntry entry)
        {
            // Removes only the first matching occurrence; a missing entry is ignored without
            // error.
            moduleEntries.Remove(entry);
        }

        #region IAssignable

        /// <summary>
        /// Copies all properties and values of the specified object.
        /// </summary>
        /// <param name="source">An object instance to copy into current instance.</param>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            // Base state is copied first, then the designator.
            base.Assign(source, getId);
            // Module entries are not copied here, so an assigned object keeps its own list.
            var conn = (LogicalConnection) source;
            Designator = conn.Designator;
        }

        #endregion
    }
}
