/*
 * Writes the current project to a save destination as one undoable step. Write syncs the developer
 * project from the preamble and points it at the new preamble filename. It then writes the
 * preamble, the device files, the project file and the settings, and removes any copy of the old
 * preamble name left in the destination folder. Undo deletes the written preamble, project and
 * settings files and restores the old preamble path, unless the save overwrote the original
 * project in place.
 */
using System.IO;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	class WriteNewProject : IUndoable
	{
		private readonly IProjectState m_projectState;
		private readonly SaveProjectDestination m_destination;
		/// <summary>
		/// Captured in the constructor before Write changes Xjd.PreamblePath, so Undo and the
		/// old-preamble cleanup still see the previous name.
		/// </summary>
		private readonly string m_oldProjectPreamblePath;

		private MelmeliaProject Xjd => m_projectState.DeveloperProject;
		private Project Preamble => m_projectState.Preamble;

		private string OldProjectDir => Path.GetDirectoryName(Xjd.ProjectPath);

		private bool SavedInOriginalProjectDir => PathUtils.PathsEqual(OldProjectDir, m_destination.GetProjectDirectory());

		/// <summary>
		/// True only when both the folder and the preamble path match the original, so the save
		/// wrote over the original files; Undo then deletes nothing.
		/// </summary>
		private bool OverwritingOriginalProject => SavedInOriginalProjectDir
			&& PathUtils.PathsEqual(m_oldProjectPreamblePath, m_destination.GetPreamblePath());

		public WriteNewProject(IProjectState projectState, SaveProjectDestination destination)
		{
			m_projectState = projectState;
			m_destination = destination;

			m_oldProjectPreamblePath = Xjd.PreamblePath;
		}
		
		public void Write()
		{
			IoHelpers.WrapIoExceptions(() =>
			{
				Xjd.WriteBack(Preamble);
				
				var projectDir = m_destination.GetProjectDirectory();
				var preambleFilename = m_destination.GetPreambleFilename();
				var settingsFilename = m_destination.GetSettingsFilename();

				Xjd.PreamblePath = preambleFilename;
				Preamble.Write(projectDir, preambleFilename, false);

				Preamble.DeviceFiles.ForEach(df => df.Write(false));

				Xjd.Write(m_destination.XjdPath);

				m_projectState.ProjectSettings.WriteSettings(settingsFilename);

				var oldPreambleDestination = Path.Combine(projectDir, Path.GetFileName(m_oldProjectPreamblePath));
				var newPreambleDestination = m_destination.GetPreamblePath();
				// For example, saving to a new folder with the preamble renamed from p1 to p2
				// deletes a p1 found in that folder. Saving in the original folder keeps it.
				if (!PathUtils.PathsEqual(oldPreambleDestination, newPreambleDestination)
					&& !SavedInOriginalProjectDir
					&& File.Exists(oldPreambleDestination))
				{
					File.Delete(oldPreambleDestination);
				}
			}, null);
		}

		void IUndoable.Undo()
		{
			if(OverwritingOriginalProject)
			{
				return;
			}

			UndoPreambleWrite();
			UndoXjdWrite();
			UndoSettingsFileWrite();
			m_projectState.DeveloperProject.PreamblePath = m_oldProjectPreamblePath;
		}

		private void UndoSettingsFileWrite()
		{
			var destination = m_destination.GetSettingsFilename();
			
			DeleteFile(Path.Combine(m_destination.GetProjectDirectory(), destination));
		}

		private void UndoPreambleWrite()
		{
			var destination = m_destination.GetPreamblePath();
			DeleteFile(destination);
		}

		private void UndoXjdWrite()
		{
			DeleteFile(m_destination.XjdPath);
		}

		private static void DeleteFile(string path)
		{
			// Errors during cleanup are swallowed, so one failed delete does not stop the
			// remaining undo steps.
			try
			{
				if(File.Exists(path))
				{
					File.Delete(path);
				}
			}
			catch
			{
				//Do nothing
			}
		}
	}
}
