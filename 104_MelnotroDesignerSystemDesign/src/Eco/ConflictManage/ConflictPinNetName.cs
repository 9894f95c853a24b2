/*
 * Conflict over a pin's external net name. OldValue holds the recorded name and CurrentValue reads
 * the pin's ExternalNetName live, so the base validity check always compares against the current
 * state. CreateClone returns an empty instance carrying the new id.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.Eco.ConflictManage
{
    public class ConflictPinNetName : Conflict<Pin, string>
    {
        public ConflictPinNetName(int id)
            : base(id)
        {
        }

        public override TSdConflictKind ConflictKind => TSdConflictKind.Conflict_PinNetName;

        public Pin Pin => Obj;

        public override string CurrentValue => Pin.ExternalNetName;

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new ConflictPinNetName(id);
        }
    }
}
