/*
 * Combines several hit tests into one that succeeds when any member contains the point.
 */
using System.Collections.Generic;
using System.Windows;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing
{
    public sealed class HitTestGroup : IHitTestable
    {
        public HitTestGroup(IEnumerable<IHitTestable> hitTests)
        {
            this.hitTests = hitTests;
        }

        public bool HitTest(Point point)
        {
            // Returns at the first hit, so an empty group never hits; the stored sequence is
            // enumerated again on every call.
            foreach (IHitTestable testable in hitTests)
            {
                if (testable.HitTest(point))
                {
                    return true;
                }
            }
            return false;
        }

        private IEnumerable<IHitTestable> hitTests;
    }
}
