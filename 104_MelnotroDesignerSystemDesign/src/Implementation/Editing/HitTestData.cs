/*
 * Pairs any tag object with a hit-test strategy, so that a successful hit can be traced back to
 * the item the tag identifies.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing
{
    public sealed class HitTestData:IHitTestable
    {
        public HitTestData(object taggedObject, IHitTestable hitTestAlgorithm)
        {
            Tag = taggedObject;
            this.hitTestAlgorithm = hitTestAlgorithm;
        }

        public object Tag { get; }

        public bool HitTest(Point point)
        {
            // Without a strategy, no point ever hits.
            if(hitTestAlgorithm==null)
                return false;
            return hitTestAlgorithm.HitTest(point);
        }

        private IHitTestable hitTestAlgorithm;
    }
}
