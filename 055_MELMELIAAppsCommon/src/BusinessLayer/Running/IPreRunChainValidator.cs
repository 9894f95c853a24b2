using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	/// <summary>
	/// This interface checks the compilation errors from macro devices and reports any errors
	/// and also prompts the user if they want the auto wire the missing components.
	/// </summary>
	public interface IPreRunChainValidator
	{
		/// <summary>
		/// This method is called to validate the main chain.
		/// </summary>
		/// <returns> Returns true if chain is complete or false if not complete. </returns>
		bool IsChainComplete();

		/// <summary>
		/// Macros are compiled before they are run (RunMacroCompile) to make it easier to check for errors. XJEase checks if
		/// each macro is modified, if not it copies the precompiled macro instead. Precompiling the macros will be disabled if
		/// we are running XJEase because they can require the user to select things. XJTest will use RunMacroCompile.
		/// </summary>
		/// <param name="runningXJEase">Whether we are running XJEase</param>
		/// <returns>true if macro chain prepare should continue, false otherwise</returns>
		bool RunChainPrepare(bool runningXJEase);
	}
}
