/*
 * Brings a Project in line with the data of a MelmeliaProject: the test list, board BOM files, the
 * use-devices flag and the fault dictionary. ReconcileProjects runs these steps in that order and
 * merges their errors into one sequence. ResolveFaultDictionary can also be called on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.Errors;

namespace MELMELIA.XJEase
{
    public static class MelmeliaProjectExtensions
    {
        internal static IEnumerable<Error> ReconcileProjects(this MelmeliaProject xjd, Project project)
        {
            // errors stays null unless ErrorList.Add fills it, and a null result is returned as an
            // empty sequence.
            List<Error> errors = null;
            ReconcileTestLists(xjd, project, ref errors);
            ReconcileBoards(xjd, project);
            CheckUseDevices(xjd, project);
            var faultDictErrors = xjd.ResolveFaultDictionary(project).ToList();
            ErrorList.Add(ref errors, faultDictErrors);
            return errors ?? Enumerable.Empty<Error>();
        }

        private static void ReconcileTestLists(MelmeliaProject xjd, Project project, ref List<Error> errors)
        {
            var xjdTestListInfo = xjd.RunnerInfo.TestListInfo;
            // Projects recorded with a version older than test-list support are checked against
            // their runner tests. Their duplicate group names are also made unique before
            // validation.
            if (project.RecordedCompatVersion < Compatibility.TestListSupportVersion)
            {
                Error error = xjdTestListInfo.CheckAgainstRunnerTests(project.TestList);
                ErrorList.Add(ref errors, error);
                xjdTestListInfo = RenameDuplicateGroups(xjdTestListInfo);
            }
            IEnumerable<Error> structureErrors = xjdTestListInfo.Validate();
            ErrorList.Add(ref errors, structureErrors);
            // The project's test list is replaced even when validation reported errors.
            project.TestList = new TestList(xjdTestListInfo);
        }

        public static IEnumerable<Error> ResolveFaultDictionary(this MelmeliaProject xjd, Project project)
        {
            // Clears the project's fault-dictionary errors, then resolves every condition of every
            // entry and flattens the errors each one returns.
            project.ClearErrors(ErrorCategory.FaultDictionary);
            var faultEntries = xjd.RunnerInfo.FaultDictionary.FaultEntries;
			var errors = faultEntries.SelectMany(x => x.FaultConditions, (x, c) => c.Resolve(project)).SelectMany(x => x).ToList();
	        return errors;
        }

        private static TestListInfo RenameDuplicateGroups(TestListInfo testListInfo)
        {
            var usedNames = new HashSet<string>();
            foreach (TestGroupInfo group in testListInfo.Groups)
            {
                // Example: groups A, A, A2 become A, A2, A22. The renamed second group takes A2
                // before the third group is seen.
                if (usedNames.Contains(group.Name))
                {
                    // Try group2, group3 etc., until we find something that
                    // doesn't clash with a group that's already in the list.
                    string potentialName;
                    for (int i = 2; ; i++)
                    {
                        potentialName = group.Name + i;
                        if (!usedNames.Contains(potentialName))
                            break;
                    }
                    group.Name = potentialName;
                    usedNames.Add(potentialName);
                }
                else
                    usedNames.Add(group.Name);
            }
            return testListInfo;
        }

        private static void ReconcileBoards(MelmeliaProject xjd, Project project)
        {
            // Boards are matched by name. Boards with no match, or with an empty current BOM path,
            // are left unchanged.
            var oldBoardInfo = from board in project.Boards
                join info in xjd.Boards on board.Name equals info.Name
                where !String.IsNullOrEmpty(info.BomInfo.CurrentBomFileSource?.FilePath)
                select new {board, info};
            foreach (var bi in oldBoardInfo)
                bi.board.BomFile = project.Io.CreateFile(bi.info.BomInfo.CurrentBomFileSource.FilePath, MelmeliaFileType.BomIn);
        }

        private static void CheckUseDevices(MelmeliaProject xjd, Project project)
        {
            // Only ever sets the flag, never clears it.
            if (project.TestDevices.Any(td => td.DefaultDrivers.Any()))
                xjd.AllowUseDevices = true;
        }
    }
}
