using System.Collections.Generic;
using System.Drawing;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	/// <summary>
	/// The XJEase code editor's font, the colours of its lexer's styles and its tabs. The first style is the
	/// default one, whose background the whole editor takes.
	/// </summary>
	public class XJEaseEditorSettings
	{
		public Font Font { get; set; } = new Font(FontFamily.GenericMonospace, 10f);

		public List<EditorStyleSettings> StyleSettings { get; } = new List<EditorStyleSettings>
		{
			new EditorStyleSettings { StyleNumber = (int)ScintillaNet.StylesCommon.Default, ForegroundColor = Color.Black, BackgroundColor = Color.White },
		};

		public int TabWidth { get; set; } = 2;

		public bool UseTabs { get; set; } = true;
	}

	/// <summary>How the editor shows one style of its lexer.</summary>
	public class EditorStyleSettings
	{
		public int StyleNumber { get; set; }
		public Color ForegroundColor { get; set; }
		public Color BackgroundColor { get; set; }
		public bool Bold { get; set; }
		public bool Italics { get; set; }
	}

	/// <summary>What the code editors show besides the code.</summary>
	public class EditorSettings
	{
		public bool ViewWhiteSpace { get; set; }
		public bool ViewLineNumbers { get; set; }
		public bool WordWrap { get; set; }
		public bool CodeFolding { get; set; }
	}
}
