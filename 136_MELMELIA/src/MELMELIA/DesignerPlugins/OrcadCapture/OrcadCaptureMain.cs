using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using Autofac;
using MELMELIA.Win32;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.PresentationLayer;
using MELMELIA.DesignerPlugins.OrcadCapture.Tcl;
using MELMELIA.WinForms;


namespace MELMELIA.DesignerPlugins.OrcadCapture {
	/// <summary>
	/// Orcad Main Module
	/// </summary>
	internal static class OrcadCaptureMain {
		/// <summary>
		/// Called from orcad tcl
		/// </summary>
		/// <param name="pInterep">The Tcl interpreter</param>
		public static void setTclInterpreter (IntPtr pInterep) {
			// Must run before any Tcl_Eval call, since every bridge method evaluates through this
			// interpreter.
			TclInterpreter.GetInterpreter ().setInterpreter (pInterep);
		}

		/// <summary>
		/// Loads the assistant form
		/// </summary>
		public static void LoadMelmeliaDftAssistant () {
			if (m_assistantForm == null) {
				// The window search runs once per process; if no window matched, later opens keep
				// a zero handle and show the form unowned.
				if (!m_foundMainWindowHandle) {
					m_processId = Process.GetCurrentProcess ().Id;

					User.EnumWindows (FindOrcadCaptureWindow, IntPtr.Zero);

					m_foundMainWindowHandle = true;
				}

				// Balanced by Uninitialise in Assistant_Disposed, so each open pairs with exactly
				// one close.
				AppInitialisationTracker.Initialise ();

				m_assistantForm = OrcadApp.Container.Resolve<AssistantForm> ();
				m_assistantForm.Disposed += Assistant_Disposed;
				
				// Wrapping Capture's main window as owner keeps the assistant above it and
				// minimises it with it.
				m_owner = new NativeWindow ();

				if (m_mainWindowHandle != IntPtr.Zero) {
					m_owner.AssignHandle (m_mainWindowHandle);
				}

				m_assistantForm.Show (m_owner);
			}
			else {
				// A second request only restores and focuses the existing form rather than
				// creating another.
				if (m_assistantForm.WindowState == FormWindowState.Minimized) {
					m_assistantForm.WindowState = FormWindowState.Normal;
				}

				m_assistantForm.Activate ();
			}
		}

		/// <summary>
		/// Called by the assistant form
		/// </summary>
		public static string GetActiveDesignName () {
			// Tcl must be driven from the thread that owns the form, so calls from worker threads
			// are marshalled and re-enter here.
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => GetActiveDesignName ());

			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::getActiveDesignName", out string s);

				return s;
			}
		}

		/// <summary>
		/// Called by the DesignDataProvider nets loader
		/// </summary>
		/// <returns>The nets</returns>
		public static string GetNets () {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => GetNets ());
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::getNets", out string s);

				// The Tcl side returns this marker when no design is open; it is turned into an
				// exception the loaders can show.
				if (s == "--XJTAGERROR--") {
					throw new ProjectExtractorException ("Failed to get list of nets", "No active design found.\nPlease open a design and try again.");
				}

				return s;
			}
		}

		/// <summary>
		/// Called by the DesignDataProvider components loader
		/// </summary>
		/// <returns>The components</returns>
		public static string GetComponents () {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => GetComponents ());
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::getComponents", out string components);

				if (components == "--XJTAGERROR--") {
					throw new ProjectExtractorException ("Failed to get list of components", "No active design found.\nPlease open a design and try again.");
				}

				return components;
			}
		}

		/// <summary>
		/// Called from the Result class when a component is connected
		/// </summary>
		/// <param name="id">The component object id</param>
		/// <param name="property">The property to set</param>
		/// <param name="value">The value to set</param>
		/// <returns>Success</returns>
		public static string SetComponentProperty (string id, string property, string value) {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => SetComponentProperty (id, property, value));
			}
			else {
				// Only the value is braced, so it may contain spaces; id and property must be
				// single Tcl words.
				TclInterpreter.GetInterpreter ().Tcl_Eval (string.Format ("melmeliaDftAssistant::setComponentProperty {0} {1} {{{2}}}", id, property, value), out string s);
				return s;
			}
		}

		/// <summary>
		/// Used by Orcad
		/// </summary>
		public static string DisplayMessageBox (string title, string details) {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => DisplayMessageBox (title, details));
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval (string.Format ("melmeliaDftAssistant::displayMessageBox {{{0}}} {{{1}}}", title, details), out string click);

				return click;
			}
		}

		/// <summary>
		/// Used by Orcad
		/// </summary>
		public static string SaveProject () {
			// Capture may call this before the assistant has opened, so a null form yields an
			// empty result instead of failing.
			if (m_assistantForm == null) {
				return "";
			}
			else if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => SaveProject ());
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::saveProject", out string s);

				return s;
			}
		}

		public static string SetDefaultWiresAndNets () {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => SetDefaultWiresAndNets ());
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::setDefaultWiresAndNets", out string string2);
				return string2;
			}
		}

		/// <summary>
		/// Called from the Form and DesignDataProvider
		/// </summary>
		public static string ResetWiresAndNets () {
			if (m_assistantForm == null) {
				return "";
			}
			else if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => ResetWiresAndNets ());
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::resetWiresAndNets", out string string1);
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::resetWiresAndNets2", out string string2);

				// Both resets always run; "1" is returned if either reports a change.
				if (string1 == "1" || string2 == "1") {
					return "1";
				}
				else {
					return "0";
				}
			}
		}

		/// <summary>
		/// Called from Result class.
		/// </summary>
		public static string SetNetColour (string netId, string rgb, string bold) {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => SetNetColour (netId, rgb, bold));
			}
			else {
				// Each argument is braced so spaces in it stay one Tcl word; unbalanced braces in
				// the text would break the command.
				string tclString = string.Format ("melmeliaDftAssistant::setNetColor {{{0}}} {{{1}}} {{{2}}}", netId, rgb, bold);
				TclInterpreter.GetInterpreter ().Tcl_Eval (tclString, out string string1);

				return string1;
			}
		}

		/// <summary>
		/// Used by Orcad
		/// </summary>
		public static string IsModified () {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => IsModified ());
			}
			else {
				string s;
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::isModified", out s);

				return s;
			}
		}

		/// <summary>
		/// Used by Orcad
		/// </summary>
		public static string Redraw () {
			if (m_assistantForm.InvokeRequired) {
				return m_assistantForm.Invoke (() => Redraw ());
			}
			else {
				TclInterpreter.GetInterpreter ().Tcl_Eval ("melmeliaDftAssistant::redraw", out string s);

				return s;
			}
		}

		/// <summary>
		/// Called from the dispose method of the assistant form
		/// </summary>
		public static void Close () {
			if (m_assistantForm == null) {
				return;
			}
			if (m_assistantForm.InvokeRequired) {
				// The cast picks the Action overload of Invoke, as there is no result to return.
				m_assistantForm.Invoke ((Action) (() =>
				{
					Close ();
				}));
				return;
			}
			// Finalises the interpreter, so every Tcl call after the form closes needs
			// setTclInterpreter again.
			TclInterpreter.GetInterpreter ().Tcl_Finalize ();
		}

		/// <summary>
		/// Finds the visible Orcad Capture main window of this process
		/// </summary>
		private static bool FindOrcadCaptureWindow (IntPtr hWnd, IntPtr lParam) {
			User.GetWindowThreadProcessId (hWnd, out uint pId);

			if (pId == m_processId) {
				int length = User.GetWindowTextLength (hWnd);

				// length is tested before the increment and then counts the terminating null
				// GetWindowText needs; a 13-character title gives a 14-character buffer.
				if (length++ > 0 && User.IsWindowVisible (hWnd)) {
					var builder = new StringBuilder (length);
					User.GetWindowText (hWnd, builder, length);

					// Returning false stops EnumWindows at the first visible window of this
					// process whose title starts with "OrCAD Capture".
					if (builder.ToString ().StartsWith ("OrCAD Capture") && m_mainWindowHandle == IntPtr.Zero) {
						m_mainWindowHandle = hWnd;

						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Used to release the main window from the orcad application
		/// </summary>
		private static void Assistant_Disposed (object sender, EventArgs e) {
			// Releasing the borrowed handle detaches without destroying Capture's window. The main form's scope disposes
			// the form again as it ends (below), which runs this a second time, with the handle already released.
			m_owner?.ReleaseHandle ();
			m_owner = null;
			m_assistantForm = null;
			
			OrcadApp.Dispose ();

			AppInitialisationTracker.Uninitialise ();
		}

		/// <summary>
		/// The main window
		/// </summary>
		private static AssistantForm m_assistantForm;

		/// <summary>
		/// The window owner
		/// </summary>
		private static NativeWindow m_owner;

		/// <summary>
		/// The main window handle
		/// </summary>
		private static IntPtr m_mainWindowHandle = IntPtr.Zero;
		private static bool m_foundMainWindowHandle = false;
		private static int m_processId;
	}
}
