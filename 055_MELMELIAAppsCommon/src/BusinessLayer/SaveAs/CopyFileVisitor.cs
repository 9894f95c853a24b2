using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// Copies every file a project refers to (the files the shared-files check looks at), the project,
    /// its boards and device files as I/O roots, whose new places repoint their I/O contexts.
    /// </summary>
    internal class CopyFileVisitor : SaveAsVisitorBase
    {
        private readonly IProjectFileCopier m_copier;

        public CopyFileVisitor(IProjectState projectState, IProjectFileCopier copier)
            : base(projectState.ProjectIo)
        {
            m_copier = copier;
        }

        public CopyResults CopyFiles(IProjectFileEnumerator projectFiles)
        {
            VisitAll(projectFiles);
            return m_copier.Results;
        }

        public override void Visit(Project project)
        {
            m_copier.TryCopyIoRoot(project.FileName, project);
            CopyFiles(project.IncludeFiles);
            CopyFiles(project.ExternalApis);
        }

        public override void Visit(Board board)
        {
            m_copier.TryCopyIoRoot(board.Filename, board);
        }

        public override void Visit(IChainDescription chain)
        {
            m_copier.TryCopyFile(chain.PinmapFilename);
        }

        public override void Visit(ExternalBoard externalBoard)
        {
            CopyFiles(externalBoard.Files);
        }

        public override void Visit(DeviceFile deviceFile)
        {
            m_copier.TryCopyIoRoot(deviceFile.FileName, deviceFile);
            CopyFiles(deviceFile.IncludeFiles);
        }

        public override void Visit(TestDevice testDevice)
        {
            m_copier.TryCopyFile(testDevice.Filename);
        }

        public override void Visit(LogicDevice logicDevice)
        {
            m_copier.TryCopyFile(logicDevice.Filename);
        }

        public override void Visit(ConnectPDD passiveDevice)
        {
            m_copier.TryCopyFile(passiveDevice.Filename);
        }

        public override void Visit(JtagDeviceBase jtagDevice)
        {
            CopyFiles(GetLocalBsdlFiles(jtagDevice));
        }

        public override void Visit(MulticoreDevice mcd)
        {
            m_copier.TryCopyFile(mcd.File.Filename);
        }

        public override void Visit(Netlist netlist)
        {
            m_copier.TryCopyFile(netlist.Filename);

            var (type, fileOrDir) = GetCachedNetlistInfo(netlist);
            if (type == CachedNetlistOriginalPathType.File)
            {
                m_copier.TryCopyFile(fileOrDir);
            }
            else if (type == CachedNetlistOriginalPathType.Directory)
            {
                m_copier.TryCopyDirectory(fileOrDir);
            }
        }

        public override void Visit(BomSource bom)
        {
            m_copier.TryCopyFile(bom.File);
        }

        public override void Visit(SchematicFile schematic)
        {
            m_copier.TryCopyFile(schematic.File);
        }

        public override void Visit(MelmeliaProject xjd)
        {
            CopyFiles(GetAnalyserInfoFiles(xjd.AnalyserInfo));
            CopyFiles(GetAdditionalSaveAsFiles(xjd));
            CopyFiles(GetRuntimeDialogImageFiles(xjd.RunnerInfo?.RuntimeInfo));
        }

        private void CopyFiles(IEnumerable<MelmeliaFile> files)
        {
            foreach (var file in files)
            {
                m_copier.TryCopyFile(file);
            }
        }
    }
}
