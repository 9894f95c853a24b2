/*
 * Works out the common root directory of a project's referenced files, so that Save As can keep
 * their layout. Each Visit overload takes the file names from one kind of project item and passes
 * them, through ReEvaluateFromFile or ReEvaluateFromDir, to an IRootDirectoryCalculator that
 * builds up the result. Paths listed in DontCopyFiles are skipped. The caller must run the visitor
 * over every item before reading ProjectRootDirectory, because the value reflects only the files
 * visited so far; SavePathCalculator.GetRootDirectory does this through VisitAll.
 */
using System.Linq;
using Autofac;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    [LifetimeAttribute(Lifetime.InstancePerDependency)]
    class RootDirectoryCalculatorVisitor : SaveAsVisitorBase
    {
        /// <summary>
        /// Autofac delegate factory: callers supply the project state and the exclusion list, and
        /// the container fills in the RootDirectoryCalculator factory that the constructor also
        /// needs.
        /// </summary>
        public delegate RootDirectoryCalculatorVisitor Factory(IProjectState projectState, DontCopyFiles dontCopyFiles);

        private readonly DontCopyFiles m_dontCopyFiles;
        private readonly IRootDirectoryCalculator m_calculator;

        public string ProjectRootDirectory => m_calculator.RootDirectory;

        public RootDirectoryCalculatorVisitor(IProjectState projectState, DontCopyFiles dontCopyFiles, RootDirectoryCalculator.Factory rootDirectoryCalcFactory) : base(projectState.ProjectIo)
        {
            m_dontCopyFiles = dontCopyFiles;
            // The calculator is built from the project state; this visitor only feeds it files and
            // reads RootDirectory back through ProjectRootDirectory.
            m_calculator = rootDirectoryCalcFactory(projectState);
        }

        public override void Visit(Project project)
        {
            ReEvaluateFromFile(project.FileName);
            ReEvaluateFromFiles(project.IncludeFiles);
            ReEvaluateFromFiles(project.ExternalApis);
        }

        public override void Visit(Board board)
        {
            ReEvaluateFromFile(board.Filename);
        }

        public override void Visit(IChainDescription chain)
        {
            if (chain.PinmapFilename != null)
            {
                ReEvaluateFromFile(chain.PinmapFilename);
            }
        }

        public override void Visit(ExternalBoard externalBoard)
        {
            ReEvaluateFromFiles(externalBoard.Files);
        }

        public override void Visit(DeviceFile deviceFile)
        {
            ReEvaluateFromFile(deviceFile.FileName);
            ReEvaluateFromFiles(deviceFile.IncludeFiles);
        }

        public override void Visit(TestDevice testDevice)
        {
            ReEvaluateFromFile(testDevice.Filename);
        }

        public override void Visit(LogicDevice logicDevice)
        {
            ReEvaluateFromFile(logicDevice.Filename);
        }

        public override void Visit(ConnectPDD passiveDevice)
        {
            ReEvaluateFromFile(passiveDevice.Filename);
        }

        public override void Visit(JtagDeviceBase jtagDevice)
        {
            ReEvaluateFromFiles(GetLocalBsdlFiles(jtagDevice));
        }

        public override void Visit(MulticoreDevice mcd)
        {
            ReEvaluateFromFile(mcd.File.Filename);
        }

        public override void Visit(Netlist netlist)
        {
            ReEvaluateFromFile(netlist.Filename);
            // The netlist's cached original is checked on disk. An existing file is evaluated as a
            // file and an existing directory as a directory. When neither exists, or no original
            // is recorded, it has no effect on the root.
            var (type, fileOrDir) = GetCachedNetlistInfo(netlist);

            if (type == CachedNetlistOriginalPathType.File)
                ReEvaluateFromFile(fileOrDir);
            else if (type == CachedNetlistOriginalPathType.Directory)
                ReEvaluateFromDir(fileOrDir);
        }

        public override void Visit(BomSource bom)
        {
            ReEvaluateFromFile(bom.File);
        }

        public override void Visit(SchematicFile schematic)
        {
            ReEvaluateFromFile(schematic.File);
        }

        public override void Visit(MelmeliaProject xjd)
        {
            // Additional Save As files come through AdditionalFilesProvider, relative to the
            // project IO root. RunnerInfo may be null, and that null is handed on to
            // GetRuntimeDialogImageFiles.
            ReEvaluateFromFiles(GetAnalyserInfoFiles(xjd.AnalyserInfo));
            ReEvaluateFromFiles(GetAdditionalSaveAsFiles(xjd));
            ReEvaluateFromFiles(GetRuntimeDialogImageFiles(xjd.RunnerInfo?.RuntimeInfo));
        }

        private void ReEvaluateFromFiles(System.Collections.Generic.IEnumerable<MelmeliaFile> files)
        {
            files.ForEach(ReEvaluateFromFile);
        }

        private void ReEvaluateFromFile(MelmeliaFile file)
        {
            // Exclusion is by absolute path, compared with PathUtils.PathComparer, so a file the
            // user chose not to copy has no influence on the computed root. A null file gives a
            // null path for the lookup.
            if (!m_dontCopyFiles.Contains(file?.GetAbsolutePath(), PathUtils.PathComparer))
            {
                m_calculator.ReEvaluateRootDirFromFile(file);
            }
        }

        private void ReEvaluateFromDir(MelmeliaFile dir)
        {
            if (!m_dontCopyFiles.Contains(dir?.GetAbsolutePath(), PathUtils.PathComparer))
            {
                m_calculator.ReEvaluateRootDirFromDirectory(dir);
            }
        }
    }
}
