/*
 * Gathers every file that a save-as must handle into a tree of ProjectFileModel objects. The
 * project sits at the root with its project-wide files, and there is one child model for each
 * board and each device file, holding the files scoped to it. The sequences come from iterators
 * and LINQ Select, so nothing is read until the model is enumerated, and the lists show the
 * project state at that moment. Enumerating this class builds a fresh model each time and hands
 * off to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autofac;

using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{

    [Lifetime(Lifetime.MatchingScope, LifetimeScope.SaveAs)]
    class ProjectFileEnumerator : IProjectFileEnumerator
    {
        readonly Project m_project;
        readonly IProjectState m_projectState;

        public ProjectFileEnumerator(IProjectState projectState)
        {
            // Rejects a project whose preamble failed to parse, so the later methods can work on a
            // complete Project.
            if (projectState.Preamble.ParseFailed)
            {
                throw new System.ArgumentException("The project is not in a valid state.");
            }

            m_projectState = projectState;
            m_project = projectState.Preamble;
        }

       
        public ProjectFileModel GetModel()
        {
            IEnumerable<IProjectFile> projectScopedFiles = GetProjectScopedFiles();

            // Boards appear twice: once as project-scoped files below, and once as the roots of
            // their own child models that hold their board-scoped files.
            IEnumerable<ProjectFileModel> boardModels = m_project.Boards.Select(GetBoardModel);

            IEnumerable<ProjectFileModel> deviceFileModels = m_project.DeviceFiles.Select(GetDeviceFileModel);

            IEnumerable<ProjectFileModel> otherModels = boardModels.Concat(deviceFileModels);

            return new ProjectFileModel(m_project, projectScopedFiles, otherModels);
        }

        IEnumerable<IProjectFile> GetProjectScopedFiles()
        {
            yield return m_project;
            yield return m_project.Chain;
            // The developer project comes from the state rather than from the preamble, so both
            // project representations are listed.
            yield return m_projectState.DeveloperProject;

            foreach (ExternalBoard extBrd in m_project.ExternalBoards)
            {
                yield return extBrd;
            }

            foreach (Board board in m_project.Boards)
            {
                yield return board;
            }
        }

        
        ProjectFileModel GetBoardModel(Board board)
        {
            IEnumerable<IProjectFile> boardScopedFiles = GetBoardScopedFiles(board);

            return new ProjectFileModel(board, boardScopedFiles, Enumerable.Empty<ProjectFileModel>());
        }

        
        static IEnumerable<IProjectFile> GetBoardScopedFiles(Board board)
        {
            // Board files are yielded by kind: the net list, then test, logic, PDD connection and
            // JTAG devices, then schematic files, and last the BOM sources.
            yield return board.NetList;

            foreach (TestDevice device in board.GetRootAndVariantTestDevices())
            {
                yield return device;
            }

            foreach (LogicDevice device in board.GetRootAndVariantLogicDevices())
            {
                yield return device;
            }

            foreach (ConnectPDD connection in board.GetRootAndVariantPddConnections())
            {
                yield return connection;
            }

            foreach (JtagDeviceBase device in board.GetRootAndVariantJtagDevices())
            {
                yield return device;
            }

            foreach (SchematicFile file in board.GetRootAndVariantSchematicFiles())
            {
                yield return file;
            }

            foreach (IProjectFile file in GetVersionedBomSources(board))
            {
                yield return file;
            }
        }

        
        ProjectFileModel GetDeviceFileModel(DeviceFile df)
        {
            IEnumerable<IProjectFile> deviceFileScopedFiles = GetDeviceFileScopedFiles(df);

            return new ProjectFileModel(df, deviceFileScopedFiles, Enumerable.Empty<ProjectFileModel>());
        }

        /// <summary>
        /// The scope of a device file holds only that file.
        /// </summary>
        static IEnumerable<IProjectFile> GetDeviceFileScopedFiles(DeviceFile df)
        {
            yield return df;
        }


        /// <summary>
        /// Calls GetModel on each enumeration, so two passes may see different files if the project
        /// changed in between.
        /// </summary>
        public IEnumerator<IProjectFile> GetEnumerator() => GetModel().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        static IEnumerable<IProjectFile> GetVersionedBomSources(Board board)
        {
            // Root BOM sources come first, followed by each variant's sources in variant order; a
            // source shared by several variants is not deduplicated.
            return board.BomInfo.Sources.Concat(
                board.Variants.SelectMany(v => v.BomParameters.Sources)
            );
        }
    }
}
