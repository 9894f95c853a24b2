/*
 * Retargets a project's file references after a save or copy so they point at the new locations.
 * For each visited item it looks up the file's current absolute path in the copy results and, on a
 * hit, asks the path updater for an operation that it keeps in Updates. Paths held as plain
 * strings are handled by nested StringPathUpdater subclasses. These cover analyser BSDL and
 * package files, the additional save-as, pack and zip lists, and the runtime confirm-start image.
 * Each one wraps the string in a file, sends it through the same lookup and writes the file's
 * FileName back.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	class UpdatePathsVisitor : SaveAsVisitorBase
	{
		private readonly IProjectFilePathUpdater m_updater;
		private readonly IReadOnlyDictionary<string, string> m_copyResults; //Key = absolute path of an original file prior to save/copy, Value = its absolute path after save/copy

		public IEnumerable<IUndoable> Updates => m_updates;
		/// <summary>
		/// Filled in visit order, with one entry for each file found in the copy results.
		/// </summary>
		private readonly List<IUndoable> m_updates = new List<IUndoable>();

		public UpdatePathsVisitor(IIoContext originalProjectIo,
			IProjectFilePathUpdater updater,
			IReadOnlyDictionary<string, string> copyResults)
			: base(originalProjectIo)
		{
			m_updater = updater;

			m_copyResults = copyResults;
		}

		public override void Visit(Project project)
		{
			UpdateFile(project.FileName);
			UpdateFiles(project.IncludeFiles);
			UpdateFiles(project.ExternalApis);
		}

		public override void Visit(Board board)
		{
			UpdateFile(board.Filename);
		}

		public override void Visit(IChainDescription chain)
		{
			if(chain.PinmapFilename != null)
			{
				UpdateFile(chain.PinmapFilename);
			}
		}

		public override void Visit(ExternalBoard externalBoard)
		{
			UpdateFiles(externalBoard.Files);
		}

		public override void Visit(DeviceFile deviceFile)
		{
			// Here only the include files are updated, not the device file's own FileName.
			UpdateFiles(deviceFile.IncludeFiles);
		}
		
		public override void Visit(TestDevice testDevice)
		{
			// A null entry in the params array is skipped by UpdateFile.
			UpdateFiles(testDevice.Filename, testDevice.DeviceFile.FileName);
		}

		public override void Visit(LogicDevice logicDevice)
		{
			UpdateFiles(logicDevice.Filename);
		}

		public override void Visit(ConnectPDD passiveDevice)
		{
			UpdateFiles(passiveDevice.Filename, passiveDevice.PDDFile.Filename);
		}
		
		public override void Visit(JtagDeviceBase jtagDevice)
		{
			var localBsdls = GetLocalBsdlFiles(jtagDevice);
			UpdateFiles(localBsdls);
		}

		public override void Visit(MulticoreDevice mcd)
		{
			UpdateFile(mcd.File.Filename);
		}

		public override void Visit(Netlist netlist)
		{
			// Both the current and the original netlist file are retargeted, followed by the
			// auxiliary files.
			UpdateFiles(netlist.Filename, netlist.OriginalFilename);
			UpdateFiles(netlist.AuxiliaryFiles);
		}

		public override void Visit(BomSource bom)
		{
			UpdateFile(bom.File);
			// After retargeting, the BOM path is stored back relative to the file's own IoContext.
			RelativisePath(bom.File);
		}

		public override void Visit(SchematicFile schematic)
		{
			UpdateFile(schematic.File);
		}

		public override void Visit(MelmeliaProject xjd)
		{
			new AnalyserInfoPathUpdater(this, xjd.AnalyserInfo)
				.Update();

			new AdditionalFilesPathUpdater(this, xjd)
				.Update();

			new RuntimeDialogImagePathUpdater(this, xjd.RunnerInfo?.RuntimeInfo)
				.Update();
		}
		
		/// <summary>
		/// Lets callers pass a few files inline, forwarding to the enumerable overload.
		/// </summary>
		private void UpdateFiles(params MelmeliaFile[] files)
		{
			UpdateFiles(files.AsEnumerable());
		}

		private void UpdateFiles(IEnumerable<MelmeliaFile> files)
		{
			files.ForEach(UpdateFile);
		}

		private void UpdateFile(MelmeliaFile file)
		{
			if(file == null)
			{
				return;
			}

			// A file missing from the map was not copied, so its reference stays unchanged and no
			// update is recorded. For example, an entry mapping /old/b.brd to /new/b.brd gives one
			// update towards /new/b.brd.
			if(m_copyResults.TryGetValue(file.GetAbsolutePath(), out var destination))
			{
				UpdateFile(file, destination);
			}
		}

		private void UpdateFile(MelmeliaFile file, string destination)
		{
			var updateOp = m_updater.UpdateFile(file, destination);

			m_updates.Add(updateOp);
		}
		
		/// <summary>
		/// Relativise turns the absolute path into one relative to the file's IoContext, and Update
		/// stores it with that same context.
		/// </summary>
		private static void RelativisePath(MelmeliaFile file)
		{
			var absPath = file.IoContext.Relativise(file.GetAbsolutePath());
			file.Update(absPath, file.IoContext);
		}
		
		/// <summary>
		/// Retargets the BSDL file and the package paths listed for each analyser device.
		/// </summary>
		private class AnalyserInfoPathUpdater : StringPathUpdater
		{
			private readonly AnalyserProjectInfo m_analyserInfo;

			public AnalyserInfoPathUpdater(UpdatePathsVisitor visitor, AnalyserProjectInfo analyserInfo)
				: base(visitor)
			{
				m_analyserInfo = analyserInfo;
			}
			
			public override void Update()
			{
				m_analyserInfo.DeviceInfo.ForEach(UpdateDeviceInfoFile);
			}

			private void UpdateDeviceInfoFile(DeviceInfo deviceInfo)
			{
				// A device with no BSDL file is skipped, and so are its packages.
				if (string.IsNullOrEmpty(deviceInfo.BsdlFile))
					return;

				var file = m_visitor.CreateDeviceInfoFile(deviceInfo);
				deviceInfo.BsdlFile = GetUpdatedFilePath(file);
				UpdatePackageFiles(deviceInfo);
			}

			private void UpdatePackageFiles(DeviceInfo deviceInfo)
			{
				// ToList materialises the new paths before Packages is cleared. Without it, the
				// deferred query would read the already emptied list and produce nothing.
				var newPaths = deviceInfo
					.Packages
					.Select(m_visitor.CreatePackageFile)
					.Select(GetUpdatedFilePath)
					.ToList();
				
				deviceInfo.Packages.Clear();
				deviceInfo.Packages.AddRange(newPaths);
			}
		}

		/// <summary>
		/// Rewrites the developer project's three extra file lists: save-as, pack and zip.
		/// </summary>
		private class AdditionalFilesPathUpdater : StringPathUpdater
		{
			private readonly MelmeliaProject m_xjd;

			public AdditionalFilesPathUpdater(UpdatePathsVisitor visitor, MelmeliaProject xjd)
				: base(visitor)
			{
				m_xjd = xjd;
			}
			
			public override void Update()
			{
				UpdateSaveAsFiles();

				UpdatePackPackFiles();

				UpdateZipFiles();
			}

			private void UpdateSaveAsFiles()
			{
				// The updated paths are fully computed into a list before any of the project's
				// lists is cleared.
				var additionalFiles = GetUpdatedAdditionalSaveAsFilePaths();

				// RejectedSaveAsFiles is emptied together with the rewrite of the save-as list.
				m_xjd.RejectedSaveAsFiles.Clear();
				m_xjd.AdditionalSaveAsFiles.Clear();
				m_xjd.AdditionalSaveAsFiles.AddRange(additionalFiles);
			}

			private void UpdatePackPackFiles()
			{
				var additionalFiles = GetUpdatedAdditionalPackFilePaths();

				m_xjd.AdditionalPackFiles.Clear();
				m_xjd.AdditionalPackFiles.AddRange(additionalFiles);
			}

			private void UpdateZipFiles()
			{
				var additionalFiles = GetUpdatedAdditionalZipFilePaths();

				m_xjd.AdditionalZipFiles.Clear();
				m_xjd.AdditionalZipFiles.AddRange(additionalFiles);
			}

			private IReadOnlyCollection<string> GetUpdatedAdditionalSaveAsFilePaths()
			{
				return m_visitor
					.GetAdditionalSaveAsFiles(m_xjd)
					.Select(GetUpdatedFilePath)
					.ToList();
			}

			private IReadOnlyCollection<string> GetUpdatedAdditionalPackFilePaths()
			{
				return m_visitor
					.GetAdditionalPackFiles(m_xjd)
					.Select(GetUpdatedFilePath)
					.ToList();
			}

			private IReadOnlyCollection<string> GetUpdatedAdditionalZipFilePaths()
			{
				return m_visitor
					.GetAdditionalZipFiles(m_xjd)
					.Select(GetUpdatedFilePath)
					.ToList();
			}
		}

		private class RuntimeDialogImagePathUpdater : StringPathUpdater
		{
			private readonly RuntimeInfo m_runtimeInfo;

			public RuntimeDialogImagePathUpdater(UpdatePathsVisitor visitor, RuntimeInfo runtimeInfo)
				: base(visitor)
			{
				m_runtimeInfo = runtimeInfo;
			}
			
			public override void Update()
			{
				// m_runtimeInfo may be null, in which case the null-conditional hands a null path
				// to IsPathValid. The update runs only when that check passes.
				if (!PathUtils.IsPathValid(m_runtimeInfo?.ConfirmStartImagePath))
					return;

				var file = m_visitor.CreateProjectFile(m_runtimeInfo.ConfirmStartImagePath, MelmeliaFileType.Undefined);
				var newPath = GetUpdatedFilePath(file);
				m_runtimeInfo.ConfirmStartImagePath = newPath;
			}
		}

		/// <summary>
		/// Base for updaters of paths kept as strings: a subclass builds a MelmeliaFile from the
		/// string, calls GetUpdatedFilePath and stores the returned string back.
		/// </summary>
		private abstract class StringPathUpdater
		{
			protected readonly UpdatePathsVisitor m_visitor;

			public StringPathUpdater(UpdatePathsVisitor visitor)
			{
				m_visitor = visitor;
			}
			
			public abstract void Update();

			protected string GetUpdatedFilePath(MelmeliaFile file)
			{
				// Goes through the visitor's UpdateFile, so a string path is retargeted only when
				// it appears in the copy results, and each change lands in Updates. It then
				// returns file.FileName as it stands after that call, or null for a null file.
				m_visitor.UpdateFile(file);
				return file?.FileName;
			}
		}
	}
}
