using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Cache;
using Melnotro.VersionControl.DomainServices;
using Melnotro.VersionControl.DomainServices.Background;
using Melnotro.VersionControl.DomainServices.Cache;
using RT_VcsInterfaces;
using Xunit;

namespace Vcs.Tests
{
    /// <summary>
    /// The Version Control server with the Git provider, on a repository made with git.
    /// </summary>
    [Collection("VersionControl")]
    public class VersionControlTests
    {
        private static RT_VCSFileNames.IVcsFileNames Names(params string[] files)
        {
            var names = new VcsFileNames();
            foreach (var file in files)
            {
                names.Add(file);
            }
            return names;
        }

        [Fact]
        public void Status_OfTheProjectDocuments()
        {
            var session = new VcsSession();
            File.AppendAllText(session.PathOf("Board.PcbDoc"), "board 2\n");
            File.WriteAllText(session.PathOf("Notes.txt"), "new\n");
            var projects = session.Resolve<IVcsProjectService>();
            var background = session.Resolve<Melnotro.VersionControl.Contracts.Interfaces.Background.IVcsBackgroundService>();
            foreach (var document in new[] { "Top.SchDoc", "Board.PcbDoc", "Notes.txt" })
            {
                // The status is stored, then its change notification is queued on the WPF
                // dispatcher, which Mono's WindowsBase does not implement.
                try
                {
                    background.GetStatus(session.VcsProject, session.PathOf(document));
                }
                catch (NotImplementedException)
                {
                }
            }

            Assert.Equal("NoModificationStatus", projects.GetFileStatusStringInCurrentProject(session.PathOf("Top.SchDoc")));
            Assert.Equal("ModifiedStatus", projects.GetFileStatusStringInCurrentProject(session.PathOf("Board.PcbDoc")));
            Assert.Equal("NotInVersionControlStatus", projects.GetFileStatusStringInCurrentProject(session.PathOf("Notes.txt")));
        }

        [Fact]
        public void CachedFilesInAFolder_LeaveOutASiblingFolderThatStartsWithItsName()
        {
            var root = Path.Combine(Path.GetTempPath(), "vcs-" + Guid.NewGuid().ToString("N"));
            var cache = new ManagedMemoryCache<VcsProjectMetadata>();
            cache.AddOrUpdate(new VcsProjectMetadata(Path.Combine(root, "Lib", "a.SchLib")));
            cache.AddOrUpdate(new VcsProjectMetadata(Path.Combine(root, "Lib2", "b.SchLib")));
            var background = new VcsBackgroundService(cache, new FileSystemService(), null, null, null);

            var files = background.GetCachedFilesInFolder(Path.Combine(root, "Lib"), true);

            Assert.Equal(new[] { Path.Combine(root, "Lib", "a.SchLib") }, files.Select(f => f.Key));
        }

        [Fact]
        public void Commit_ThroughTheProviderProject()
        {
            var session = new VcsSession();
            File.AppendAllText(session.PathOf("Board.PcbDoc"), "board 2\n");

            session.VcsProject.Commit(Names(session.PathOf("Board.PcbDoc")), "second");

            Assert.StartsWith("second", VcsSession.Git(session.Work, "log -1 --format=%s"));
        }

        [Fact]
        public void Commit_FromTheHostIsRefusedWithoutAnEditorLicence()
        {
            var session = new VcsSession();
            File.AppendAllText(session.PathOf("Board.PcbDoc"), "board 2\n");

            session.Run("VersionControl", "Action=CommitProject|ObjectKind=Project|DocumentPath=" + session.Project);

            Assert.Contains("not licensed", session.Output.ToString());
            Assert.StartsWith("first", VcsSession.Git(session.Work, "log -1 --format=%s"));
        }

        [Fact]
        public void Update_PullsWhatAnotherCloneHasPushed()
        {
            var session = new VcsSession();
            var other = Path.Combine(session.Root, "other");
            VcsSession.Git(session.Root, "clone -q remote.git other");
            VcsSession.Git(other, "config user.email o@example.com");
            VcsSession.Git(other, "config user.name Other");
            File.WriteAllText(Path.Combine(other, "Top.SchDoc"), "sheet 2\n");
            VcsSession.Git(other, "commit -q -am remote");
            VcsSession.Git(other, "push -q origin HEAD");

            // The pull runs under a progress window (WPF), which cannot close under Mono once it is done.
            Assert.ThrowsAny<Exception>(() => session.Run("VersionControl", "Action=UpdateProject|ObjectKind=Project|DocumentPath=" + session.Project));

            Assert.Equal("sheet 2\n", File.ReadAllText(session.PathOf("Top.SchDoc")));
        }

        [Fact]
        public void Revert_DiscardsTheLocalChange()
        {
            var session = new VcsSession();
            File.AppendAllText(session.PathOf("Board.PcbDoc"), "board 2\n");

            session.Resolve<IVcsDocumentCommandHandler>().Revert(session.VcsProject, Names(session.PathOf("Board.PcbDoc")));

            Assert.Equal("board 1\n", File.ReadAllText(session.PathOf("Board.PcbDoc")));
        }

        [Fact]
        public void History_ListsTheRevisionsOfADocument()
        {
            var session = new VcsSession();
            File.AppendAllText(session.PathOf("Board.PcbDoc"), "board 2\n");
            VcsSession.Git(session.Work, "commit -q -am second");
            var file = session.PathOf("Board.PcbDoc");

            var revisions = ((IVcsManager)session.Module).GetRevisions(session.VcsProject, file);
            var items = new List<RevisionsHistoryItem>();
            session.Resolve<IRevisionsHistoryService>().FillRevisions(session.VcsProject, file, items);

            Assert.Equal(2, revisions.GetCount());
            Assert.Equal(new[] { "second", "first" }, items.Where(i => !i.IsOpenDocument && !i.IsLastSavedContents).Select(i => i.Comment.Trim()).ToArray());
        }

        [Fact]
        public void Compare_ExtractsBothRevisionsAndCallsTheTextDiff()
        {
            var session = new VcsSession();
            File.AppendAllText(session.PathOf("Readme.txt"), "two\n");
            VcsSession.Git(session.Work, "commit -q -am two");
            VcsSession.Git(session.Work, "push -q origin HEAD");
            var file = session.PathOf("Readme.txt");
            ((IVcsManager)session.Module).GetRevisions(session.VcsProject, file);
            var items = new List<RevisionsHistoryItem>();
            var history = session.Resolve<IRevisionsHistoryService>();
            history.FillRevisions(session.VcsProject, file, items);
            var revisions = items.Where(i => !i.IsOpenDocument && !i.IsLastSavedContents).ToList();

            // The native text-diff of the host (TextDiff.dll) is not here: the call to it is reached.
            var error = Assert.ThrowsAny<Exception>(() => history.Compare(session.VcsProject, revisions[1], revisions[0], false));

            Assert.IsType<DllNotFoundException>(error);
            var comparer = session.Resolve<IHistoryComparerService>();
            Assert.Equal("one\n", File.ReadAllText(comparer.GetRevisionFileName(revisions[1].Revision, file)));
            Assert.Equal("one\ntwo\n", File.ReadAllText(comparer.GetRevisionFileName(revisions[0].Revision, file)));
        }

        [Fact]
        public void Revision_IsExtractedAgainOverAnEditedLongerCopy()
        {
            var session = new VcsSession();
            var file = session.PathOf("Readme.txt");
            var head = VcsSession.Git(session.Work, "rev-parse HEAD").Trim();
            var comparer = session.Resolve<IHistoryComparerService>();
            var revision = comparer.GetRevisionFileName(session.VcsProject, head, file);
            File.AppendAllText(revision, "edited in the opened revision\n");

            Assert.Equal(revision, comparer.GetRevisionFileName(session.VcsProject, head, file));

            Assert.Equal("one\n", File.ReadAllText(revision));
        }

        [Fact]
        public void Credentials_KeepAPasswordWithAccentedLetters()
        {
            var session = new VcsSession();
            var credentials = Melnotro.Vcs.Git.Contracts.IoC.Container.Resolve<Melnotro.Vcs.Git.Services.ICredentialsService>();
            var address = "https://example.com/" + Guid.NewGuid().ToString("N") + ".git";
            var auth = new AuthSettings { BasicSettings = new BasicAuthSettings { UserName = "tester", Password = credentials.CreateSecureString("Prüfung-é") } };

            Assert.True(credentials.SaveAuth(address, auth));

            Assert.Equal("Prüfung-é", credentials.UnsecureSecureString(credentials.GetAuth(address).BasicSettings.Password));
        }

        [Fact]
        public void StoredCredentials_OfAnotherTypeReadAsNoSettings()
        {
            var session = new VcsSession();
            var serialization = Melnotro.Vcs.Git.Contracts.IoC.Container.Resolve<Melnotro.Vcs.Git.Contracts.Interfaces.Services.ISerializationService<byte[]>>();
            var stored = serialization.Serialize(new List<string> { "tester" });

            Assert.Null(serialization.Deserialize<AuthSettings>(stored));
        }

        [Fact]
        public void CompareWithHead_OpensTheHeadRevisionOfTheFocusedSheetInTheSchematicEditor()
        {
            var session = new VcsSession();
            var sheet = session.PathOf("Top.SchDoc");
            File.WriteAllText(sheet, "Component;R1;RES;2;2\n");
            session.Host.OpenDocument("SCH", sheet);
            var started = session.Output.ToString().Length;

            session.Run("VersionControl", "Action=CompareWithHead|ObjectKind=Document");

            var editor = session.Host.GetServerModuleByName("SCH");
            var opened = Enumerable.Range(0, editor.GetDocumentCount()).Select(i => editor.GetDocuments(i).GetFileName()).ToList();
            var head = Assert.Single(opened, f => f != sheet);
            Assert.Equal("sheet 1\n", File.ReadAllText(head));
            var output = session.Output.ToString().Substring(started);
            Assert.Contains("[difference] only in Top.SchDoc: Component;R1;RES;2;2", output);
            Assert.DoesNotContain("[error]", output);
        }
    }
}
