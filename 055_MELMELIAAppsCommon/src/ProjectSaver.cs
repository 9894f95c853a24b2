/*
 * Saves a project in place, or copies it to a new location. Save rebuilds the developer project's
 * test list from the preamble and optionally writes layout settings. It then writes the project to
 * a temporary file, copies that over the target, and writes the preamble into the project folder.
 * SaveAs first copies referenced files with the nested ProjectFilesCopier. That copier rewrites
 * the project state's file objects in place to point into the new folder. SaveAs then writes the
 * preamble (.xje), project and settings under the new name. It collects errors into a list for the
 * UI to accept or reject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using MELMELIA.AppsCommon.Settings;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.AppsCommon
{
    [Lifetime(Lifetime.Singleton)]
    public class ProjectSaver : IProjectSaver
    {
        private readonly ApplicationOptionSettings m_options;

        public ProjectSaver(IAppsCommonSettings settings)
        {
            m_options = settings.Options;
        }

        public void Save(IProjectState projectState, string projectPath)
        {
            // Reconciling before the write makes the saved project carry the preamble's current
            // test list.
            ReconcileProjects(projectState);
            WriteSettings(projectState);

            using (var tempDir = new TempDir())
            {
                // The project is written to a temporary file first, so a failure during writing
                // leaves the existing file at projectPath untouched. Only the finished file is
                // copied over it.
                var tempFile = tempDir.GetPath("tempProject.xjd");

                projectState.DeveloperProject.Write(tempFile);

                IoHelpers.WrapIoExceptions(() => File.Copy(tempFile, projectPath, true));
            }

            if (projectState.Preamble != null)
            {
                // The preamble goes into the folder that holds the project file.
                IoHelpers.WrapIoExceptions(() => projectState.Preamble.Write(Path.GetDirectoryName(projectPath), false));
            }
        }

        public bool SaveAs(IProjectState projectState, string newProjectPath, out string fullNewProjectPath, ISaveUi ui, bool copyXJEaseFiles = true)
        {
            var errors = new List<Error>();
            // Preamble is dereferenced here without a check, so SaveAs requires a loaded preamble.
            // The full path is resolved through the preamble's IO context.
            fullNewProjectPath = projectState.Preamble.Io.GetFullPath(newProjectPath);

            // Copy errors are appended to the list rather than thrown, so the project is written
            // to the new location even when some files failed to copy.
            CopyAllProjectFiles(projectState, fullNewProjectPath, errors, true, copyXJEaseFiles);

            // The old preamble path is kept so it can be restored if the user rejects the errors.
            var oldProjectFilePreamblePath = projectState.DeveloperProject.PreamblePath;
            // An out parameter cannot be captured in a lambda, so the path is copied into a local
            // for the delegate below.
            var newPathCopy = fullNewProjectPath;

            try
            {
                IoHelpers.WrapIoExceptions(() =>
                {
                    ReconcileProjects(projectState);
                    var newProjectFolder = Path.GetDirectoryName(newPathCopy);
                    // For example, a new path of C:\p\Board.xjd gives the preamble name Board.xje,
                    // stored relative to the project folder.
                    var newProjectFilePreamblePath = Path.GetFileNameWithoutExtension(newPathCopy) + ".xje";

                    // The project's reference is switched to the new preamble name before the
                    // project is written, so the written project points at the new .xje.
                    projectState.DeveloperProject.PreamblePath = newProjectFilePreamblePath;
                    projectState.Preamble.Write(newProjectFolder, newProjectFilePreamblePath, false);
                    projectState.DeveloperProject.Write(newPathCopy);
                    // The settings file sits beside the new project under the same base name, for
                    // example Board.settings.
                    projectState.ProjectSettings.WriteSettings(ProjectSettings.GetSettingsFileName(newPathCopy));

                    // This is the old preamble file name inside the new folder. It is deleted only
                    // when it differs from the new name and the new folder is not the preamble's
                    // own base directory, where that file would be the project's existing
                    // preamble.
                    var oldProjectXJEasePath = Path.Combine(newProjectFolder, Path.GetFileName(oldProjectFilePreamblePath));
                    var newProjectXJEasePath = Path.Combine(newProjectFolder, newProjectFilePreamblePath);

                    if (!PathUtils.PathsEqual(oldProjectXJEasePath, newProjectXJEasePath) &&
                        !PathUtils.PathsEqual(projectState.Preamble.Io.BaseContext.BaseDir, newProjectFolder))
                    {
                        if (File.Exists(oldProjectXJEasePath))
                        {
                            File.Delete(oldProjectXJEasePath);
                        }
                    }
                });
            }
            catch (IOException e)
            {
                // An IOException stops the remaining writes in the block. It is reported alongside
                // any copy errors.
                errors.Add(new Error("Failed to write project file - {0}", e.Message));
            }

            // The UI decides whether errors are acceptable. On rejection only PreamblePath is
            // restored; files already written or copied stay as they are.
            if (errors.Count > 0 && !ui.OnSaveAsError(errors))
            {
                projectState.DeveloperProject.PreamblePath = oldProjectFilePreamblePath;
                return false;
            }

            return true;
        }

        private void WriteSettings(IProjectState projectState)
        {
            // Layout settings are written on a plain save only when the application option stores
            // them per project.
            if (m_options.StoreLayoutSettingsPerProject)
            {
                projectState.ProjectSettings.WriteSettings();
            }
        }

        private void ReconcileProjects(IProjectState projectState)
        {
            var developerProject = projectState.DeveloperProject;
            var preamble = projectState.Preamble;
            if (preamble == null)
            {
                return;
            }
            // The existing Functions list is carried over, because the new TestListInfo is built
            // only from the preamble's test list.
            var prepostFuncs = developerProject.RunnerInfo.TestListInfo.Functions;

            developerProject.RunnerInfo.TestListInfo = new TestListInfo(preamble.TestList)
            {
                Functions = prepostFuncs
            };
        }

        public void CopyAllProjectFiles(IProjectState projectState, string newPath, List<Error> errors, bool updateFile, bool copyXJEaseFiles = true)
        {
            // The copier is created per call, so its error list starts empty. Those errors are
            // appended to the caller's list afterwards.
            ProjectFilesCopier projectCopier = new ProjectFilesCopier(projectState, newPath, updateFile, copyXJEaseFiles);

            projectCopier.CopyAllProjectFiles();
            errors.AddRange(projectCopier.Errors);
        }

        /// <summary>
        /// Copies every file a project refers to into the folder of a new project path. With
        /// updateFile set, it rewrites the file references so they resolve from that folder.
        /// Failures are recorded in Errors, or skipped per item, rather than ending the whole copy.
        /// </summary>
        private class ProjectFilesCopier
        {
            public List<Error> Errors { get; } = new List<Error>();

            private readonly IProjectState m_projectState;
            private readonly bool m_updateFiles;
            private readonly bool m_copyXJEaseFiles;
            /// <summary>
            /// The preamble's IO context; all source paths are resolved and relativised against its
            /// BaseDir.
            /// </summary>
            private readonly RootIoContext m_originalIoContext;
            private readonly BaseIoContext m_copyToIoContext;

            public ProjectFilesCopier(IProjectState projectState, string newPath, bool updateFile, bool copyXJEaseFiles = true)
            {
                m_projectState = projectState;
                m_copyXJEaseFiles = copyXJEaseFiles;

                m_originalIoContext = projectState.Preamble.Io;
                m_updateFiles = updateFile;
                // A trailing separator is appended to the directory, so C:\new\Board.xjd gives the
                // base C:\new\.
                var copyToPath = Path.GetDirectoryName(newPath) + Path.DirectorySeparatorChar;
                m_copyToIoContext = new BaseIoContext(copyToPath);
            }

            public void CopyAllProjectFiles()
            {
                CopyAsProjectFileEnumerator projectEnumerator = null;

                try
                {
                    // If the enumerator cannot be built, the error is recorded and nothing at all
                    // is copied, not even board or analyser files.
                    projectEnumerator = new CopyAsProjectFileEnumerator(m_projectState.Preamble);
                }
                catch (ArgumentException e)
                {
                    Errors.Add(new Error(e.Message));
                    return;
                }

                try
                {
                    // An IOException here ends the remaining enumerated files, but the board and
                    // analyser steps below still run.
                    IoHelpers.WrapIoExceptions(() => CopyEnumeratedProjectFiles(projectEnumerator));
                }
                catch (IOException e)
                {
                    Errors.Add(new Error(e.Message));
                }

                foreach (Board brd in m_projectState.Preamble.Boards)
                {
                    try
                    {
                        // An ArgumentException skips the remaining BSDL files of that board only;
                        // other boards continue.
                        foreach (var file in brd.JtagDevices.SelectMany(d => d.AllBsdlFiles))
                        {
                            CopyBSDLFile(file, brd.Io);
                        }
                    }
                    catch (ArgumentException) { }
                }

                foreach (ExtraBoardInfo ebi in m_projectState.DeveloperProject.Boards)
                {
                    try
                    {
                        // The netlist source is updated before the BOM file. An ArgumentException
                        // skips the remaining steps for that board only.
                        UpdateBomNetlistPath(ebi);
                        CopyBomFileAndUpdateSourcePath(ebi);
                        CopySchematicFilesAndUpdatePaths(ebi);
                    }
                    catch (ArgumentException) { }
                }

                CopyAnalyserInfoBsdlFilesAndPackages();
            }

            private void CopyEnumeratedProjectFiles(CopyAsProjectFileEnumerator projectEnumerator)
            {
                foreach (var file in projectEnumerator)
                {
                    try
                    {
                        // Device files take their own path so their include files can follow them
                        // into the new folder.
                        if (file.Type == MelmeliaFileType.File_ProjectDevice)
                        {
                            CopyDeviceFile(file);
                        }
                        else
                        {
                            // When copyXJEaseFiles is false, XJEase and driven asset files are not
                            // copied, but CopyProjectFile still rewrites their references to point
                            // at the original locations.
                            var preventCopy = !m_copyXJEaseFiles && (file.Type == MelmeliaFileType.File_ProjectXJEase || file.Type == MelmeliaFileType.File_DrivenAsset);
                            CopyProjectFile(file, preventCopy);
                        }
                    }
                    catch (ArgumentException) { }
                }
            }

            private void CopyDeviceFile(MelmeliaFile file)
            {
                string key = file.ProjectFileName;

                // The key was read before this call because CopyProjectFile may rewrite the file's
                // name. The stored device file must still be looked up under its old key.
                if (CopyProjectFile(file, !m_copyXJEaseFiles))
                {
                    //If the device file has been copied, we then copy all of its include files

                    DeviceFile newDf = m_projectState.Preamble.DeviceFiles[key].Clone();
                    //Update the device file reference to the new device file
                    newDf.FileName.Update(file.FileName, file.FilePath, m_copyToIoContext);
                    // The clone gets an IO context for its new location, so include paths are
                    // resolved relative to where the copy now lives.
                    newDf.Io = m_copyToIoContext.GetIoContext(newDf.FileName.ProjectFileName);

                    foreach (var devFileInclude in newDf.IncludeFiles)
                    {
                        CopyIncludeFile(devFileInclude, newDf);
                    }

                    // The updated device file, with its rewritten include references, is written
                    // back only in update mode. A write failure is recorded but does not undo the
                    // copy.
                    if (m_updateFiles)
                    {
                        try
                        {
                            IoHelpers.WrapIoExceptions(() => newDf.Write(false));
                        }
                        catch (IOException e)
                        {
                            Errors.Add(new Error(e.Message));
                        }
                    }
                }
            }

            private bool CopyProjectFile(MelmeliaFile file, bool preventCopy = false)
            {
                // If the file has a FilePath, we need to check the directory is in the base directory, which is separate to the
                // directory relativisation - do not remove this code!
                if (file.FilePath != null)
                {
                    // A FilePath that resolves outside the original base directory stops the
                    // method before any copy or reference update, and it returns false.
                    var fullFilePath = m_originalIoContext.GetFullPath(file.FilePath);

                    if (!PathUtils.IsContainedWithin(m_originalIoContext.BaseDir, fullFilePath))
                    {
                        return false;
                    }
                }

                var absoluteFilePath = file.ProjectFileName;

                // Relative names are resolved against the original project's context before the
                // containment test.
                if (!PathUtils.IsAbsolute(absoluteFilePath))
                {
                    absoluteFilePath = m_originalIoContext.GetFullPath(absoluteFilePath);
                }

                bool fileCopied = false;
                string copyPath = null;

                // Only files inside the original base directory are copied, keeping their relative
                // layout. Files outside it stay where they are and are only re-referenced below.
                if (!preventCopy && PathUtils.IsContainedWithin(m_originalIoContext.BaseDir, absoluteFilePath))
                {
                    // For example, base C:\old\ and file C:\old\dev\a.bsd give dev\a.bsd relative
                    // to the old base, and so C:\new\dev\a.bsd.
                    copyPath = PathUtils.Canonicalise(Path.Combine(m_copyToIoContext.BaseDir, m_originalIoContext.Relativise(absoluteFilePath)));

                    try
                    {
                        IoHelpers.WrapIoExceptions(() =>
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(copyPath));

                            // When the source and destination are the same path, as when saving
                            // into the same folder, no copy happens and fileCopied stays false.
                            if (absoluteFilePath != copyPath)
                            {
                                File.Copy(absoluteFilePath, copyPath, true);
                                fileCopied = true;
                            }
                        });
                    }
                    catch (IOException e)
                    {
                        Errors.Add(new Error(e.Message));
                    }
                }

                // The update cases run as follows. A copied file with an absolute name gets the
                // absolute new path. A copied file with a relative name and no FilePath is made
                // relative to the new base. A file that was not copied but has a relative name is
                // re-relativised so it still reaches the original file. Absolute names that were
                // not copied are left unchanged.
                if (m_updateFiles)
                {
                    var isFileNameAbs = PathUtils.IsAbsolute(file.FileName);

                    if (fileCopied)
                    {
                        if (isFileNameAbs)
                        {
                            file.Update(copyPath, file.FilePath, m_copyToIoContext);
                        }
                        else if (file.FilePath == null)
                        {
                            file.Update(PathUtils.MakeRelative(m_copyToIoContext.BaseDir, copyPath), m_copyToIoContext);
                        }
                    }
                    else if (!isFileNameAbs)
                    {
                        if (string.IsNullOrEmpty(file.FilePath))
                        {
                            var newRelativePath = PathUtils.MakeRelative(m_copyToIoContext.BaseDir, absoluteFilePath);
                            file.Update(newRelativePath, m_copyToIoContext);
                        }
                        else
                        {
                            var oldFilePath = file.FilePath;

                            // A relative FilePath is resolved against the old base before being
                            // made relative to the new one.
                            if (!PathUtils.IsAbsolute(oldFilePath))
                            {
                                oldFilePath = m_originalIoContext.GetFullPath(oldFilePath);
                            }

                            var newFilePath = PathUtils.MakeRelative(m_copyToIoContext.BaseDir, oldFilePath);

                            file.Update(file.FileName, newFilePath, m_copyToIoContext);
                        }
                    }
                }

                // The method returns true only when a physical copy took place. Callers use this
                // to decide whether dependent files must be copied too.
                return fileCopied;
            }

            private void CopyIncludeFile(MelmeliaFile includeFile, DeviceFile deviceFile)
            {
                // An include that was not copied keeps its original location. Its reference is
                // rewritten relative to the copied device file's folder, so the include still
                // resolves from there.
                if (!CopyProjectFile(includeFile))
                {
                    var jtagIncludeFilePath = includeFile.GetAbsolutePath();
                    var newRelativeIncludePath = PathUtils.MakeRelativeToDirectory(Path.GetDirectoryName(m_copyToIoContext.GetFullPath(deviceFile.FullPath)), jtagIncludeFilePath);
                    includeFile.Update(newRelativeIncludePath, deviceFile.FileName.FilePath, m_copyToIoContext);
                }
            }

            private void CopyBSDLFile(MelmeliaFile file, IIoContext brdIo)
            {
                // BSDL files named by an absolute path are left in place.
                if (PathUtils.IsAbsolute(file.FileName))
                {
                    return;
                }
                if (!Bsdl.BsdlSearch.Search(brdIo, file.FileName, out string bsdlPath))
                {
                    return;
                }
                // Only a successful search that reports an empty path leads to a copy; any other
                // found path leaves the file alone.
                if (bsdlPath.Length == 0)
                {
                    CopyProjectFile(file);
                }
            }

            private void CopyBomFileAndUpdateSourcePath(ExtraBoardInfo brd)
            {
                BomSource currentBomSource = GetBomInfo(brd).CurrentBomFileSource;
                if (currentBomSource == BomSource.Null)
                {
                    return;
                }
                // A file is built from the current source's name. CopyProjectFile then updates it,
                // and its resulting name becomes the new BOM source path.
                MelmeliaFile bomFile = m_originalIoContext.CreateFile(currentBomSource.File.ProjectFileName, MelmeliaFileType.File_Bom);
                CopyProjectFile(bomFile);
                UpdateBomSourceToNewFilePath(brd, currentBomSource, bomFile);
            }

            private void UpdateBomSourceToNewFilePath(ExtraBoardInfo brd, BomSource oldBomSource, MelmeliaFile newPath)
            {
                string newFilePath = newPath.ProjectFileName;
                // An absolute name is turned into a path relative to the new base before the new
                // source is built.
                if (PathUtils.IsAbsolute(newPath.FileName))
                {
                    newFilePath = m_copyToIoContext.Relativise(newPath.FileName);
                }

                var newBomSource = new BomSource(m_copyToIoContext.CreateFile(newFilePath, oldBomSource.File.Type), oldBomSource.Type, oldBomSource.ExtractFromDescription);
                // If the source is unchanged, the board's BOM parameters are not touched.
                if (!oldBomSource.Equals(newBomSource))
                {
                    BomParameters bomInfo = GetBomInfo(brd);
                    bomInfo.UpdateSource(oldBomSource, newBomSource);
                    // A board the preamble does not hold keeps the moved source in its own stored info.
                    if (!m_projectState.Preamble.Boards.TryGetValue(brd.Name, out _))
                    {
                        brd.BomInfo.AllBomFieldParameters = new BomInfo(bomInfo).AllBomFieldParameters;
                    }
                }
            }

            /// <summary>
            /// The BOM sources of a board of the project file: the preamble's board of the same name holds them while
            /// the project is open; a board the preamble does not hold has them in its own stored info.
            /// </summary>
            private BomParameters GetBomInfo(ExtraBoardInfo brd)
            {
                return m_projectState.Preamble.Boards.TryGetValue(brd.Name, out Board board) ? board.BomInfo : new BomParameters(brd.BomInfo, m_originalIoContext);
            }

            private void UpdateBomNetlistPath(ExtraBoardInfo brd)
            {
                // With no current netlist source there is nothing to update.
                if (GetBomInfo(brd).CurrentNetlistSource == BomSource.Null)
                {
                    return;
                }
                Board boardInfo;
                // Only boards the preamble holds are updated, because the netlist file comes from
                // the preamble's board.
                if (m_projectState.Preamble.Boards.TryGetValue(brd.Name, out boardInfo))
                {
                    UpdateBomSourceToNewFilePath(brd, boardInfo.BomInfo.CurrentNetlistSource, boardInfo.NetList.Filename);
                }
            }

            private void CopySchematicFilesAndUpdatePaths(ExtraBoardInfo brd)
            {
                var updatedSchematicFiles = new SerializableList<string>();
                // Only schematic-type BOM sources are kept; they are matched below against each
                // schematic path.
                var sourcesThatAreBomFiles = GetBomInfo(brd).Sources.Where(bs => bs.Type == BomSourceType.Schematic).ToList();

                foreach (var schematicFilePath in brd.SchematicFiles)
                {
                    var svgFile = m_originalIoContext.CreateFile(schematicFilePath, MelmeliaFileType.File_Schematic);

                    // Entries whose file has an empty name are dropped from the board's schematic
                    // list when it is replaced below.
                    if (!string.IsNullOrEmpty(svgFile.ProjectFileName))
                    {
                        //If this schematic was also a BOM file, find the BOM source of type File which corresponds to the schematic to allow you to 
                        //update the BOM source path properly after copying has taken place

                        var correspondingBomFileSource = sourcesThatAreBomFiles.Find(s => PathUtils.PathsEqual(s.File.ProjectFileName, schematicFilePath));

                        CopyProjectFile(svgFile);

                        if (correspondingBomFileSource != null)
                        {
                            UpdateBomSourceToNewFilePath(brd, correspondingBomFileSource, svgFile);
                        }

                        // The stored name is the file's possibly rewritten FileName, which points
                        // at the copy or at the original relative to the new base.
                        updatedSchematicFiles.Add(svgFile.FileName);
                    }
                }

                brd.SchematicFiles = updatedSchematicFiles;
            }

            private void CopyAnalyserInfoBsdlFilesAndPackages()
            {
                foreach (var d in m_projectState.DeveloperProject.AnalyserInfo.DeviceInfo)
                {
                    // An ArgumentException skips the rest of that device's BSDL and package
                    // handling; other devices continue.
                    try
                    {
                        var bsdlFile = m_originalIoContext.CreateFile(d.BsdlFile, MelmeliaFileType.File_Bsdl);

                        if (!string.IsNullOrEmpty(bsdlFile.ProjectFileName))
                        {
                            CopyProjectFile(bsdlFile);
                            // The device keeps the BSDL name as rewritten by CopyProjectFile.
                            d.BsdlFile = bsdlFile.ProjectFileName;
                        }

                        var copiedPackages = new SerializableList<string>();

                        foreach (var package in d.Packages)
                        {
                            var packageFile = m_originalIoContext.CreateFile(package, MelmeliaFileType.File_JtagPackage);

                            if (!string.IsNullOrEmpty(packageFile.ProjectFileName))
                            {
                                CopyProjectFile(packageFile);
                                copiedPackages.Add(packageFile.ProjectFileName);
                            }
                            else
                            {
                                // Packages whose file has an empty name keep their original string
                                // unchanged.
                                copiedPackages.Add(package);
                            }
                        }

                        d.Packages = copiedPackages;
                    }
                    catch (ArgumentException) { }
                }
            }
        }
    }
}
