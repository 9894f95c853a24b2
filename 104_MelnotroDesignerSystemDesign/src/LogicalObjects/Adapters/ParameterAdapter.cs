/*
 * Exposes a single named parameter as ISdParameter. Reads and writes go straight through to the
 * wrapped Parameter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class ParameterAdapter : BaseAdapter<Parameter>, ISdParameter
    {
        internal ParameterAdapter(Parameter adaptedObject) : base(adaptedObject)
        {
        }

        public string GetName()
        {
            return AdaptedObject.Name;
        }

        public string GetValue()
        {
            return AdaptedObject.Value;
        }

        public void SetValue(string argValue)
        {
            // The new value is written onto the wrapped Parameter itself, so every holder of that
            // Parameter sees the change.
            AdaptedObject.Value = argValue;
        }
    }
}
