// Stand-in for the design tools that host the DFT Assistant plug-ins: starts one plug-in the way its tool does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lordalia.StdAddin2;

namespace Melmelia.DesignerHostStandIn
{
    public static class Program
    {
        private const string Usage = "DesignerHost lordalia|dxdesigner [<design file>] [--exit], or DesignerHost orcad <design file> [--exit]";

        [STAThread]
        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>
        /// Exit code 0 when the plug-in opened its window, 1 when its entry failed, 64 on a wrong command line.
        /// </summary>
        public static int Run(string[] args, TextWriter output)
        {
            bool exit = args.Length > 1 && args[args.Length - 1] == "--exit";
            int count = exit ? args.Length - 1 : args.Length;
            if (count < 1 || count > 2 || (args[0] == "orcad" && count != 2))
            {
                output.WriteLine(Usage);
                return 64;
            }

            try
            {
                // A design file that is not there is a design the tool does not have open.
                DesignFile design = count == 2 && File.Exists(args[1]) ? new DesignFile(args[1], output) : null;
                switch (args[0])
                {
                    case "lordalia":
                        // The editor connects the add-in at start-up; the user then runs its command from the menu, and
                        // opens the design.
                        var editor = new LordaliaEditor();
                        new MELMELIA.DesignerPlugins.Lordalia.ZDG_Addin().OnConnection(editor, true, 1);
                        foreach (var command in editor.Commands)
                        {
                            output.WriteLine("[command] " + command.Key);
                            command.Value.DoCommand(1);
                        }
                        if (design != null)
                            editor.Open(design);
                        break;
                    case "dxdesigner":
                        // DxDesigner creates the COM object MelmeliaDxDesignerMain and hands it its application, then opens
                        // the project it was given, which it tells the add-in.
                        var dxDesigner = typeof(MELMELIA.DesignerPlugins.DxDesigner.DxDesignerMain);
                        var viewDraw = new VdApp("1.18");
                        dxDesigner.GetMethod("LoadMelmeliaDftAssistant").Invoke(Activator.CreateInstance(dxDesigner),
                            new[] { ViewDrawObject.Of(viewDraw) });
                        if (design != null)
                            viewDraw.OpenProject(design);
                        break;
                    case "orcad":
                        // Capture's Tcl hands over its interpreter, then loads the assistant, which Capture's main window owns.
                        OrcadCapture.ShowMainWindow(args[1]);
                        var main = typeof(MELMELIA.DesignerPlugins.OrcadCapture.Tcl.TclInterpreter).Assembly
                            .GetType("MELMELIA.DesignerPlugins.OrcadCapture.OrcadCaptureMain", true);
                        main.GetMethod("setTclInterpreter").Invoke(null, new object[] { OrcadCapture.CreateInterpreter(args[1]) });
                        main.GetMethod("LoadMelmeliaDftAssistant").Invoke(null, null);
                        break;
                    default:
                        output.WriteLine(Usage);
                        return 64;
                }
            }
            catch (Exception e)
            {
                var cause = e.GetBaseException();
                output.WriteLine("[error] " + cause.GetType().Name + ": " + cause.Message);
                return 1;
            }

            var windows = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
            foreach (var window in windows)
            {
                output.WriteLine("[window] " + window.Text);
            }
            // With --exit the program ends at once (a window the tool closes gives its application object back
            // to COM, which has none here).
            if (!exit && windows.Any())
            {
                Application.Run(windows[0]);
            }
            return windows.Any() ? 0 : 1;
        }
    }
}
