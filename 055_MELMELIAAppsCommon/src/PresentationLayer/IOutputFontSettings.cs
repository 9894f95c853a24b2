/*
 * Declares the settable font settings for test output and for the log file viewer.
 */
using MELMELIA.AppsCommon.Settings;

namespace MELMELIA.AppsCommon.PresentationLayer
{
	public interface IOutputFontSettings
	{
		FontSettings TestOutputSettings { get; set; }
		
		FontSettings LogFileViewerSettings { get; set; }
	}
}
