/*
 * Copies an in-memory Project back into its serialisable MelmeliaProject form before saving.
 * WriteBack is the entry point: it replaces the runner info, then rebuilds per-board developer
 * info, unfitted suggestion methods and inter-board connection notes, each step clearing its
 * target collection and refilling it from the project. Per-board work goes through
 * WriteBackBoardData, which writes constant pin, device and connection notes as sorted lists keyed
 * by reference strings, keeping only items whose note is non-empty. Two further public helpers
 * prune hidden warnings and build the key under which a connection's note is stored.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;

using MELMELIA.Common;

using MELMELIA.IO;

using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.ProjectClasses.SchematicViewer;

using MELMELIA.Errors;

namespace MELMELIA.XJEase
{
    public static class ProjectSaveExtensions
    {
        /// <summary>
        /// Each step overwrites its own section of xjd, so stale data from an earlier save is
        /// dropped. Existing board entries are the one thing carried over: they are reused when a
        /// board of the same name is still present.
        /// </summary>
        public static void WriteBack(this MelmeliaProject xjd, Project project)
        {
            WriteBackRunnerInfo(xjd, project);

            WriteBackBoardsData(xjd, project);

            WriteBackUnfittedSuggestionMethods(xjd, project);

            WriteBackInterBoardConnections(xjd, project);
        }

        private static void WriteBackRunnerInfo(this MelmeliaProject xjd, Project project)
        {
            // The serialised runner config is built from the test list, then its circuit
            // description is set to the project name.
            var runnerInfo = project.RunnerConfig.ToSerialisableObject(project.TestList);
            runnerInfo.CircuitDescription = project.Name;
            xjd.RunnerInfo = runnerInfo;
        }

        private static void WriteBackBoardsData(this MelmeliaProject xjd, Project project)
        {
            // get existing boards (dev info) into a dictionary
            var xmlboards = xjd._Boards.ToDictionary(b => b.Name);

            // empty the list
            xjd._Boards.Clear();

            // we'll put in only the boards we need
            var devinfoboards = new List<ExtraBoardInfo>();

            // write back the developer-only info for each board that does not hold its full info itself
            foreach (var projboard in project.Boards.Where(b => !b.ContainsFullInfo))
            {
                ExtraBoardInfo devinfo;
                // An existing entry is reused so that any of its fields not set by
                // WriteBackBoardData survive; a board with no entry gets a new one. Boards that
                // hold their full info are left out of _Boards entirely.
                if (!xmlboards.TryGetValue(projboard.Name, out devinfo))
                {
                    devinfo = new ExtraBoardInfo(projboard.Name);
                }
                devinfoboards.Add(devinfo);
                WriteBackBoardData(devinfo, projboard);
            }

            // put back the list of boards we processed
            xjd._Boards.AddRange(devinfoboards);
        }

        /// <summary>
        /// Two constant pins count as equal when their PinReference values are equal, so Distinct
        /// keeps only the first noted pin per reference.
        /// </summary>
        static readonly IEqualityComparer<ConstantPin> m_constantPinComparer = DerivedEqualityComparer.Create<ConstantPin, PinRef>(cp => cp.PinReference, EqualityComparer<PinRef>.Default);

        private static void WriteBackUnfittedSuggestionMethods(this MelmeliaProject xjd, Project project)
        {
            xjd._UnfittedSuggestionMethods.Clear();
            // A board is included when it lacks full info or its compat version is older than
            // Variants. Entries are keyed by board name, so for duplicate names the last board
            // wins.
            foreach (var projboard in project.Boards.Where(b => !b.ContainsFullInfo || b.CompatVersion < ProjectCompatVersion.Variants))
            {
                xjd._UnfittedSuggestionMethods[projboard.Name] = projboard.BomInfo.UnfittedSuggestionMethod;
            }
        }

        private static void WriteBackBoardData(ExtraBoardInfo info, Board board)
        {
            info.BomInfo = new BomInfo(board.BomInfo);
            info.Description = board.Description;
            info.GeneratedNetlist = board.NetList.IsGenerated;

            // The list is cleared before refilling so a repeated save does not append duplicates.
            info.UnprobeableDevices.Clear();
            info.UnprobeableDevices.AddRange(board.UnprobeableDevices);
            info.UnprobeableDevicesSet = board.UnprobeableDevicesSet;

            ReconcileConstantPins(info, board);

            ReconcileDevices(info, board);

            ReconcileBoardConnections(info, board);

            WriteBackSchematics(info, board);
        }

        private static void ReconcileConstantPins(ExtraBoardInfo info, Board board)
        {
            info.ConstantPins.Clear();

            // Only pins with a note are kept, one per pin reference, ordered by device reference
            // and then by pin, so the written list has a fixed order.
            var constantPinNotes = board.ConstantPins
                .Where(cp => !string.IsNullOrEmpty(cp.Note))
                .Distinct(m_constantPinComparer)
                .OrderBy(cp => cp.PinReference.Device.Reference, NumStringComparer.Instance)
                .ThenBy(cp => cp.PinReference.Pin, PinComparer.Instance)
                .Select(cp => new ExtraConstantPinInfo(cp.PinReference.Device.Reference, cp.PinReference.Pin) { Note = cp.Note });

            info.ConstantPins.AddRange(constantPinNotes);
        }

        private static void ReconcileDevices(ExtraBoardInfo info, Board board)
        {
            info.Devices.Clear();

            // Notes from devices, manual devices and PDD connections are merged and sorted by
            // reference. OrderBy is stable, so equal references keep their enumeration order, and
            // duplicates are not removed.
            var deviceNotes = EnumerateDeviceNotes(board)
                .Where(d => !string.IsNullOrEmpty(d.Item2.Note))
                .OrderBy(d => d.Item1, NumStringComparer.Instance)
                .Select(d => new ExtraDeviceInfo(d.Item1) { Note = d.Item2.Note });

            info.Devices.AddRange(deviceNotes);
        }

        /// <summary>
        /// Yields each note holder paired with its reference string, lazily and in the order
        /// devices, manual devices, PDD connections.
        /// </summary>
        private static IEnumerable<(string, INote)> EnumerateDeviceNotes(Board board)
        {
            foreach (var d in board.Devices)
            {
                yield return (d.Reference, d);
            }

            foreach (var d in board.ManualDevices)
            {
                yield return (d.Reference, d);
            }

            foreach (var d in board.PDDConnections)
            {
                yield return (d.Reference.Reference, d);
            }
        }

        private static void ReconcileBoardConnections(ExtraBoardInfo info, Board board)
        {
            info.Connections.Clear();
            // Only intra-board connections are written here; inter-board ones go to the
            // project-level list.
            ReconcileConnections(info.Connections, board.IntraBoardConnections);
        }

        private static void WriteBackInterBoardConnections(this MelmeliaProject xjd, Project project)
        {
            xjd.Connections.Clear();

            // No inter-board cnxns in newer xjds
            if (project.CircuitCompatVersion < ProjectCompatVersion.FullBoardFile)
            {
                // Only projects older than FullBoardFile store inter-board notes; for newer ones
                // the list stays empty.
                ReconcileConnections(xjd.Connections, project.InterBoardConnections);
            }
        }

        /// <summary>
        /// Noted device connections come first, then noted pin connections, each sorted by board
        /// name ignoring case, then reference, then pin. Boards "A" and "a" therefore sort as equal
        /// and fall through to the reference comparison.
        /// </summary>
        private static void ReconcileConnections(List<ExtraConnectionInfo> extraInfo, IEnumerable<IConnectionListItem> connections)
        {
            // Sort order:
            // Connect device notes: From board, from device, to board, to device
            var devConns = connections.OfType<ConnectDevices>().Where(c => !string.IsNullOrEmpty(c.Note))
                           .OrderBy(c => c.DeviceFrom.BoardName, StringComparer.InvariantCultureIgnoreCase)
                           .ThenBy(c => c.DeviceFrom.Reference, NumStringComparer.Instance)
                           .ThenBy(c => c.DeviceTo.BoardName, StringComparer.InvariantCultureIgnoreCase)
                           .ThenBy(c => c.DeviceTo.Reference, NumStringComparer.Instance)
                           .Cast<IConnectionListItem>();

            // Connect pins....
            var pinConns = connections.OfType<ConnectPins>().Where(c => !string.IsNullOrEmpty(c.Note))
                           .OrderBy(c => c.PinFrom.Device.BoardName, StringComparer.InvariantCultureIgnoreCase)
                           .ThenBy(c => c.PinFrom.Device.Reference, NumStringComparer.Instance)
                           .ThenBy(c => c.PinFrom.Pin, PinComparer.Instance)
                           .ThenBy(c => c.PinTo.Device.BoardName, StringComparer.InvariantCultureIgnoreCase)
                           .ThenBy(c => c.PinTo.Device.Reference, NumStringComparer.Instance)
                           .ThenBy(c => c.PinTo.Pin, PinComparer.Instance)
                           .Cast<IConnectionListItem>();

            // Write back the extra info in the same order
            var decoratedConns = from c in devConns.Concat(pinConns)
                                 select new ExtraConnectionInfo(c.GetXjdKey()) { Note = ((INote)c).Note };

            // Entries are appended, so callers clear the list first.
            extraInfo.AddRange(decoratedConns);
        }


        private static void WriteBackSchematics(ExtraBoardInfo info, Board board)
        {
            // The board's project IO is used to translate each schematic path.
            var projectIo = board.Project.Io;

            // Turn the paths into platform-independent paths.
            info.SchematicFiles = new SerializableList<string>(
                from x in board.Schematics
                select x.File.TranslateTo(projectIo).FileName);

            // Written back pdfInformation is filtered so it only includes what's needed for the sub-set of views.
            var pages = from x in board.Schematics
                        where x.Pages.Any()
                        select x.ToPdfInfo();
            // SchematicFiles lists every schematic, but PDF info is written only for schematics
            // with at least one page.
            info.SchematicInfo.PdfInformation = new SerializableList<PdfInfo>(pages);
        }

        public static void RemoveObsoleteHiddenWarnings(this MelmeliaProject xjd, IReadOnlyList<Warning> currentWarnings)
        {
            // Hidden warnings whose ids no longer match a current warning are dropped. For
            // example, hidden {w1, w2} with current {w2, w3} leaves {w2}.
            var currentWarningIds = currentWarnings.Select(w => w.GetUniqueIdentifier()).ToSet();
            xjd.Warnings.HiddenWarnings = xjd.Warnings.HiddenWarnings.Intersect(currentWarningIds).ToSet();
        }

        public static string GetXjdKey(this IConnectionListItem item)
        {
            // Intra-board connections are keyed by endpoints without board names; other items are
            // cast to IConnection and keyed by their full endpoints, so an item that is neither
            // throws InvalidCastException.
            return item.IsIntraBoardCnxn
                ? ExtraConnectionInfo.CreateConnectionReference(item.ConnectFromWithoutBoard, item.ConnectToWithoutBoard)
                : ExtraConnectionInfo.CreateConnectionReference(((IConnection)item).ConnectFrom, ((IConnection)item).ConnectTo);
        }
    }
}
