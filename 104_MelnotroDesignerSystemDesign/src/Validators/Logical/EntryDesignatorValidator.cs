/*
 * Validates that a designator of a module or connection entry is not empty and is unique among the
 * entries of the same owning container. Empty and equal strings are judged by the defaults from
 * ValidationServiceInitializerBase. A new value counts as a duplicate if it equals either the
 * defined or the calculated designator of any sibling entry, whichever designator property is
 * being checked.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Validators.Logical
{
    internal class EntryDesignatorValidator<TEntry> : UniquePropertyValueLogicalValidator<TEntry, string>
        where TEntry : BaseEntry
    {
        internal EntryDesignatorValidator(PropertyAccessor<TEntry, string> accessor)
            : base(accessor)
        {
        }

        protected override bool IsValueEmpty(string value)
        {
            return ValidationServiceInitializerBase.DefaultIsEmptyStringMethod.Invoke(value);
        }

        protected override bool IsSameValues(string value1, string value2)
        {
            return ValidationServiceInitializerBase.DefaultIsSameStringsMethod.Invoke(value1, value2);
        }

        private bool IsSameDesignator(TEntry entry, string designator)
        {
            // Checking both designators means a defined designator may not reuse a sibling's
            // calculated one, and the reverse is also prevented.
            return IsSameValues(designator, entry.DefinedDesignator) ||
                   IsSameValues(designator, entry.CalculatedDesignator);
        }

        protected override bool FindDuplicates(TEntry obj, string value)
        {
            var container = obj.Owner as IContainer<TEntry>;
            // This fully replaces the logical base's duplicate search and does not call it. An
            // entry whose Owner is not an IContainer<TEntry> never has duplicates.
            return container != null && container.Items.Any(otherEntry => otherEntry != obj && IsSameDesignator(otherEntry, value));
        }
    }
}
