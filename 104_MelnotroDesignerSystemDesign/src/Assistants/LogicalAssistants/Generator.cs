/*
 * Produces the first unused numbered designator for a prefix within a container, counting up from
 * 1 until the existence check no longer finds the candidate.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using System;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants
{
    internal static class Generator
    {
        internal static string GenModuleDesignator(IContainer<Module> container, string prefix)
        {
            // Matching uses String.Equals, so it is exact and case-sensitive against each module's
            // designator.
            return GenItemValue(0, s => container.Items.Any(m => String.Equals(m.Designator, s)), prefix);
        }

        internal static string GenLogicalConnectionDesignator(IContainer<LogicalConnection> container, string prefix)
        {
            return GenItemValue(0, s => container.Items.Any(c => String.Equals(c.Designator, s)), prefix);
        }

        internal static string GenPhysicalConnectionDesignator(IContainer<EntriesConnection> logicalConnection, string prefix)
        {
            // Physical connections from all entries connections are gathered into an array once,
            // so the repeated existence checks don't rerun the SelectMany.
            var connectionConnections = logicalConnection
                .Items
                .SelectMany(entriesConnection => entriesConnection.PhysicalConnections).ToArray();

            return GenItemValue(0, s => connectionConnections.Any(c => s.SameText(c.Designator)), prefix);
        }

        /// <summary>
        /// Tries prefix plus (startIndex + 1), then keeps incrementing. With startIndex 0, prefix
        /// "M" and M1 and M2 taken, it returns "M3". If only M2 is taken, it returns "M1", so gaps
        /// are filled first.
        /// </summary>
        private static string GenItemValue(int startIndex, Func<string, bool> existsFunc, string prefix)
        {
            int i = startIndex;
            var res = prefix + (++i);

            while (existsFunc(res))
                res = prefix + (++i);
            return res;
        }
    }
}
