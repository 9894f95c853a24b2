/*
 * Base for adapters whose objects carry parameters. It reports the parameter count and wraps each
 * requested parameter through AdapterFactory as ISdParameter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal abstract class ParametrizedObjectAdapter<T> : BaseAdapter<T>, ISdParametrizedObject
        where T : ParametrizedObject
    {
        internal ParametrizedObjectAdapter(T adaptedObject) : base(adaptedObject)
        {
        }

        public int GetParameterCount()
        {
            return AdaptedObject.ParameterCount;
        }

        public ISdParameter GetParameter(int argIndex)
        {
            // The index is passed on unchecked, so the range rules are those of
            // ParametrizedObject.GetParameter.
            return Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdParameter>(
                    AdaptedObject.GetParameter(argIndex));
        }
    }
}
