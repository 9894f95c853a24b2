using System.Collections;
using System.Collections.Generic;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
	/// An iterator which allows consumers to list the files to be saved as part of a project;
	/// essentially it recursively flattens and filters all ProjectFiles, and their children,
	/// excluding any children whose Model property can't be cast to IProjectFile.
	/// </summary>
	internal interface IProjectFileEnumerator : IEnumerable<IProjectFile>
	{
		/// <summary>
		/// The model that the enumerated files are taken from.
		/// </summary>
		ProjectFileModel GetModel();
	}
}
