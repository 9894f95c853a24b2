/*
 * Keeps a view over a project's files as pack entries and relays include-file changes to
 * listeners. ProjectFileCollection subscribes to the project's IncludeFileAdded and
 * IncludeFileRemoved events when it is built and re-raises them as FileAdded and FileRemoved until
 * Dispose unhooks them. Enumerating the collection builds a new ProjectFileEnumerator each time,
 * which walks the project lazily. It yields the project file, its include files, the chain pinmap,
 * external APIs, each board's files, external board files, and finally an optional runtime dialog
 * image. No step removes duplicates, so the same file can appear more than once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using MELMELIA.Bsdl;
using MELMELIA.IO;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Collection of project files that raises events when a file is added or removed
    /// </summary>
    public class ProjectFileCollection : IDisposable, IEnumerable<ProjectFilePackEntry>
    {
        /// <summary>
        /// Source of both the relayed events and the enumerated files; the constructor's
        /// subscriptions keep this collection referenced by the project until Dispose removes them.
        /// </summary>
        private readonly Project m_project;
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool m_isDisposed;

        public event Action<MelmeliaFile> FileAdded;
        public event Action<MelmeliaFile> FileRemoved;

        public ProjectFileCollection(Project project)
        {
            m_project = project;
            m_project.IncludeFileAdded += this.Add;
            m_project.IncludeFileRemoved += this.Remove;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    // Dropping the handlers first means no subscriber of this collection is called
                    // or kept reachable once it is disposed.
                    FileAdded = null;
                    FileRemoved = null;
                    m_project.IncludeFileAdded -= this.Add;
                    m_project.IncludeFileRemoved -= this.Remove;
                }

            }
            // Set even when disposing is false, so any later call skips the cleanup block.
            m_isDisposed = true;
        }

        /// <summary>
        /// A fresh ProjectFileEnumerator is created on each call, so its constructor's
        /// ArgumentException for a project whose parse failed is thrown here, before any entry is
        /// read.
        /// </summary>
        public IEnumerator<ProjectFilePackEntry> GetEnumerator()
        {
            return new ProjectFileEnumerator(m_project).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Null files are dropped without raising FileAdded; Remove has no such check and forwards
        /// whatever it gets.
        /// </summary>
        public void Add(MelmeliaFile f)
        {
            if(f == null)
                return;

            FileAdded?.Invoke(f);
        }

        /// <summary>
        /// Raises FileAdded once per non-null element, in the collection's order.
        /// </summary>
        public void AddRange(IEnumerable<MelmeliaFile> collection)
        {
            foreach(var element in collection)
                Add(element);
        }

        public void Remove(MelmeliaFile file)
        {
            FileRemoved?.Invoke(file);
        }
    }

    /// <summary>
    /// Produces the pack entries for one project; it holds only the project reference and reads the
    /// project's lists again on every enumeration.
    /// </summary>
    internal class ProjectFileEnumerator : IEnumerable<ProjectFilePackEntry>
    {
        private readonly Project m_project;

        public ProjectFileEnumerator(Project project)
        {
            // Checked when the enumerator is built, so callers fail before enumeration starts
            // rather than partway through.
            if (project.ParseFailed)
                throw new ArgumentException("The project is not in a valid state.");

            m_project = project;
        }

        /// <summary>
        /// Iterator method: nothing runs until the first MoveNext, and entries come out in a fixed
        /// order, from the project file through boards to the dialog image.
        /// </summary>
        public IEnumerator<ProjectFilePackEntry> GetEnumerator()
        {
            if(m_project.FileName.IsValid)
                yield return new ProjectFilePackEntry(m_project.FileName);

            foreach (var melmeliaFile in m_project.IncludeFiles)
            {
                if (melmeliaFile.IsValid)
                    yield return new ProjectFilePackEntry(melmeliaFile);
            }

            // PinmapFilename can be null, so it is null-checked before IsValid is read.
            var chain = m_project.Chain;
            if (chain.PinmapFilename != null && chain.PinmapFilename.IsValid)
                yield return new ProjectFilePackEntry(chain.PinmapFilename);

            // External API files and external board files are yielded without an IsValid check,
            // unlike include files.
            foreach (var melmeliaFile in m_project.ExternalApis)
            {
                yield return new ProjectFilePackEntry(melmeliaFile);
            }

            foreach (var board in m_project.Boards)
            {
                foreach (var entry in EnumerateBoard(board))
                {
                    yield return entry;
                }
            }

            foreach (var externalBoard in m_project.ExternalBoards)
            {
                foreach (var melmeliaFile in externalBoard.Files)
                {
                    yield return new ProjectFilePackEntry(melmeliaFile);
                }
            }

            // The runtime confirmation image, when configured, is always the last entry.
            if (HaveRuntimeDialogImage(out ProjectFilePackEntry imageEntry))
                yield return imageEntry;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields, for one board, its own file, its netlist and auxiliary files, BOMs, test devices
        /// with their device include files, logic devices, PDD connections, multicore JTAG devices
        /// and BSDL files, each covering root and variants.
        /// </summary>
        private IEnumerable<ProjectFilePackEntry> EnumerateBoard(Board board)
        {
            if (board.Filename != null && board.Filename.IsValid)
                yield return new ProjectFilePackEntry(board.Filename);

            if (board.NetList.Filename != null && board.NetList.Filename.IsValid)
                yield return new ProjectFilePackEntry(board.NetList.Filename);

            foreach (MelmeliaFile melmeliaFile in board.NetList.AuxiliaryFiles)
            {
                yield return new ProjectFilePackEntry(melmeliaFile);
            }

            foreach (MelmeliaFile melmeliaFile in board.GetRootAndVariantBomFiles())
            {
                yield return new ProjectFilePackEntry(melmeliaFile);
            }

            // Only test devices whose filename is valid are considered, so a device file's
            // includes are skipped when the test device's own filename is invalid.
            foreach (TestDevice testDevice in board.GetRootAndVariantTestDevices().Where(td => td.Filename.IsValid))
            {
                yield return new ProjectFilePackEntry(testDevice.Filename);
                if (testDevice.DeviceFile != null)
                {
                    DeviceFile deviceFile = testDevice.DeviceFile;

                    foreach (var melmeliaFile in deviceFile.IncludeFiles)
                    {
                        if (melmeliaFile.IsValid)
                            yield return new ProjectFilePackEntry(melmeliaFile);
                    }
                }
            }

            // The f?.IsValid ?? false filter drops both null filenames and invalid ones.
            foreach (MelmeliaFile melmeliaFile in board.GetRootAndVariantLogicDevices().Select(ldd => ldd.Filename).Where(f => f?.IsValid ?? false))
            {
                yield return new ProjectFilePackEntry(melmeliaFile);
            }

            foreach (MelmeliaFile melmeliaFile in board.GetRootAndVariantPddConnections().Select(pdd => pdd.Filename).Where(f => f?.IsValid ?? false))
            {
                yield return new ProjectFilePackEntry(melmeliaFile);
            }

            // Only JTAG devices that are MulticoreDevice instances contribute, through their
            // File.Filename.
            foreach (MulticoreDevice mcd in board.GetRootAndVariantJtagDevices().OfType<MulticoreDevice>())
            {
                yield return new ProjectFilePackEntry(mcd.File.Filename);
            }

            foreach (MelmeliaFile melmeliaFile in board.GetRootAndVariantBsdlFiles().Where(f => f.IsValid))
            {
                yield return CreateBsdlEntry(board, melmeliaFile);
            }
        }

        /// <summary>
        /// If the file exists at the board's resolved path, or BsdlSearch finds nothing, the entry
        /// uses the file as given. Otherwise the entry points to the file under the found
        /// directory, while the original file supplies the stored name.
        /// </summary>
        private ProjectFilePackEntry CreateBsdlEntry(Board board, MelmeliaFile file)
        {
            if (File.Exists(board.Io.GetFullPath(file)))
                return new ProjectFilePackEntry(file);

            if (!BsdlSearch.Search(board.Io, file, out var directory))
                return new ProjectFilePackEntry(file);

            // The found file is created through the project's Io, whereas the existence check and
            // search above use the board's Io.
            MelmeliaFile bsdlFile = m_project.Io.CreateFile(Path.Combine(directory, file), file.Type);
            return new ProjectFilePackEntry(bsdlFile, file);
        }

        /// <summary>
        /// A null Runtime gives a null image path, which is passed to PathUtils.IsPathValid like
        /// any other value. When it passes, the entry's stored name is the configured path string.
        /// </summary>
        private bool HaveRuntimeDialogImage(out ProjectFilePackEntry entry)
        {
            var imagePath = m_project.RunnerConfig.Runtime?.ConfirmStartImagePath;
            entry = PathUtils.IsPathValid(imagePath) ? new ProjectFilePackEntry(m_project.Io.CreateFile(imagePath, MelmeliaFileType.Xjrunner_Image), imagePath) : null;
            return entry != null;
        }
    }
}
