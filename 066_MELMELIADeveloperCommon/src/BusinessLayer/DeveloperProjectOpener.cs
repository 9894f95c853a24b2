/*
 * Extends the project opener so that a newly initialised project gets its globals include files.
 * Globals.xje is copied from the current XJEase library, or from the mandatory files library if
 * the current one lacks it. When custom globals are enabled in settings, a CustomGlobals file is
 * also written from the settings text. Each file is written as ASCII under a name not yet used in
 * the project folder and is added as an include file.
 */
using System.IO;
using System.Text;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	// Registered by the developer application that uses it: the designer plug-ins, which load this assembly's
	// module, keep AppsCommon's opener and register no XJEase library controller for this one.
	[Lifetime(Lifetime.InstancePerDependency, ManualRegistration = true)]
	public class DeveloperProjectOpener : ProjectOpener, IDeveloperProjectOpener
	{
		public DeveloperProjectOpener(IAppsCommonSettings settings, IProjectSaveManager saveManager, AppId appId, IXJEaseLibraryController library)
			: base(settings, saveManager, appId)
		{
			m_settings = settings;
			m_library = library;
		}

		public void CreateGlobalsFiles(Project project)
		{
			CreateDefaultGlobals(project);

			// Custom globals are written only after the default globals.
			if (m_settings.XJEaseSettings.IsCustomGlobalsEnabled)
			{
				CreateCustomGlobals(project);
			}
		}

		private void CreateDefaultGlobals(Project project)
		{
			// Create device file
			string filePath = FindXjeFileName(project.Io, Path.GetFileNameWithoutExtension("Globals.xje"));

			// The current library's copy takes precedence over the mandatory library's copy.
			LibraryFile sourceFile = m_library.Current.GetFile("Globals.xje") ?? MandatoryFilesLibrary.GetInstance().GetFile("Globals.xje");
			// CreateNew throws if the file exists. FindXjeFileName has already picked a name that
			// was free when it checked.
			using (var s = new FileStream(filePath, FileMode.CreateNew))
			using (var writer = new StreamWriter(s, Encoding.ASCII))
			{
				writer.Write(sourceFile.GetText());
			}

			string includedFile = Path.GetFileName(filePath);
			project.AddIncludeFile(includedFile);
			// Only the default globals are recorded in the project's library files. Custom globals
			// are only added as an include.
			project.LibraryFiles.AddOrReplace(sourceFile.ToIncludedLibraryFile());
		}

		private void CreateCustomGlobals(Project project)
		{
			string filePath = FindXjeFileName(project.Io, Path.GetFileNameWithoutExtension("CustomGlobals.xje"));
			using (var s = new FileStream(filePath, FileMode.CreateNew))
			using (var writer = new StreamWriter(s, Encoding.ASCII))
			{
				writer.Write(m_settings.XJEaseSettings.GetXJEaseCustomGlobals());
			}

			string includeFileName = Path.GetFileName(filePath);
			project.AddIncludeFile(includeFileName);
		}

		static private string FindXjeFileName(RootIoContext projectIo, string baseFilename)
		{
			// If Globals.xje exists, Globals1.xje is tried next, then Globals2.xje, and so on
			// until a name is free.
			string xjeFilePath = Path.Combine(projectIo.BaseDir, baseFilename + ".xje");
			int count = 1;
			while (File.Exists(xjeFilePath))
			{
				xjeFilePath = Path.Combine(projectIo.BaseDir, baseFilename + count + ".xje");
				count += 1;
			}

			return xjeFilePath;
		}

		/// <summary>
		/// Globals creation on project initialisation goes through CreateGlobalsFiles.
		/// </summary>
		protected override void InitialiseGlobals(Project project)
		{
			CreateGlobalsFiles(project);
		}

		private readonly IAppsCommonSettings m_settings;
		private readonly IXJEaseLibraryController m_library;
	}
}
