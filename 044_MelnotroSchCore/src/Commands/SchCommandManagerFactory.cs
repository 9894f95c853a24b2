/*
 * Supplies the schematic editor's command manager and drag-and-drop helpers. GetCommandManager
 * resolves the compilator service from the IoC provider on every call and hands it the project
 * path, the document path and the router flag. Both drag helpers are new instances each time.
 */
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Commands {
    public class SchCommandManagerFactory : ISchCommandManagerFactory {
        public ISchCommandManager GetCommandManager(string argProjectPath, string argDocumentPath) {
            return Base.Utils.IoCProvider.Resolve<Melnotro.Sch.Interfaces.Compilation.ISchDynamicCompilatorExt>()
                .CreateCommandManager(argProjectPath, argDocumentPath, Router.RouterUtils.NewRouterEnabled());
        }

        public object GetDragGroup() {
            return new Interactive.CommandDragGroup();
        }

        /// <summary>
        /// The as casts mean an argument of another type reaches the constructor as null.
        /// </summary>
        public object GetDragDropTarget(object argDocument, object argPainter) {
            return new Interactive.SchDragDropTarget((argDocument as ISchDocument), (argPainter as ISCHPainter));
        }
    }
}
