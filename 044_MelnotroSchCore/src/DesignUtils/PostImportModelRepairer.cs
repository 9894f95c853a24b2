/*
 * Keeps one schematic data sheet, passed to the constructor and fixed for the object's lifetime
 * because the field is readonly.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.DataModel.Objects;
using rt_basic;
using RT_SchDataModel;
using Rt_Schematic;
using TLocation = rt_basic.TLocation;

namespace Melnotro.Sch.Core.DesignUtils
{
    public partial class PostImportModelRepairer
    {
        readonly ISchDataSheet sheet;

        public PostImportModelRepairer(ISchDataSheet sheet)
        {
            this.sheet = sheet;
        }
    }
}
