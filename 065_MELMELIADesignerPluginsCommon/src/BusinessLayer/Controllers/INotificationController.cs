/*
 * Raises events for document changes, compilation, project change and close, shutdown start and
 * finish, and sheet changes. It also holds two settable flags, ManuallyCompiling and
 * ManuallyModifying.
 */
using System;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers {
    public interface INotificationController {
        event EventHandler DocumentModified;
        event EventHandler ProjectCompiled;
        event EventHandler ProjectChanged;
        event EventHandler ProjectClosed;
        event EventHandler ShutDownStarted;
        event EventHandler ShutDownFinished;
        event EventHandler SheetChanging;
        event EventHandler SheetChanged;
        bool ManuallyCompiling { get; set; }
        bool ManuallyModifying { get; set; }
    }
}
