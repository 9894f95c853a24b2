/*
 * Backs a read-only list of the project's PDD files for choosing a base device. The constructor
 * collects every file referenced by a board's PDD connections, together with the device references
 * connected through it. It then adds the project's unused PDD files with no devices. Rows sorts
 * the files by name, ignoring case, and shows each one with its references joined by commas.
 * AddFile appends another file and reloads the list only when the file was not already present.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.Collections;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers {
    [Lifetime(Lifetime.FactoryScoped)]
    class SelectBasePddDeviceDialogController : ReadOnlyListViewModel, ISelectBasePddDeviceDialogController
    {
        private readonly IProjectState m_projState;
        /// <summary>
        /// Keyed by file; each value lists the device references attached through board connections
        /// and is empty for unused or manually added files.
        /// </summary>
        private readonly Dictionary<MelmeliaFile, List<DeviceRef>> m_files;

        public SelectBasePddDeviceDialogController(IProjectState projState)
        {
            m_projState = projState;
            m_files = GetProjectFiles();
        }

        public override IEnumerable<IListViewRow> Rows
        {
            get
            {
                return m_files.OrderBy(x => x.Key.FileName, System.StringComparer.OrdinalIgnoreCase)
                              .Select(f => GetRow(f.Key, f.Value));
            }
        }

        public MelmeliaFile AddFile(string filename)
        {
            // The created file is the dictionary key, so duplicate detection depends on how
            // MelmeliaFile compares for equality.
            var xjtFile = m_projState.Preamble.Io.CreateFile(filename, MelmeliaFileType.PDD);
            // if pdd already added then return.
            if (!m_files.ContainsKey(xjtFile))
            {
                m_files.Add(xjtFile, new List<DeviceRef>());
                // Only a newly added file triggers a reload; re-adding a known file just returns
                // it.
                OnReload();
            }
            return xjtFile;
        }

        private Dictionary<MelmeliaFile, List<DeviceRef>> GetProjectFiles()
        {
            var files = new Dictionary<MelmeliaFile, List<DeviceRef>>();
            foreach (var board in m_projState.Preamble.Boards)
            {
                foreach (var conpdd in board.PDDConnections)
                {
                    if (!files.ContainsKey(conpdd.PDDFile.Filename))
                    {
                        files.Add(conpdd.PDDFile.Filename, new List<DeviceRef>());
                    }

                    // A file connected on several boards or several times gathers all their
                    // references, and repeats are not removed, so the same reference can show
                    // twice in the row text.
                    files[conpdd.PDDFile.Filename].Add(conpdd.Reference);
                }
            }

            foreach (var ppif in m_projState.DeveloperProject.UnusedPddFiles)
            {
                // Unused files arrive as names, so each is turned into a file object that can be
                // compared with the keys taken from board connections; a file that is already
                // connected keeps its device list.
                var pddFile = m_projState.Preamble.Io.CreateFile(ppif.Filename, MelmeliaFileType.PDD);
                if (!files.ContainsKey(pddFile))
                {
                    files.Add(pddFile, new List<DeviceRef>());
                }
            }

            return files;
        }

        private IListViewRow GetRow(MelmeliaFile file, IEnumerable<DeviceRef> devices)
        {
            // The second column joins the references with commas, e.g. "R1,R2,C5", and is empty
            // for a file with no devices.
            var row = new ListViewRow(file.ProjectFileName, devices.Select(d => d.Reference).StringJoin(","));
            // The file is stored in Tag, so a selected row can be mapped back to its file.
            row.Tag = file;

            return row;
        }
    }
}
