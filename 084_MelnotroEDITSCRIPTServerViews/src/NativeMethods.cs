/*
 * Lazily gets the scripting system's COM interface from ScriptingSystem.dll and caches it for all
 * callers.
 */
using System.Runtime.InteropServices;
using RT_ScriptingSystem;

namespace Melnotro.EDITSCRIPT.ServerViews
{
    public static class NativeMethods
    {
        /// <summary>
        /// PreserveSig false makes a failing HRESULT surface as an exception instead of a return
        /// code.
        /// </summary>
        [DllImport("ScriptingSystem.dll", PreserveSig = false)]
        static extern private void GetScriptingSystem([MarshalAs(UnmanagedType.Interface)] out object intf);

        public static IScriptingSystem ScriptingSystem
        {
            get
            {
                if (scriptingSystem == null)
                {
                    object x;
                    GetScriptingSystem(out x);
                    // If the object is not an IScriptingSystem, null is stored and the next access
                    // tries again.
                    scriptingSystem = x as IScriptingSystem;
                }
                return scriptingSystem;
            }
        }
        private static IScriptingSystem scriptingSystem;
   }
}
