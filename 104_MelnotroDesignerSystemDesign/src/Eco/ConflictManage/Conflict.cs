/*
 * Generic conflict that records a logical object and the value it held earlier, and compares that
 * value with the live CurrentValue. The conflict stays valid only while its related objects and
 * its own object belong to a document and the two values differ.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.Eco.ConflictManage
{
    public abstract class Conflict<TObject, TValue> : ConflictBase where TObject : BaseLogicalObject
    {
        public Conflict(int id)
            : base(id)
        {
        }

        public TObject Obj { get; set; }

        public override BaseLogicalObject Object => Obj;

        public TValue OldValue { get; set; }

        public abstract TValue CurrentValue { get; }

        /// <summary>
        /// Example: a pin conflict with OldValue "A" becomes invalid as soon as the pin's current
        /// value reads "A" again.
        /// </summary>
        public override bool IsValid => base.IsValid && Object?.Document != null && !Equals(OldValue, CurrentValue);

        /// <summary>
        /// Copies only Obj and OldValue from a conflict of the same closed type; related objects
        /// are not copied, and a source of another type makes the cast throw.
        /// </summary>
        public override void Assign(BaseLogicalObject source, System.Func<int> getId)
        {
            var conflict = (Conflict<TObject, TValue>)source;
            Obj = conflict.Obj;
            OldValue = conflict.OldValue;
        }
    }
}
