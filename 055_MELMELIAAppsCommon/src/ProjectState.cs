/*
 * Holds everything for one open project: the compiled preamble, the project file model, the XJEase
 * engine, pack file data, per-project settings and the error tracker. The constructor derives the
 * settings, preamble path and tracker from its inputs. It also registers the preamble's IO
 * context, the preamble, the engine and the pack file for disposal, and links the project model
 * back to the preamble. Disposal first writes layout settings, when the app stores them per
 * project, then disposes those resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.AppsCommon.BusinessLayer.Projects.Exceptions;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon
{
	public class ProjectState : IProjectState, IDisposable
	{
		private readonly IAppsCommonSettings m_appSettings;
		private readonly DisposeCollection m_disposables;
		private bool m_isDisposed;

		public RootIoContext ProjectIo => Preamble.Io;

		/// <summary>
		/// Gets the project preamble for the selected project.
		/// </summary>
		public Project Preamble { get; }

		/// <summary>
		/// Gets the Melmelia project class for the selected project.
		/// </summary>
		public MelmeliaProject DeveloperProject { get; }

		public IPackFileData PackFile { get; }

		/// <summary>
		/// Gets the XJEase engine for the selected project.
		/// </summary>
		public XJEEngine Engine { get; }

		public string PreamblePath { get; }

		/// <summary>
		/// If ProjectPath is null, no project loaded, files unsaved
		/// </summary>
		public string ProjectPath { get; }

		public IProjectSettings ProjectSettings { get; }

		public ITracker Tracker { get; }

		/// <summary>
		/// Null when ProjectPath is null, since Path.GetFileNameWithoutExtension returns null for
		/// null.
		/// </summary>
		public string ProjectName => Path.GetFileNameWithoutExtension(ProjectPath);

		public List<string> GeneratedLogFiles { get; } = new List<string>();

		public bool IsOngoingRevision => !string.IsNullOrEmpty(DeveloperProject.Revision.ParentProjectPath);

		public ProjectState(IAppsCommonSettings appSettings,
							Project preamble,
							MelmeliaProject xjd,
							XJEEngine engine,
							string projectPath) : this(appSettings, preamble, xjd, engine, projectPath, packFile: null)
		{
		}

		public ProjectState(IAppsCommonSettings appSettings,
							Project preamble,
							MelmeliaProject xjd,
							XJEEngine engine,
							string projectPath,
							IPackFileData packFile)
		{
			m_appSettings = Guard.AgainstNull(appSettings, nameof(appSettings));
			// A null path is allowed for an unsaved project, but a relative one is rejected
			// because the preamble path and settings file name are derived from it.
			if ((projectPath != null) && !projectPath.IsAbsolute())
			{
				throw new ArgumentException("ProjectPath must be absolute", nameof(projectPath));
			}

			Preamble = preamble;
			DeveloperProject = xjd;
			Engine = engine;
			// Must be set before GetProjectSettings runs, which tests for NullPackFileData to
			// decide whether settings persist.
			PackFile = packFile ?? new NullPackFileData();

			ProjectSettings = GetProjectSettings(projectPath);
			ProjectPath = projectPath;
			PreamblePath = GetPreamblePath(xjd, projectPath);
			// The cast gives both operands the type ITracker; without a preamble a standalone
			// Tracker is used.
			Tracker = (ITracker)preamble?.ProjectTracker ?? new Tracker();

			m_disposables = new DisposeCollection();

			if (preamble != null)
			{
				m_disposables.Add(preamble.Io as IDisposable);
				m_disposables.Add(preamble);
			}

			m_disposables.Add(engine);
			// Only the packFile argument is registered, so a substituted NullPackFileData is not
			// disposed here.
			m_disposables.Add(packFile as IDisposable);

			xjd.Preamble = preamble;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Settings are written before resources are disposed, and m_isDisposed makes a second
			// call do nothing.
			if (!m_isDisposed && disposing)
			{
				WriteSettings();

				m_disposables.Dispose();
			}

			m_isDisposed = true;
		}

		public string GetProjectFilename(string path)
		{
			return Preamble.Io.Relativise(path);
		}

		private void WriteSettings()
		{
			if (m_appSettings.Options.StoreLayoutSettingsPerProject)
			{
				ProjectSettings.WriteSettings();
			}
		}

		private IProjectSettings GetProjectSettings(string projectPath)
		{
			// Settings persist only for a project on disk; pack-file projects and unsaved projects
			// get NonPersistentProjectSettings.
			if (PackFile is NullPackFileData && projectPath != null)
			{
				string settingsPath = Settings.ProjectSettings.GetSettingsFileName(projectPath);
				return new Settings.ProjectSettings(settingsPath);
			}

			return new NonPersistentProjectSettings();
		}

		private string GetPreamblePath(MelmeliaProject xjd, string projectPath)
		{
			if (xjd.PreamblePath.IsAbsolute() || projectPath == null)
			{
				return xjd.PreamblePath;
			}

			// A relative preamble path is resolved against the project's folder, e.g.
			// C:\p\Board.xjd with Board.xje gives C:\p\Board.xje before canonicalising.
			return PathUtils.Canonicalise(Path.Combine(Path.GetDirectoryName(projectPath), xjd.PreamblePath));
		}
	}
}
