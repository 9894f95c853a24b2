/*
 * Implements the host's simulation-model callbacks. RunSimModelEditor gets a repository for the
 * implementation and component, wraps it in a MainViewModel and shows MainView as a modal dialog,
 * attached to the host process's main window when that window has a handle. InitSimImplementation
 * runs the same accept step with no UI, always passing a context of zero. Both methods release the
 * repository in a finally block, whatever the outcome.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using SimModel.Infrastructure;
using SimModel.Repositories;
using SimModel.ViewModels;
using SimModel.Views;
using Rt_Schematic;
using RT_IntegratedLibrary;

namespace SimModel
{
    public class Callback : ICallback
    {
        public bool RunSimModelEditor(ISch_Implementation implementation, ISch_Component component,
            TModelEditContext context)
        {
            var repository = RepositoryFactory.GetRepository(implementation, component, context);
            try
            {
                // The view model reads from and writes to this repository, so it must exist until
                // the dialog closes and the finally block runs.
                var mainView = new MainView(new MainViewModel(repository));

                var intPtrOwner = Process.GetCurrentProcess().MainWindowHandle;
                if (intPtrOwner != IntPtr.Zero)
                {
                    SetOwnerWindow(GetHandler(mainView), intPtrOwner);
                }

                // ShowDialog blocks until the window closes, and only the OK path in MainView sets
                // DialogResult to true.
                bool? dialogResult = mainView.ShowDialog();

                if (dialogResult == true)
                {
                    // The cache update runs only for a zero context, after the changes have been
                    // accepted.
                    if (context == 0)
                        SimModelCacheImports.UpdateCache(implementation);

                    return true;
                }
            }
            finally
            {
                repository.CleanUp();
            }

            return false;
        }

        private static IntPtr GetHandler(Window window)
        {
            var helper = new WindowInteropHelper(window);
            return helper.Handle;
        }

        /// <summary>
        /// Does nothing when either handle is zero, so a window with no handle is left unowned.
        /// </summary>
        private static void SetOwnerWindow(IntPtr windowHandleOwned, IntPtr intPtrOwner)
        {
            if (windowHandleOwned != IntPtr.Zero && intPtrOwner != IntPtr.Zero)
            {
                DialogsExtensions.SetWindowLong(windowHandleOwned, -8, intPtrOwner.ToInt32());
            }
        }

        public bool InitSimImplementation(ISch_Implementation implementation, ISch_Component component)
        {
            if (implementation == null || component == null)
                return false;

            var repository = RepositoryFactory.GetRepository(implementation, component, 0);
            try
            {
                var model = new MainViewModel(repository);
                // Accepting the changes of a freshly built model writes the repository's current
                // state back with no user edits.
                model.AcceptChanges();
                return true;
            }
            finally
            {
                repository.CleanUp();
            }
        }
    }
}
