/*
 * Lists every file a project references, for the Save As copy step. A private visitor walks all
 * items from ProjectFileEnumerator, and each Visit overload adds the files of one item kind to a
 * list, dropping nulls. EnumerateReferencedProjectFiles then removes duplicates from that list.
 * Unlike the root directory visitor, it applies no exclusion list, adds a netlist's recorded
 * original without checking the disk, and also adds the netlist's auxiliary files.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// There is one instance per project lifetime scope. It holds only the project state, and each
    /// enumeration starts from a fresh visitor.
    /// </summary>
    [LifetimeAttribute(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    public class SaveAsFilesEnumerator
    {
        private readonly IProjectState m_projectState;

        public SaveAsFilesEnumerator(IProjectState projectState)
        {
            m_projectState = projectState;
        }

        public IEnumerable<MelmeliaFile> EnumerateReferencedProjectFiles()
        {
            // Distinct relies on MelmeliaFile's own equality. A file referenced by several items,
            // for example by both the project and a device file, appears once only if those
            // references compare equal.
            return GetFilesVisitor.GetAllFiles(m_projectState).Distinct();
        }

        private class GetFilesVisitor : SaveAsVisitorBase
        {
            private readonly IProjectState m_projectState;
            private readonly List<MelmeliaFile> m_files = new List<MelmeliaFile>();

            private GetFilesVisitor(IProjectState projectState)
                : base(projectState.ProjectIo)
            {
                m_projectState = projectState;
            }

            /// <summary>
            /// A new visitor per call means m_files starts empty, so repeated enumerations don't
            /// accumulate earlier results.
            /// </summary>
            public static IEnumerable<MelmeliaFile> GetAllFiles(IProjectState projectState)
            {
                return new GetFilesVisitor(projectState).GetAllFiles();
            }

            private IEnumerable<MelmeliaFile> GetAllFiles()
            {
                VisitAll(GetProjectFiles());
                return m_files;
            }

            private IEnumerable<IProjectFile> GetProjectFiles()
            {
                return new ProjectFileEnumerator(m_projectState);
            }

            public override void Visit(Project project)
            {
                AddFile(project.FileName);
                AddFiles(project.IncludeFiles);
                AddFiles(project.ExternalApis);
            }

            public override void Visit(Board board)
            {
                AddFile(board.Filename);
            }

            public override void Visit(IChainDescription chain)
            {
                // Unlike the root directory visitor, this passes a missing pinmap straight
                // through; AddFile discards the null.
                AddFile(chain.PinmapFilename);
            }

            public override void Visit(ExternalBoard externalBoard)
            {
                AddFiles(externalBoard.Files);
            }

            public override void Visit(DeviceFile deviceFile)
            {
                AddFile(deviceFile.FileName);
                AddFiles(deviceFile.IncludeFiles);
            }

            public override void Visit(TestDevice testDevice)
            {
                AddFiles(testDevice.Filename);
            }

            public override void Visit(LogicDevice logicDevice)
            {
                AddFiles(logicDevice.Filename);
            }

            public override void Visit(ConnectPDD passiveDevice)
            {
                AddFiles(passiveDevice.Filename);
            }

            public override void Visit(JtagDeviceBase jtagDevice)
            {
                AddFiles(GetLocalBsdlFiles(jtagDevice));
            }

            public override void Visit(MulticoreDevice mcd)
            {
                AddFiles(mcd.File.Filename);
            }

            public override void Visit(Netlist netlist)
            {
                // Both the cached netlist and its recorded original go through the params
                // overload, so a null original is filtered out by AddFile.
                AddFiles(netlist.Filename, netlist.OriginalFilename);
                AddFiles(netlist.AuxiliaryFiles);
            }

            public override void Visit(BomSource bom)
            {
                AddFile(bom.File);
            }

            public override void Visit(SchematicFile schematic)
            {
                AddFile(schematic.File);
            }

            public override void Visit(MelmeliaProject xjd)
            {
                AddFiles(GetAnalyserInfoFiles(xjd.AnalyserInfo));
                // Reads AdditionalSaveAsFiles directly from the project, whereas the root
                // directory visitor goes through AdditionalFilesProvider. Empty entries become
                // null in CreateProjectFile and are dropped.
                AddFiles(xjd.AdditionalSaveAsFiles.Select(CreateAdditionalFile));
                AddFiles(GetRuntimeDialogImageFiles(xjd.RunnerInfo?.RuntimeInfo));
            }

            private void AddFiles(IEnumerable<MelmeliaFile> files)
            {
                // The sequence is materialised first, so sequences and single files alike pass
                // through the params overload and then AddFile.
                AddFiles(files.ToArray());
            }

            private void AddFiles(params MelmeliaFile[] files)
            {
                files.ForEach(AddFile);
            }

            /// <summary>
            /// Every route into the list ends here, so this is the single place where null entries
            /// are kept out.
            /// </summary>
            private void AddFile(MelmeliaFile file)
            {
                if (file != null)
                {
                    m_files.Add(file);
                }
            }
        }
    }
}
