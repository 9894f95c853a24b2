// Stand-in for OrCAD Capture: its main window (which owns the assistant), and its Tcl: a real Tcl 8.6 interpreter
// (Debian's libtcl8.6) holding the DFT Assistant's Tcl commands (melmeliaDftAssistant.tcl), which answer from, and
// change, the design file given on the command line.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Melmelia.DesignerHostStandIn
{
    public static class OrcadCapture
    {
        private const string Tcl = "libtcl8.6.so";
        private const int TclOk = 0;
        private const int TclGlobalOnly = 1;

        [DllImport(Tcl)]
        private static extern void Tcl_FindExecutable(string argv0);

        [DllImport(Tcl)]
        private static extern IntPtr Tcl_CreateInterp();

        [DllImport(Tcl)]
        private static extern int Tcl_Eval(IntPtr interp, string script);

        [DllImport(Tcl)]
        private static extern IntPtr Tcl_GetStringResult(IntPtr interp);

        [DllImport(Tcl)]
        private static extern IntPtr Tcl_SetVar(IntPtr interp, string name, string value, int flags);

        /// <summary>
        /// Capture's main window, titled with the design it holds; the plug-in finds it among the process's windows.
        /// </summary>
        public static void ShowMainWindow(string designFile)
        {
            new Form { Text = "OrCAD Capture - " + Path.GetFileName(designFile) }.Show();
        }

        /// <summary>
        /// The interpreter Capture hands the plug-in, with the assistant's commands defined and the design open.
        /// </summary>
        public static IntPtr CreateInterpreter(string designFile)
        {
            Tcl_FindExecutable(null);
            IntPtr interp = Tcl_CreateInterp();
            string script;
            using (var reader = new StreamReader(typeof(OrcadCapture).Assembly.GetManifestResourceStream("melmeliaDftAssistant.tcl")))
            {
                script = reader.ReadToEnd();
            }
            if (Tcl_Eval(interp, script) != TclOk)
            {
                throw new InvalidOperationException(Marshal.PtrToStringAnsi(Tcl_GetStringResult(interp)));
            }
            Tcl_SetVar(interp, "melmeliaDftAssistant::design", Path.GetFullPath(designFile), TclGlobalOnly);
            return interp;
        }
    }
}
