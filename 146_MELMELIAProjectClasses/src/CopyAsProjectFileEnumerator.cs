/*
 * Lists every file a project folder needs in order to be copied unchanged. The list starts with
 * the project file, its include files and the chain's pin map. Then, for each board, it adds the
 * board file, the layout, the netlist, test devices, PDD connection files, multicore device files
 * and logic device files. The sequence is produced lazily, so file-system checks happen while it
 * is enumerated. Null or invalid entries are filtered out, but duplicates are not removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Bsdl;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Logic.Devices;
using MELMELIA.Serialization;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Enumerates all the files needed for a project folder to be copied as it is.
    /// </summary>
    public class CopyAsProjectFileEnumerator : IEnumerable<MelmeliaFile>
    {
        private readonly Project m_project;

        public CopyAsProjectFileEnumerator(Project project)
        {
            // A project whose parse failed is rejected here, so the enumerator never walks a
            // partly built model.
            if (project.ParseFailed)
                throw new ArgumentException("The project is not in a valid state.");

            m_project = project;
        }

        public IEnumerator<MelmeliaFile> GetEnumerator()
        {
            // The filter runs on every enumeration. Missing optional files (null) and entries
            // reporting IsValid false are dropped at that point.
            return EnumerateCircuit().Where(f => f != null && f.IsValid).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<MelmeliaFile> EnumerateCircuit()
        {
            yield return m_project.FileName;

            foreach (var file in m_project.IncludeFiles)
                yield return file;

            yield return m_project.Chain.PinmapFilename;

            foreach (var file in m_project.Boards.SelectMany(b => EnumerateBoard(b)))
                yield return file;
        }

        private IEnumerable<MelmeliaFile> EnumerateBoard(Board board)
        {
            yield return board.Filename;

            var netlist = board.NetList;

            // The netlist's original path decides the layout source. If it names an existing file,
            // that file alone is returned. If it names an existing directory, every file under it
            // is returned, recursively. If it is neither, no layout file is returned.
            if (board.HasLayout)
            {
                var netlistPath = m_project.Io.GetFullPath(netlist.OriginalFilename.ProjectFileName);

                if (File.Exists(netlistPath))
                {
                    // The layout in the model directory
                    yield return m_project.Io.CreateFile(netlist.OriginalFilename.ProjectFileName, MelmeliaFileType.Layout);                    
                }
                else if (PathUtils.IsDirectoryNameValid(netlistPath) && System.IO.Directory.Exists(netlistPath))
                {
                    // The layout from the original external source(s)
                    foreach (var file in System.IO.Directory.EnumerateFiles(netlistPath, "*", System.IO.SearchOption.AllDirectories))
                    {
                        // Files found on disk come back as absolute paths. They are made
                        // project-relative before being wrapped as layout files.
                        var rel = m_project.Io.Relativise(file);
                        yield return m_project.Io.CreateFile(rel, MelmeliaFileType.Layout);
                    }
                }
            }

            yield return netlist.Filename;

            foreach (var device in board.TestDevices)
                yield return device.Filename;

            foreach (var connFile in board.PDDConnections)
                yield return connFile.Filename;

            foreach (var mcd in board.JtagDevices.OfType<MulticoreDevice>().Select(d => d.File))
                yield return mcd.Filename;

            foreach (var d in board.LogicDevices)
                yield return d.Filename;
        }
    }
}
