using ScintillaNet;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>Asks for a line number and moves the editor's caret to that line.</summary>
    internal static class GoToLineDialog
    {
        public static void Show(Scintilla editor)
        {
            int lines = editor.Lines.Count;
            using (var dialog = new InputBoxDialog())
            {
                dialog.Title = "Go To Line";
                dialog.Prompt = $"Line number (1 - {lines}):";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK
                    && int.TryParse(dialog.InputString, out int line) && line >= 1 && line <= lines)
                {
                    editor.NativeInterface.GotoLine(line - 1);
                    editor.NativeInterface.EnsureVisibleEnforcePolicy(line - 1);
                }
            }
        }
    }
}
