/*
 * Fetches revision copies of documents into temporary files and opens two documents side by side
 * for comparison. GetRevisionFileName builds a temporary path and has the project write the
 * revision there through SaveRevision. CompareDocument first resolves each side through
 * GetFileForComparison, which may copy the working file or a local history version into a
 * temporary Compare folder. It then picks a plain text compare or a design-aware difference
 * command from the two document kinds, adding both files to the owning project first in the
 * design-aware case.
 */
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.DomainServices.Properties;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using System.IO;
using DXP;
using NativeMethods = Melnotro.VersionControl.DomainServices.NativeMethods;

namespace Melnotro.VersionControl.DomainServices
{
    public class HistoryComparerService : IHistoryComparerService
    {
        private readonly IClient client;
        private readonly IDXPWorkSpace workSpace;
        private readonly IFileSystemService fileSystemService;
        private readonly IVcsProjectService vcsProjectService;

        public HistoryComparerService(IClient client, IDXPWorkSpace workSpace, IFileSystemService fileSystemService, IVcsProjectService vcsProjectService)
        {
            this.client = client;
            this.workSpace = workSpace;
            this.fileSystemService = fileSystemService;
            this.vcsProjectService = vcsProjectService;

        }

        /// <summary>
        /// Returns the temporary path holding the revision, or an empty string when project is null
        /// or the fetch reports failure.
        /// </summary>
        public string GetRevisionFileName(IVcsProject project, string revision, string fileName)
        {
            if (project == null)
            {
                return string.Empty;
            }

            var revisionFile = GetRevisionFileName(revision, fileName);
            if (!SaveRevision(project, fileName, revision, revisionFile))
            {
                return string.Empty;
            }

            return revisionFile;
        }

        public bool SaveRevision(IVcsProject project, string document, string revision, string fileName)
        {
            // A zero return from GetRevision counts as success; any other value counts as failure.
            return project.GetRevision(document, revision, fileName) == 0;
        }

        public string GetRevisionFileName(string revision, string fileName)
        {
            // For revision 12 of C:\Work\Board.PcbDoc, the result is the Revisions temporary
            // folder joined with "[" + Resource.Label_Revision + " 12] " plus the name
            // fileSystemService.GetFileName gives for the path.
            return Path.Combine(fileSystemService.GetTemporaryFolder(@"Revisions"), "[" + Resource.Label_Revision + " " + revision + "] " + fileSystemService.GetFileName(fileName));
        }

        /// <summary>
        /// A true fileNSaved replaces fileN with a copy of the current working file for that side;
        /// usePCBCopperDifference matters only when both sides are the PCB document kind.
        /// </summary>
        public void CompareDocument(string workingFile, string file1, string file2, bool file1Saved, bool file2Saved, bool usePCBCopperDifference)
        {
            string leftFile = this.GetFileForComparison(workingFile, file1, file1Saved);
            string rightFile = this.GetFileForComparison(workingFile, file2, file2Saved);

            string leftDocument = this.client.GetDocumentKindFromDocumentPath(leftFile);
            string rightDocument = this.client.GetDocumentKindFromDocumentPath(rightFile);

            // A text compare is used when the two kinds differ, or when the shared kind is none of
            // SCH, SCHLIB, PCBLIB or the product's PCB document kind. Only those four kinds reach
            // the difference commands below.
            if (!leftDocument.Equals(rightDocument) || (
                !leftDocument.Equals("SCH") && !leftDocument.Equals(this.client.ProductInfo().GetPCBDocumentKind()) &&
                !leftDocument.Equals("SCHLIB") && !leftDocument.Equals("PCBLIB")))
            {
                NativeMethods.TextCompare(this.client, leftFile, rightFile);
            }
            else
            {
                // Both files are added to the working file's project, when it has one, before they
                // are opened.
                EnsureFileInProject(workingFile, leftFile);
                EnsureFileInProject(workingFile, rightFile);

                IServerDocument leftServerDocument = this.client.OpenDocument(leftDocument, leftFile);
                this.client.ShowDocument(leftServerDocument);
                IServerDocument rightServerDocument = this.client.OpenDocument(rightDocument, rightFile);
                this.client.ShowDocument(rightServerDocument);
                // Copper mode goes to the PCB module; every other matched kind uses the workspace
                // manager's difference command. Both commands receive the two paths as Document1
                // and Document2.
                if (usePCBCopperDifference && leftDocument.Equals(this.client.ProductInfo().GetPCBDocumentKind()))
                {
                    DXP.Utils.MessageRouterSendCommandToModule("PCB:Difference",
                        "Mode=Copper|Document1=" + leftFile + "|Document2=" + rightFile, null);
                }
                else
                {
                    DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:Difference",
                        "Document1=" + leftFile + "|Document2=" + rightFile, null);
                }
            }

            // Runs after either branch, so text and design comparisons alike end with the
            // documents arranged together.
            this.client.DisplayDocsTogetherForCompare();
        }

        /// <summary>
        /// Does nothing when the working file belongs to no project; a file the project already
        /// holds is not added again.
        /// </summary>
        private void EnsureFileInProject(string workingFile, string fileName)
        {
            IDXPProject dxpProject = vcsProjectService.GetDxpProjectOfDocument(workingFile);
            if (dxpProject == null)
            {
                return;
            }

            if (dxpProject.DM_GetDocumentFromPath(fileName) == null)
            {
                dxpProject.DM_AddControlPanel(fileName);
            }

        }

        /// <summary>
        /// Returns the path to compare for one side. When the side is not the saved file and local
        /// history has no info for it, fileName comes back unchanged.
        /// </summary>
        private string GetFileForComparison(string workingFile, string fileName, bool fileSaved)
        {
            string result = string.Empty;

            if (fileSaved)
            {
                // The working file is copied to "[Saved File] name" in the Compare temporary
                // folder, and the comparison opens that copy.
                var savedFile = Path.Combine(this.fileSystemService.GetTemporaryFolder(@"Compare"), "[Saved File] " + this.fileSystemService.GetFileName(workingFile));
                fileSystemService.CopyFile(workingFile, savedFile, true);
                result = savedFile;
            }
            else
            {
                result = fileName;
                var revisionNumber = 0;
                var comment = string.Empty;
                var userName = string.Empty;
                // Local history is queried by the bare file name. On a hit, revisionNumber and
                // comment are filled and that version of the working file is copied to a name such
                // as "[Version 3 comment] name" in the Compare folder.
                if (this.workSpace.DM_LocalHistoryManager().GetInfo(Path.GetFileName(result), ref userName, ref comment, ref revisionNumber))
                {
                    string revisionFile = Path.Combine(this.fileSystemService.GetTemporaryFolder(@"Compare"), string.Format("[Version {0} {1}] {2}", revisionNumber, comment, this.fileSystemService.GetFileName(workingFile)));
                    this.workSpace.DM_LocalHistoryManager().CopyVersion(workingFile, revisionNumber, revisionFile);
                    result = revisionFile;
                }
            }

            return result;
        }
    }
}
