/*
 * Channel-name variant of MultipleNames: Create passes the name, id and child schematic entry to
 * the base CreateInternal, with CreateInstance as the factory for the ChannelsNames it returns.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Model
{
    public class ChannelsNames : MultipleNames
    {
        private ChannelsNames(string designator, int[] values)
            : base(designator, values)
        {
        }

        public static ChannelsNames Create(string name, Layer2Id id, SchematicEntry childSchematicEntry)
        {
            return CreateInternal(name, id, childSchematicEntry, CreateInstance);
        }

        private static ChannelsNames CreateInstance(string designator, int[] values)
        {
            return new ChannelsNames(designator, values);
        }
    }
}
