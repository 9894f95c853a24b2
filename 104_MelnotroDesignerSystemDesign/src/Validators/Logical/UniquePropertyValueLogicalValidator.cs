/*
 * Adds a sibling search for logical objects to the generic uniqueness check. A value is a
 * duplicate if the configured delegate reports one, or if another item in the same owner container
 * holds an equal value.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.ObjectPropertyAccession;

namespace Melnotro.Designer.SystemDesign.Validators.Logical
{
    internal class UniquePropertyValueLogicalValidator<TObject, TProperty> : UniquePropertyValueValidator<TObject, TProperty> 
        where TObject : BaseLogicalObject
    {
        internal UniquePropertyValueLogicalValidator(PropertyAccessor<TObject, TProperty> accessor)
            : base(accessor)
        {
        }

        protected override bool FindDuplicates(TObject obj, TProperty value)
        {
            // The delegate-based check from the generic validator is tried first.
            if (base.FindDuplicates(obj, value))
                return true;

            var container = obj.Owner as IContainer<TObject>;
            // The object itself is skipped, so keeping its current value is allowed. Equality
            // comes from IsSameValues, which is false when no comparer is configured.
            return container != null && container.Items.Any(i => i != obj && IsSameValues(GetValue(i), value));
        }
    }
}
