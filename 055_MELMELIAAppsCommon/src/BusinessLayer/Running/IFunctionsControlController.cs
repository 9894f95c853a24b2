/*
 * Declares how initialisation functions are edited, how the board-init test group is replaced and
 * how test functions are removed, with an event for board-init test changes.
 */
using System;
using System.Collections.Generic;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public interface IFunctionsControlController
	{
		event EventHandler<BoardInitEventArgs> BoardInitTestChanged;

		void EditInitialisationFunctions();

		void ChangeBoardInitTest(RunnerTestGroup newTest);

		void RemoveFunctions(List<RunnerTestFunction> functions);
	}
}
