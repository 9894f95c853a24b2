using System;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// Arguments class for the event thrown by IProjectState.BoardInitialised.
	/// </summary>
	public class BoardInitEventArgs : EventArgs
	{
		//The test information for the intiailisation.
		public readonly RunnerTestGroup BoardInitTest;

		//constrcutor
		public BoardInitEventArgs(RunnerTestGroup boardInitTest)
		{
			// May be null; nothing here checks it.
			this.BoardInitTest = boardInitTest;
		}
	}
}
