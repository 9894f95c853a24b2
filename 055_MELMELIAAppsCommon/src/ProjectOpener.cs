/*
 * Opens, creates and imports projects, each producing an IProjectState, and the open and import
 * paths also return a list of errors. The three open entry points funnel into OpenProjectCore. It
 * reads the project file, from the pack file when the IO context is a PackFileIoContext, and
 * resolves the project path. LoadPreamble then compiles the preamble through an XJEEngine and
 * wraps it in a ProjectState only if parsing succeeded. IO failures and parse failures are
 * returned as Error entries rather than thrown. CreateProject builds a fresh project with a safe
 * pin mapping, lets subclasses set globals, and saves it at once through the save manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Projects.Exceptions;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Autofac;
using MELMELIA.Autofac.Shared;
using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.Errors;
using MELMELIA.Io;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.AppsCommon
{
	[Lifetime(Lifetime.InstancePerDependency, MinimumLifetimeScope = LifetimeScope.Application)]
	public class ProjectOpener : IProjectOpener
	{
		private readonly IAppsCommonSettings m_settings;
		private readonly IProjectSaveManager m_saveManager;
		private readonly AppId m_appId;

		public ProjectOpener(IAppsCommonSettings settings, IProjectSaveManager saveManager, AppId appId)
		{
			m_settings = settings;
			m_saveManager = saveManager;
			m_appId = appId;
		}

		public (IProjectState result, List<Error> errors) OpenProjectFromPackFile(PackFileIoContext ioContext, IPackFileData packFileData, OpenVariantParameters variant = null)
		{
			return OpenProjectCore(ioContext, filename: null, packFileData, variant);
		}

		public (IProjectState result, List<Error> errors) OpenProject(RootIoContext ioContext, string filename)
		{
			return OpenProjectCore(ioContext, filename, packFileData: null);
		}

		public (IProjectState result, List<Error> errors) OpenProjectVariant(RootIoContext ioContext, string filename, OpenVariantParameters parameters)
		{
			return OpenProjectCore(ioContext, filename, packFileData: null, parameters);
		}

		private (IProjectState Project, List<Error> Errors) OpenProjectCore(RootIoContext ioContext, string filename, IPackFileData packFileData, OpenVariantParameters variant = null)
		{
			// A null filename is accepted only for pack files, whose path comes from the context's
			// own Filename instead.
			if ((filename == null) && !(ioContext is PackFileIoContext))
			{
				throw new ArgumentNullException(nameof(filename));
			}

			var errors = new List<Error>();

			try
			{
				MelmeliaProject melmeliaProject = ReadProjectFile(ioContext, filename);

				string newProjectPath;
				var packFileContext = ioContext as PackFileIoContext;
				if (packFileContext != null)
				{
					newProjectPath = packFileContext.Filename;
				}
				else
				{
					newProjectPath = ioContext.GetFullPath(filename);
				}

				IProjectState projectState = LoadPreamble(ioContext, newProjectPath, packFileData, melmeliaProject, variant, ref errors);

				return (projectState, errors);
			}
			catch (IOException e)
			{
				string prevMessage = null;
				// An exception is skipped only when its message equals the one just added, so
				// messages A, A, B, A yield three errors.
				foreach (Exception ex in e.GetAllExceptions())
				{
					if (ex.Message != prevMessage)
					{
						errors.Add(new Error(ex));
						prevMessage = ex.Message;
					}
				}

				// A null project plus errors lets callers report IO failures without catching;
				// exceptions other than IOException still propagate.
				return (Project: null, errors);
			}
		}

		public IProjectState CreateProject(string path, AppId application, bool isPinmappingXJLink2)
		{
			string projectName = Path.GetFileNameWithoutExtension(path);

			// The preamble is named after the project and stored relative to it, e.g. path
			// C:\p\Board.xjd gives PreamblePath Board.xje.
			var melmeliaProject = new MelmeliaProject(path)
							   {
								   AppName = application.ToString(),
								   ProjectNotes = $"Project \"{projectName}\" created {DateTime.Now.ToLongDateString()}.",
								   PreamblePath = projectName + ".xje",
								   IsXJLink2PinMapping = isPinmappingXJLink2,
								   DisplayTestCoverageFromEnabledTests = true
							   };

			IProjectState newProjectState = null;

			IoHelpers.WrapIoExceptions(() =>
			                           {
										   string projectDir = Path.GetDirectoryName(path);

										   var newProj = new Project(new BaseIoContext(projectDir), melmeliaProject.PreamblePath)
													     {
														     DoChecks = true, Name = projectName
													     };

										   newProj.Chain.PinMapping = PinmapFactory.Create(PinMappingType.Safe,
																						   isPinmappingXJLink2);

										   var xjEngine = new XJEEngine(newProj);

										   newProjectState = new ProjectState(m_settings, newProj, melmeliaProject, xjEngine, path);

										   // Runs before the save, so anything a subclass sets up
										   // on the project is written by the first save.
										   InitialiseGlobals(newProj);

										   m_saveManager.Save(newProjectState, path);
			                           });

			return newProjectState;
		}

		public (IProjectState result, List<Error> errors) ImportOldProject(string preamblePath)
		{
			string pramFilename = Path.GetFileName(preamblePath);
			string fileNameNoExt = Path.GetFileNameWithoutExtension(pramFilename);
			string projectDir = Path.GetDirectoryName(preamblePath);

			// The new project file sits beside the old preamble: C:\p\Old.xje gives C:\p\Old.xjd,
			// with the preamble stored relative as Old.xje.
			string projectPath = Path.Combine(projectDir, fileNameNoExt + ".xjd");

			var xjd = new MelmeliaProject(projectPath)
					  {
						  PreamblePath = fileNameNoExt + ".xje",
						  ProjectNotes = "Project \"" + fileNameNoExt + "\" imported " + DateTime.Now.ToLongDateString() + ".",
					  };

			var errors = new List<Error>();
			IProjectState projectState = LoadPreamble(new BaseIoContext(projectDir), projectPath, packFileData: null, xjd, variant: null, ref errors);

			return (projectState, errors);
		}

		private MelmeliaProject ReadProjectFile(RootIoContext ioContext, string filename)
		{
			var packFileContext = ioContext as PackFileIoContext;
			if (packFileContext == null)
			{
				return MelmeliaProject.Read(ioContext, filename);
			}

			try
			{
				return MelmeliaProject.ReadFromPackFile(packFileContext);
			}
			catch (IOException ex)
			{
				// The new IOException names the pack file but carries only the original message,
				// not the original exception.
				throw new IOException($"Unable to load pack file {packFileContext.Filename}: {ex.Message}");
			}
		}

		private IProjectState LoadPreamble(RootIoContext ioContext,
										   string newProjectPath,
									       IPackFileData packFileData,
										   MelmeliaProject melmeliaProject,
										   OpenVariantParameters variant,
										   ref List<Error> errors)
		{

			// success stays false unless compilation completes and the preamble reports no parse
			// failure.
			bool success = false;
			Project preamble = null;
			XJEEngine xjEngine = null;
			try
			{
				NCCircuit circuit = CreateCircuit(melmeliaProject);

				xjEngine = new XJEEngine(ioContext, melmeliaProject) { AppId = m_appId };

				// A null variant or an empty variant name compiles the root project; otherwise the
				// named variant is compiled.
				if (string.IsNullOrEmpty(variant?.VariantName))
				{
					preamble = xjEngine.CompileProject(circuit, create: true);
				}
				else
				{
					preamble = xjEngine.CompileProjectVariant(circuit, variant);
				}

				// A parse failure does not stop the next steps: AutoAdd is set and preamble errors
				// are still recorded, but no ProjectState is built.
				success = !preamble.ParseFailed;

				//Ensure that we now auto addto nets
				preamble.AutoAdd = true;

				//Store errors on init
				foreach (var error in preamble.PreambleErrors)
				{
					errors.Add(error);
					// Each preamble error goes both to the caller's list and to the project
					// tracker, which ProjectState later exposes as Tracker.
					preamble.ProjectTracker.AddError(error);
				}
			}
			catch (ParseException ex)
			{
				// Here preamble may still be null; the error is recorded with the exception's
				// location, and the method returns null.
				errors.Add(new Error(ex.Location, $"{ex.Message}"));
				success = false;
			}

			ProjectState projectState = null;
			if (success)
			{
				projectState = new ProjectState(m_settings, preamble, melmeliaProject, xjEngine, newProjectPath, packFileData);
			}

			return projectState;
		}

		private NCCircuit CreateCircuit(MelmeliaProject xjd)
		{
			var newCircuit = new NCCircuit();

			// Without a configured limit, the circuit keeps its own default MaxTruthTableRows.
			if (xjd.LogicMaxNumTruthTableRows.HasValue)
			{
				newCircuit.MaxTruthTableRows = xjd.LogicMaxNumTruthTableRows.Value;
			}

			return newCircuit;
		}

		/// <summary>
		/// Hook for subclasses, called by CreateProject before the first save; it does nothing by
		/// default.
		/// </summary>
		protected virtual void InitialiseGlobals(Project project)
		{
		}
	}
}
