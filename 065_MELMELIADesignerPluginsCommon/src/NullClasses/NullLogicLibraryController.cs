using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DesignerPlugins.Common.NullClasses
{
    /// <summary>
    /// The designer plug-ins have no logic library (162's own controller answers the same), so the library
    /// suggests no logic definitions. One instance per project scope.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    internal class NullLogicLibraryController : ILogicLibraryController
    {
        public LDDFile GetLogicLibrary() => null;
    }
}
