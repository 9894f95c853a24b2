/*
 * Exposes a COM-visible IUnknown interface whose implementation releases unused runtime callable
 * wrappers, shows and hides a loading progress dialog, and reports the COM interface GUIDs of an
 * object's runtime type through ComInterfacesSupport. The dialog type is loaded by reflection from
 * the module path and class name that Initializer sets while it initializes the WPF theme.
 * Touching Initializer first runs its static constructor, so those values are filled in before
 * InitDialogService reads them. Dialog failures are only written to debug output.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Melnotro.DotNetSupport
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8D1C3E2C-836D-44AC-800C-D9685B1CFA82")]
    public interface IDotNetTools
    {
        bool CleanupRuntimeCallableWrappers();

        void StartLoadingProgress(string title, string description);

        void StopLoadingProgress();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComInterfaceGuids(
            [MarshalAs(UnmanagedType.Interface)] object intf);
    }

    public class DotNetTools
        : IDotNetTools
    {
        #region IDotNetTools

        public bool CleanupRuntimeCallableWrappers()
        {
            // Puts Initializer's certificate callback back if another component replaced or
            // cleared it, before any cleanup.
            Initializer.CheckServerCertificateValidationCallback();

            // Returns true only when there were wrappers to clean up in the current context.
            if (Marshal.AreComObjectsAvailableForCleanup())
            {
                Marshal.CleanupUnusedObjectsInCurrentContext();

                return true;
            }

            return false;
        }

        public void StartLoadingProgress(string title, string description)
        {
            try
            {
                InitDialogService();
                // ShowLoadingProgressDialog is found by name and called as a static method with
                // the title, description and delay; a missing type or method makes this do
                // nothing.
                dialogServiceType?.GetMethod("ShowLoadingProgressDialog")
                    ?.Invoke(null, new object[] { title, description, loadingProgressDelayMs });
            }
            catch (Exception ex)
            {
                WriteDebugMessage("Cannot show loading progress dialog. {0}", ex);
            }
        }

        public void StopLoadingProgress()
        {
            try
            {
                // Does not resolve the dialog type itself, so before any StartLoadingProgress call
                // this does nothing.
                dialogServiceType?.GetMethod("HideLoadingProgressDialog")?.Invoke(null, new object[] { });
            }
            catch (Exception ex)
            {
                WriteDebugMessage("Cannot hide loading progress dialog. {0}", ex);
            }
        }

        public string GetComInterfaceGuids(
            object intf)
            => ComInterfacesSupport.GetInterfaceGuids(intf.GetType());

        #endregion IDotNetTools

        private void InitDialogService()
        {
            // Returns early once resolved. The type stays null when either name is empty or the
            // class is not in the assembly, so later calls try again.
            if (dialogServiceType != null)
            {
                return;
            }

            lock (syncObject)
            {
                if (string.IsNullOrEmpty(Initializer.DialogServiceModule)
                    || string.IsNullOrEmpty(Initializer.DialogServiceClass))
                {
                    return;
                }

                WriteDebugMessage("Assembly.LoadFile({0})", Initializer.DialogServiceModule);
                var assembly = Assembly.LoadFile(Initializer.DialogServiceModule);

                dialogServiceType = assembly.GetType(Initializer.DialogServiceClass);
            }
        }

        /// <summary>
        /// The loading progress dialog shown delay, in milliseconds.
        /// </summary>
        private int loadingProgressDelayMs = 500;
        private readonly object syncObject = new object();
        private static Type dialogServiceType;

        [Conditional("DEBUG")]
        private static void WriteDebugMessage(string format, params object[] args)
            => Debug.WriteLine(format, args);
    }
}
