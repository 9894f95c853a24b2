/*
 * Wraps a parametrized-group data object as an open-bus group engine object behind two open-bus
 * group interfaces.
 */
using Rt_Schematic;
using SCHInterfaces;
using rt_basic;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchOpenBusGroup : SchParametrizedGroup, ISch_OpenBusGroup, IOpenBusGroup
    {
        protected SchOpenBusGroup(SchDataParametrizedGroup dataObject)
            : base(dataObject)
        {
        }

        public static SchOpenBusGroup Create(SchDataParametrizedGroup dataObject)
        {
            // Unlike the other Create factories here, no Init call follows construction.
            return new SchOpenBusGroup(dataObject);
        }
    }
}
