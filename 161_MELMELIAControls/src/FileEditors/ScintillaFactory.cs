/*
 * Builds a Scintilla editor for the given language name, with simple smart indenting and tab-based
 * indentation two columns wide.
 */
using ScintillaNet;

namespace MELMELIA.Controls.FileEditors
{
    public static class ScintillaFactory
    {
        public static Scintilla Create(string language)
        {
            var scintilla = new Scintilla();

            scintilla.ConfigurationManager.Language = language;
            
            scintilla.Indentation.SmartIndentType = ScintillaNet.SmartIndent.Simple;
            scintilla.Indentation.UseTabs = true;
            scintilla.Indentation.TabWidth = 2;

            return scintilla;
        }
    }
}
