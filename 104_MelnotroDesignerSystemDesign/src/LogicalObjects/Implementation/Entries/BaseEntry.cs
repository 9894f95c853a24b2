/*
 * Base for connection ends that carry a designator, a type and a back-reference to the entries
 * connection pairing them with another entry. Pins come from EntryHelper and the mated entry from
 * EntriesConnectionHelper.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries
{
    public abstract class BaseEntry : ParametrizedObject
    {
        public abstract LogicalConnection GetConnection();

        public BaseEntry(int id)
            : base(id)
        {
        }

        public string DefinedDesignator { get; set; }

        public string CalculatedDesignator { get; set; }

        /// <summary>
        /// The defined designator wins unless it is null or empty; for example, Defined "" and
        /// Calculated "X1" gives "X1".
        /// </summary>
        public string Designator
        {
            get { return string.IsNullOrEmpty(DefinedDesignator) ? CalculatedDesignator : DefinedDesignator; }
        }

        public EntryType EntryType { get; set; }

        public IEnumerable<Pin> Pins
        {
            get { return EntryHelper.GetPins(this); }
        }

        public EntriesConnection EntriesConnection { get; private set; }

        /// <summary>
        /// Only sets this side's reference; the EntriesConnection's own Entry1 and Entry2 are not
        /// touched.
        /// </summary>
        public void SetEntriesConnection(EntriesConnection entriesConnection)
        {
            EntriesConnection = entriesConnection;
        }

        public BaseEntry MatedEntry
        {
            get { return EntriesConnection == null ? null : EntriesConnectionHelper.GetOtherEntry(EntriesConnection, this); }
        }

        /// <summary>
        /// The cast throws InvalidCastException if source is not a BaseEntry; the EntriesConnection
        /// link is not copied.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            base.Assign(source, getId);
            var entry = (BaseEntry)source;
            DefinedDesignator = entry.DefinedDesignator;
            CalculatedDesignator = entry.CalculatedDesignator;
            EntryType = entry.EntryType;
        }
    }
}
