/*
 * Holds six public flags that each start as true, with one instance per NcBoardLifetime scope so
 * each board scope keeps its own set.
 */
using Autofac;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    [Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.NcBoardLifetime)]
    public class JtagAccessSettings
    {
        public bool ReadWriteChecked = true;
        public bool ReadChecked = true;
        public bool WriteChecked = true;
        public bool TapChecked = true;
        public bool PowerChecked = true;
        public bool NoAccessChecked = true;
    }
}
