/*
 * Supplies the options-dialog page for the log file viewer's font. The constructor hands the
 * store's current LogFileViewerSettings to the EditFontOptions base, and CommitFontSettings writes
 * the new settings back to the same store. The parameterless subclass named by the ConcreteClass
 * attribute builds one over a NullOutputFontSettings.
 */
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.DataLayer;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer
{
	[Lifetime(Lifetime.ExecutionEnvironment, MinimumLifetimeScope = LifetimeScope.Application)]
	[System.ComponentModel.TypeDescriptionProvider(typeof(ConcreteClassProvider))]
	[ConcreteClass(typeof(ConcreteLogFileViewerOptions))]
	public class LogFileViewerOptions : EditFontOptions
	{
		readonly IOutputFontSettings m_outputFontSettings;

        public override string Title => "Log File Viewer";

        public LogFileViewerOptions(IOutputFontSettings outputFontSettings) : base(outputFontSettings.LogFileViewerSettings)
		{
			m_outputFontSettings = outputFontSettings;
		}

		protected override void CommitFontSettings(Settings.FontSettings newSettings)
		{
			m_outputFontSettings.LogFileViewerSettings = newSettings;
		}

		public override OptionsDialogPages Page
		{
			get { return OptionsDialogPages.LogViewer; }
		}
	}

	internal class ConcreteLogFileViewerOptions : LogFileViewerOptions
	{
		public ConcreteLogFileViewerOptions() 
			: base(new NullOutputFontSettings())
		{
		}
	}
}
