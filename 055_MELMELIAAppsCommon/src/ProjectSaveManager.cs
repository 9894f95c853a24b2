/*
 * Carries out project saves through savers built by IProjectSaverFactory. It offers a plain save,
 * a save-as that can be rolled back, and a copy of all project files whose errors are appended to
 * a list the caller supplies.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.Autofac;
using MELMELIA.Autofac.Shared;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon
{
	[Lifetime(Lifetime.LifetimeScope)]
	internal class ProjectSaveManager : IProjectSaveManager
	{
		private readonly IProjectSaverFactory m_saverFactory;

		public ProjectSaveManager(IProjectSaverFactory saverFactory)
		{
			m_saverFactory = saverFactory;
		}

		public void Save(IProjectState projectState, string projectPath)
		{
			var saver = m_saverFactory.CreateSaver(projectState, projectPath);
			saver.SaveProject();
		}

		public bool SaveAs(IProjectState projectState, CopyProjectConfig config, ISaveUi saveUi)
		{
			SaveAsRunner copier = m_saverFactory.CreateSaveAsRunner(projectState, config);
			IUndoable undoer = copier.SaveProject();

			if (!copier.Errors.Any())
			{
				return true;
			}
			
			// Errors are handed to the save UI; if the user declines to continue, the IUndoable
			// returned by SaveProject reverts the save-as and false is returned.
			bool continueSave = saveUi.OnSaveAsError(copier.Errors);
			if (continueSave)
			{
				return true;
			}

			undoer.Undo();
			return false;
		}

		public void CopyAllProjectFiles(IProjectState projectState,
										CopyProjectConfig config,
										List<Error> errors,
										bool updateFile)
		{
			ProjectCopier copier = m_saverFactory.CreateCopier(projectState, config, updateFile);

			copier.SaveProject();

			errors.AddRange(copier.Errors);
		}
	}
}
