/*
 * Wraps a conflict object behind the ISdConflict interface. Kind, validity and resolved state are
 * read straight from the wrapped object on each call. The related object is handed to
 * AdapterFactory to get its ISdObject view.
 */
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal abstract class ConflictAdapter<T> : BaseAdapter<T>, ISdConflict where T : ConflictBase
    {
        internal ConflictAdapter(T adaptedObject) : base(adaptedObject)
        {
        }

        public TSdConflictKind GetConflictKind()
        {
            return AdaptedObject.ConflictKind;
        }

        public ISdObject GetRelatedObject()
        {
            // The factory picks the adapter for whatever object the conflict points at, so callers
            // only ever see the interface type.
            return Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdObject>(AdaptedObject.Object);
        }

        public bool GetIsValid()
        {
            return AdaptedObject.IsValid;
        }

        public bool GetIsResolved()
        {
            return AdaptedObject.IsResolved;
        }
    }
}
