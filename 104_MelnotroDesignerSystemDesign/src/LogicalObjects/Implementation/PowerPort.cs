/*
 * A power port with no state beyond what its base holds: Assign copies nothing, and CreateClone
 * carries only the id.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Masters;
using Melnotro.Designer.SystemDesign.ResourceCatalogs;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
    public class PowerPort : BaseLogicalObject
    {
        public PowerPort(int id)
            : base(id)
        {
        }

        public override LogicalObjectKind Kind => LogicalObjectKind.PowerPort;

        #region BaseLogicalObject Overrides

        public override void Assign(BaseLogicalObject source, Func<int> getId) { }

        protected override BaseLogicalObject CreateClone(int id) => new PowerPort(id);

        #endregion
    }
}
