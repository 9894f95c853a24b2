/*
 * Adds the pin net name conflict's old and current values to the shared conflict adapter. It
 * returns them exactly as the wrapped conflict stores them, without conversion.
 */
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class ConflictPinNetNameAdapter : ConflictAdapter<ConflictPinNetName>, ISdPinNetNameConflict
    {
        internal ConflictPinNetNameAdapter(ConflictPinNetName adaptedObject) : base(adaptedObject)
        {
        }

        public string GetOldValue()
        {
            return AdaptedObject.OldValue;
        }

        public string GetCurrentValue()
        {
            return AdaptedObject.CurrentValue;
        }
    }
}
