/*
 * Static helpers that turn breakpoint-panel actions into calls on the scripting system's
 * breakpoint list, or open a breakpoint's module in the editor. Changes are made only on the
 * native list, and the panel's collection follows through the notifications it receives.
 */
using RT_ClientServerInterface;
using RT_Text;
using RT_ScriptingSystem;
using DocumentInterfaces;

namespace Melnotro.EDITSCRIPT.ServerViews
{
	public static class BreakPointMethods
	{

        #region Menu commands
		public static void SetEnabled(Models.BreakPoint breakPoint, bool enabled)
		{
            IBreakPoint x = breakPoint.NativeBreakPoint;
            // Sends the breakpoint's own module, line and condition again, so only the enabled
            // flag changes.
            UpdateBreakPoint(x.GetModuleName(), x.GetLine(), x.GetCondition(), enabled);
		}

		public static void Remove(Models.BreakPoint breakPoint)
		{
            IBreakPoint x = breakPoint.NativeBreakPoint;

            // The module name and the line together identify the breakpoint to remove.
            NativeMethods.ScriptingSystem.GetBreakPoints().RemoveBreakPoint(x.GetModuleName(), x.GetLine());
		}

		public static void EditSource(Models.BreakPoint breakPoint)
		{
			if (breakPoint == null)
				return;

            IBreakPoint nativeBreakPoint = breakPoint.NativeBreakPoint;

            IClient client = DXP.GlobalVars.Client;

            // The module name is also used as the document path, both to find the document kind
            // and to open it.
            string kind = client.GetDocumentKindFromDocumentPath(nativeBreakPoint.GetModuleName());
            
            IServerDocument doc = client.OpenDocument(kind, nativeBreakPoint.GetModuleName());
            if (doc == null)
                return;

            client.ShowDocument(doc);

            IScriptForm formDoc = doc as IScriptForm;
            if (formDoc != null)
            {
                formDoc.ShowCode();
            }

            // Both casts are tested separately, so a document that is both a script form and a
            // text document gets the code view and then the jump.
            ITextDocument txtDoc = doc as ITextDocument;
            if (txtDoc != null)
            {
                txtDoc.JumpTo(0, nativeBreakPoint.GetLine(), true);
            }
		}

		public static void UpdateBreakPoint(string moduleName, int line, string condition, bool enabled)
		{
            NativeMethods.ScriptingSystem.GetBreakPoints().UpdateBreakPoint(moduleName, line, condition, enabled);
		}

		public static void AddBreakPoint(string moduleName, int line, string condition, bool enabled)
		{
            NativeMethods.ScriptingSystem.GetBreakPoints().AddBreakPoint(moduleName, line, condition, enabled);
		}
	    #endregion
	}
}
