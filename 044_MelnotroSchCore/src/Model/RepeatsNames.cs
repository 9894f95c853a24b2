/*
 * Builds MultipleNames from a name alone. With no id and no child schematic, repeat names get the
 * consecutive values first through last. The private constructor means instances come only from
 * Create.
 */
namespace Melnotro.Sch.Core.Model
{
    using Design;

    public class RepeatsNames : MultipleNames
    {
        private RepeatsNames(string designator, int[] values) : base(designator, values)
        {
        }

        public static RepeatsNames Create(string name)
        {
            return CreateInternal(name, Layer2Id.Empty, null, CreateInstance);
        }

        private static RepeatsNames CreateInstance(string designator, int[] values)
        {
            return new RepeatsNames(designator, values);
        }
    }
}
