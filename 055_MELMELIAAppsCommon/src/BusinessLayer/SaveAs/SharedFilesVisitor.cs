/*
 * Walks a project's items and records each referenced file or directory that the copier says it
 * would not copy, meaning it stays shared with its current location. Each Visit override picks out
 * the file references of one item kind, such as the project, a board, a chain pinmap, a device, a
 * netlist, a BOM, a schematic or the developer project's extra files. It routes them through
 * CheckFileCopyStatus or CheckDirectoryCopyStatus. Results build up in a set exposed as
 * SharedItems, so callers read it after VisitAll has returned.
 */
using System.Collections.Generic;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	interface ISharedFilesVisitor
	{
		IReadOnlyCollection<MelmeliaFile> SharedItems { get; }
		void VisitAll(IEnumerable<IProjectFile> projectFiles);
	}
	
	class SharedFilesVisitor : SaveAsVisitorBase, ISharedFilesVisitor
	{
		private readonly IProjectFileCopier m_copier;

		public IReadOnlyCollection<MelmeliaFile> SharedItems => m_sharedItems;
		/// <summary>
		/// A HashSet, so a file referenced by several items is recorded once, under MelmeliaFile's
		/// equality.
		/// </summary>
		private readonly HashSet<MelmeliaFile> m_sharedItems = new HashSet<MelmeliaFile>();

		public SharedFilesVisitor(IProjectState projectState, IProjectFileCopier copier)
			: base(projectState.ProjectIo)
		{
			m_copier = copier;
		}

		public override void Visit(Project project)
		{
			CheckFileCopyStatus(project.FileName);
			CheckFilesCopyStatus(project.IncludeFiles);
			CheckFilesCopyStatus(project.ExternalApis);
		}

		public override void Visit(Board board)
		{
			CheckFileCopyStatus(board.Filename);
		}

		public override void Visit(IChainDescription chain)
		{
			if(chain.PinmapFilename != null)
			{
				CheckFileCopyStatus(chain.PinmapFilename);
			}
		}

		public override void Visit(ExternalBoard extBrd)
		{
			CheckFilesCopyStatus(extBrd.Files);
		}

		public override void Visit(DeviceFile df)
		{
			CheckFileCopyStatus(df.FileName);
			CheckFilesCopyStatus(df.IncludeFiles);
		}

		public override void Visit(TestDevice td)
		{
			CheckFileCopyStatus(td.Filename);
		}

		public override void Visit(LogicDevice ld)
		{
			CheckFileCopyStatus(ld.Filename);
		}

		public override void Visit(ConnectPDD pdd)
		{
			CheckFileCopyStatus(pdd.Filename);
		}

		public override void Visit(JtagDeviceBase jtagDevice)
		{
			var localBsdls = GetLocalBsdlFiles(jtagDevice);
			CheckFilesCopyStatus(localBsdls);
		}

		public override void Visit(MulticoreDevice mcd)
		{
			CheckFileCopyStatus(mcd.File.Filename);
		}

		public override void Visit(Netlist netlist)
		{
			CheckFileCopyStatus(netlist.Filename);	
			// Besides the netlist file itself, the source that a cached netlist was made from is
			// checked as well, and it can be a single file or a whole directory.
			CheckCachedNetlistOriginalNetlistFiles(netlist);
		}

		private void CheckCachedNetlistOriginalNetlistFiles(Netlist netlist)
		{
			var (fileType, path) = GetCachedNetlistInfo(netlist);

			// Only the File and Directory cases record anything; any other value of fileType adds
			// nothing.
			switch (fileType)
			{
				case CachedNetlistOriginalPathType.File:
					CheckFileCopyStatus(path);
					break;

				case CachedNetlistOriginalPathType.Directory:
					CheckDirectoryCopyStatus(path);
					break;
			}
		}

		public override void Visit(BomSource bom)
		{
			CheckFileCopyStatus(bom.File);
		}

		public override void Visit(SchematicFile schematic)
		{
			CheckFileCopyStatus(schematic.File);
		}

		public override void Visit(MelmeliaProject xjd)
		{
			var analyserInfoFiles = GetAnalyserInfoFiles(xjd.AnalyserInfo);
			CheckFilesCopyStatus(analyserInfoFiles);

			var additionalFiles = GetAdditionalSaveAsFiles(xjd);
			CheckFilesCopyStatus(additionalFiles);

			// RunnerInfo may be null, and the null-conditional then passes null on to
			// GetRuntimeDialogImageFiles.
			var runtimeDialogImageFiles = GetRuntimeDialogImageFiles(xjd.RunnerInfo?.RuntimeInfo);
			CheckFilesCopyStatus(runtimeDialogImageFiles);
		}

		private void CheckFilesCopyStatus(IEnumerable<MelmeliaFile> files)
		{
			files.ForEach(CheckFileCopyStatus);
		}

		/// <summary>
		/// Null references are ignored, and a file the copier would copy is not shared, so only the
		/// remaining files are added.
		/// </summary>
		private void CheckFileCopyStatus(MelmeliaFile file)
		{
			if (file == null)
			{
				return;
			}

			if (m_copier.WouldCopyFile(file))
			{
				return;
			}

			m_sharedItems.Add(file);
		}

		private void CheckDirectoryCopyStatus(MelmeliaFile directory)
		{
			// Only a result of exactly true skips the directory; any other result records it as
			// shared.
			if (m_copier.WouldCopyDirectory(directory) == true)
			{
				return;
			}

			m_sharedItems.Add(directory);
		}

		/// <summary>
		/// Exposes the base class's VisitAll through ISharedFilesVisitor, so callers holding only
		/// the interface can start the walk.
		/// </summary>
		void ISharedFilesVisitor.VisitAll(IEnumerable<IProjectFile> projectFiles)
		{
			base.VisitAll(projectFiles);
		}
	}
}
