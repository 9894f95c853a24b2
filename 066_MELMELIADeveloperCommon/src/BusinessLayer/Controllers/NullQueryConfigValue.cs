using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// Null implementation of IQueryConfigValue to resolve to when no current project is loaded.
    /// </summary>
    class NullQueryConfigValue : IQueryConfigValue
    {
        /// <summary>
        /// Always returns an empty sequence, so callers see a device with no config values rather
        /// than null.
        /// </summary>
        public IEnumerable<ConfigValue> GetConfigValues(DeviceDescriptor device)
        {
            return Enumerable.Empty<ConfigValue>();
        }
    }
}
