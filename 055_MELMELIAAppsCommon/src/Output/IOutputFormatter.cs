/*
 * Declares appending text either by output type and format or by plain colour, clearing
 * backspacing, and clearing asynchronously.
 */
using System.Drawing;
using System.Threading.Tasks;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
	public interface IOutputFormatter
	{
		void AppendText(OutputTextType type, OutputFormatSettings format, string txt);

		void AppendText(Color colour, string txt);

		void ClearBackspacing();

		Task ClearAsync();
	}
}
