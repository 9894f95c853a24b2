/*
 * Declares updating a file to a destination path, returning an IUndoable whose Undo reverses that
 * update.
 */
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal interface IProjectFilePathUpdater
	{
		IUndoable UpdateFile(MelmeliaFile file, string destination);
	}

	internal interface IUndoable
	{
		void Undo();
	}
}
