/*
 * Copies data stored in an XJD (a MelmeliaProject) onto an already loaded Project and returns the
 * errors found along the way. ReconcileProjects is the entry point and runs the steps in a fixed
 * order: test lists first, then per-board data, then unfitted-suggestion methods, then inter-board
 * connection notes, then the use-devices flag, the runner config and fault-dictionary resolution.
 * Per board it sets BOM parameters, the description, the netlist flag and unprobeable devices,
 * then copies notes onto constant pins, devices and connections and adds schematics. Notes are
 * matched by key, reference or board name, and items with no match keep their current values.
 */
using JetBrains.Annotations;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.ProjectClasses.Runner;
using INote = MELMELIA.ProjectClasses.INote;
using ManualDevice = MELMELIA.ProjectClasses.ManualDevice;
using System.Collections.Generic;
using System.Linq;
using ExtraBoardInfo = MELMELIA.ProjectClasses.Developer.ExtraBoardInfo;

namespace MELMELIA.XJEase
{
    internal static class ProjectLoadExtensions
    {
        /// <summary>
        /// Reconciles the projects and extracts errors from doing so.
        /// </summary>
        /// <param name="xjd">The XJD.</param>
        /// <param name="project">The project.</param>
        /// <returns>the reconcile errors</returns>
        [NotNull, ItemNotNull]
        public static IEnumerable<Error> ReconcileProjects(
            [NotNull] this MelmeliaProject xjd,
            [NotNull] Project project
        )
        {
            // The list starts null and is passed by ref so ErrorList.Add can supply it; the return
            // turns a still-null result into an empty sequence.
            List<Error> errors = null;

            ReconcileTestLists(xjd, project, ref errors);
            ReconcileBoards(xjd, project);
            // This must run after ReconcileBoards, which replaces board.BomInfo with a new
            // BomParameters; running it earlier would let that replacement discard the method set
            // here.
            ReconcileUnfittedSuggestionMethods(xjd, project);
            ReconcileInterBoardConnections(xjd, project);

            CheckUseDevices(xjd, project);

            project.RunnerConfig = new RunnerConfig(xjd.RunnerInfo);

            // ToList enumerates the resolver's error sequence once, here, so its errors are
            // collected before the method returns.
            List<Error> getNetlistErrors = project.ResolveFaultDictionary().ToList();
            ErrorList.Add(ref errors, getNetlistErrors);

            return errors ?? Enumerable.Empty<Error>();
        }

        private static void ReconcileTestLists(
            [NotNull] MelmeliaProject xjd,
            [NotNull] Project project,
            [CanBeNull] ref List<Error> errors
        )
        {
            // This local may be replaced below, and whatever it holds when the method ends becomes
            // the project's test list.
            MELMELIA.ProjectClasses.Runner.TestListInfo testListInfo = xjd.RunnerInfo.TestListInfo;

            if (project.RecordedCompatVersion < ProjectCompatVersion.NewTestList)
            {
                // if compat version < NewTestList then the project
                // would not have written TestList to the XJD and so..
                // we need to create the tests
                Error error = testListInfo.CheckAgainstRunnerTests(project.TestList);
                // Test-list errors are recorded first, so they come ahead of the validation and
                // fault-dictionary errors in the result.
                ErrorList.Add(ref errors, error);

                // Check that there are not any group name duplicates
                testListInfo = RenameDuplicateGroups(testListInfo);
            }

            // errors about mismatches between testList and runner tests
            ErrorList.Add(ref errors, testListInfo.Validate());
            // The project's test list is rebuilt from the possibly renamed info, replacing
            // whatever test list it held before.
            project.TestList = new TestList(testListInfo);
        }

        /// <summary>
        /// Renames groups in place and returns the same instance. Each repeated name gets the
        /// smallest number from 2 upward that is still unused. For groups "A", "A", "A2": the
        /// second "A" becomes "A2", so the third, now a clash, becomes "A22".
        /// </summary>
        private static TestListInfo RenameDuplicateGroups(TestListInfo testListInfo)
        {
            HashSet<string> addedGroupNames = new HashSet<string>();
            foreach (TestGroupInfo testGroupInfo in testListInfo.Groups)
            {
                if (addedGroupNames.Contains(testGroupInfo.Name))
                {
                    // if already contains the group name, give a new group name...
                    int i = 2;
                    string tempGroupName;
                    // The counter is appended as text, so "Test" tries "Test2", then "Test3", and
                    // so on.
                    while (addedGroupNames.Contains(
                        tempGroupName = testGroupInfo.Name + i
                    ))
                    {
                        i++;
                    }

                    testGroupInfo.Name = tempGroupName;
                    // Generated names are added to the set as well, so a later group cannot reuse
                    // one of them.
                    addedGroupNames.Add(tempGroupName);
                }
                else
                {
                    // Otherwise, the group name is unique so far, so add to hashset.
                    addedGroupNames.Add(testGroupInfo.Name);
                }
            }

            return testListInfo;
        }

        /// <summary>
        /// Reconciles the suggestUnfittedMethods for the boards.
        /// </summary>
        /// <param name="xjd">The XJD.</param>
        /// <param name="project">The project.</param>
        private static void ReconcileUnfittedSuggestionMethods(MelmeliaProject xjd, Project project)
        {
            // A null dictionary means there is nothing to apply, so every board keeps its current
            // method.
            if (xjd._UnfittedSuggestionMethods == null)
            {
                // We are opening an older XJD that doesn't contain the
                // `UnfittedSuggestionMethods`. Therefore, ignore it and leave default methods.
                return;
            }

            foreach (Board board in project.Boards)
            {
                // Boards whose names are not in the dictionary keep their current method.
                if (xjd._UnfittedSuggestionMethods.TryGetValue(board.Name,
                    out SuggestUnfittedMethod suggestUnfittedMethod))
                {
                    board.BomInfo.UnfittedSuggestionMethod = suggestUnfittedMethod;
                }

            }
        }

        private static void ReconcileBoards(
            [NotNull] MelmeliaProject xjd,
            [NotNull] Project project
        )
        {
            // Pairs each board with the stored info found under its name; boards for which that
            // lookup yields null are skipped.
            IEnumerable<(ExtraBoardInfo info, MELMELIA.ProjectClasses.Board board)> boardInfos = project.Boards
                .Select(board => new
                {
                    board,
                    info = xjd._Boards[board.Name],
                })
                .Where(a => a.info != null)
                .Select(a => (a.info, a.board));

            foreach ((ExtraBoardInfo info, MELMELIA.ProjectClasses.Board board) in boardInfos)
            {
                // A new BomParameters is built from the stored BOM info and the board's own Io,
                // replacing the board's previous BomInfo object.
                board.BomInfo = new BomParameters(info.BomInfo, board.Io);
                board.Description = info.Description;
                board.NetList.IsGenerated = info.GeneratedNetlist;
                // AddRange appends to the existing list rather than replacing it.
                board.UnprobeableDevices.AddRange(info.UnprobeableDevices);
                board.UnprobeableDevicesSet = info.UnprobeableDevicesSet;
                
                ReconcileConstantPins(info, board);
                ReconcileDevices(info, board);
                ReconcileBoardConnections(info, board);
                AddSchematics(info, board);
            }
        }

        private static void ReconcileConstantPins(
            [NotNull] ExtraBoardInfo info,
            [NotNull] MELMELIA.ProjectClasses.Board board
        )
        {
            foreach (var pin in board.ConstantPins)
            {
                // Find is a linear search on Key and takes the first match; pins with no match
                // keep their current note.
                ExtraConstantPinInfo constPinInfo = info.ConstantPins.Find(p => p.Key == pin.Key);
                if (constPinInfo != null)
                {
                    pin.Note = constPinInfo.Note;
                }
            }
        }

        private static void ReconcileDevices(
            [NotNull] ExtraBoardInfo info,
            [NotNull] MELMELIA.ProjectClasses.Board board
        )
        {
            foreach (ExtraDeviceInfo deviceInfo in info.Devices)
            {
                // Devices whose reference cannot be resolved on this board are skipped, and their
                // stored note is not applied.
                INote note = FindDeviceNote(board, deviceInfo.Reference);
                if (note != null)
                {
                    note.Note = deviceInfo.Note;
                }
            }
        }

        [CanBeNull]
        private static INote FindDeviceNote(
            [NotNull] MELMELIA.ProjectClasses.Board board,
            [NotNull] string deviceRef
        )
        {
            // The first non-null result wins: the Devices indexer, then a PDD connection, then the
            // first manual device with that reference. The cast gives the ?? chain a common INote
            // type.
            return
                board.Devices[deviceRef]
                ?? board.FindPDDConnection(deviceRef)
                ?? (INote) board.ManualDevices.FirstOrDefault(d => d.Reference == deviceRef);
        }

        private static void ReconcileBoardConnections(
            [NotNull] ExtraBoardInfo info,
            [NotNull] MELMELIA.ProjectClasses.Board board
        )
        {
            ReconcileConnections(info.Connections, board.IntraBoardConnections);
        }

        private static void ReconcileInterBoardConnections(
            [NotNull] MelmeliaProject xjd,
            [NotNull] Project project
        )
        {
            ReconcileConnections(xjd.Connections, project.InterBoardConnections);
        }

        private static void ReconcileConnections(
            [NotNull] List<ExtraConnectionInfo> info,
            [NotNull] IEnumerable<IConnectionListItem> connections
        )
        {
            // Only ConnectPins and ConnectDevices items are matched; other entries in the list are
            // left untouched.
            var realConnections = connections
                .Where(i => i is ConnectPins || i is ConnectDevices);

            foreach (IConnectionListItem connection in realConnections)
            {
                string key = connection.GetXjdKey();
                ProjectClasses.Developer.ExtraConnectionInfo connectInfo = info.Find(c => c.Key == key);

                if (connectInfo != null)
                {
                    // A stored null note is written as an empty string, so the connection's note
                    // is never set to null here.
                    connection.Note = connectInfo.Note ?? "";
                }
            }
        }

        /// <summary>
        /// Sets the project connection list use devices property to true.
        /// </summary>
        /// <param name="xjd">The MelmeliaProject.</param>
        /// <param name="project">The project.</param>
        private static void CheckUseDevices(MelmeliaProject xjd, Project project)
        {
            // The flag is only ever set to true here; if no test device has default drivers, it
            // keeps its previous value.
            if (project.TestDevices.Any(td => td.DefaultDrivers.Any()))
            {
                xjd.AllowUseDevices = true;
            }
        }

        private static void AddSchematics(
            [NotNull] ExtraBoardInfo boardInfo,
            [NotNull] MELMELIA.ProjectClasses.Board board
        )
        {
            foreach (string filename in boardInfo.SchematicFiles)
            {
                var schematicFile = board.Project.Io.CreateFile(
                    filename,
                    MelmeliaFileType.SchematicPdf
                );

                var fileFromBoard = schematicFile.TranslateTo(board.Io);

                // Schematic may have been imported from base, if so it will already
                // exist.
                if (board.Schematics.Any(sch => PathUtils.PathsEqual((string)sch.File, (string)fileFromBoard)))
                {
                    continue;
                }

                SchematicFile newSchematic = new SchematicFile(fileFromBoard);
                // Page data is looked up by the stored filename, not the translated path, because
                // PdfInformation paths are compared against the stored names.
                var pdf = boardInfo.SchematicInfo.PdfInformation.FirstOrDefault(i =>
                    PathUtils.PathsEqual(i.Path, filename));
                if (pdf != null)
                {
                    var pages = pdf.PageRotations.Select(x =>
                        new SchematicPage(x.Page, Int32ToRotation(x.Rotation)));
                    newSchematic.AddPages(pages);
                }

                board.AddSchematic(newSchematic);
            }
        }

        /// <summary>
        /// Any value outside 0 to 3, for example -1 or 4, falls through to the default and becomes
        /// None.
        /// </summary>
        [NotNull]
        internal static SchematicPage.Rotation Int32ToRotation(int value)
        {
            // Stored values 0 to 3 stand for quarter turns. For example, 2 becomes _180.
            switch (value)
            {
                case 0: return SchematicPage.Rotation.None;
                case 1: return SchematicPage.Rotation._90;
                case 2: return SchematicPage.Rotation._180;
                case 3: return SchematicPage.Rotation._270;
            }
            // Return a default.
            return SchematicPage.Rotation.None;
        }
    }
}
