/*
 * Extends IOutputHandler with system messages, written by default to both screen and log, and with
 * asynchronous display clearing.
 */
using System.Threading.Tasks;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
	public interface IOutputProvider : IOutputHandler
	{
		void DisplaySystemOutput(OutputTextType type, string msg, bool writeScreen = true, bool writeLog = true);

		Task ClearDisplayAsync();
	}
}
