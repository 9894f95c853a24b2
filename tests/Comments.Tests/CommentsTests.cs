using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Sdk.DxpAppServer.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rt_Comments.Interfaces;
using Sch.Tests;
using Xunit;

namespace Comments.Tests
{
    /// <summary>
    /// Comment threads on a document of the host's project, kept by the workspace server: the
    /// comments plug-in (011) with its data provider (010) in the host stand-in signed in to the server.
    /// </summary>
    public class CommentsTests : IDisposable
    {
        private readonly CommentsHost host = new CommentsHost();

        public void Dispose() => host.Dispose();

        /// <summary>A comment placed on a document, as the host hands it over before it is posted.</summary>
        private static CommentThreadGraphical Placed(string document, string text)
        {
            var thread = CommentThreadGraphical.CreateNew();
            thread.EntityId = CommentsHost.ProjectGuid;
            thread.DocumentUniqueId = document;
            thread.Text = text;
            thread.AreaLeft = 100;
            thread.AreaTop = 200;
            thread.AreaRight = 300;
            thread.AreaBottom = 50;
            return thread;
        }

        private static Task<CommentThread> Post(Plugin plugin, CommentThread placed)
        {
            plugin.Project.OnCreateCommentThread(placed);
            return plugin.Project.CreateCommentThreadAsync(placed);
        }

        [Fact]
        public async Task AddThread_PostsThePlacedCommentAndCachesTheServersThread()
        {
            var plugin = host.Start();
            var changes = new List<NotifyThreadChangedAction>();
            plugin.Project.ThreadChanged += (s, e) => changes.Add(e.Action);
            var placed = Placed("DOC-1", "Check C5");

            var thread = (CommentThreadGraphical)await Post(plugin, placed);

            Assert.Equal("1", thread.Number);
            Assert.Null(plugin.Project.GetCommentThread(placed.Guid));
            Assert.Same(thread, plugin.Project.GetCommentThread(thread.Guid));
            Assert.Equal(new[] { NotifyThreadChangedAction.Add, NotifyThreadChangedAction.Remove, NotifyThreadChangedAction.Add }, changes.ToArray());
            Assert.Equal(("DOC-1", "Check C5", TCommentThreadKind.eThreadKind_Graphical), (thread.DocumentUniqueId, thread.Text, thread.Kind));
            Assert.Equal((100, 200, 300, 50), (thread.AreaLeft, thread.AreaTop, thread.AreaRight, thread.AreaBottom));
            var comment = Assert.Single(thread.Comments);
            Assert.Equal(("Check C5", host.UserOf(host.Ann)), (comment.Text, comment.CreatedByGuid));
            Assert.Equal(("DOC-1", CommentsHost.ProjectGuid), (plugin.Document.DocumentUniqueId, plugin.Project.ProjectInfo.ManagedProjectGUID));
        }

        [Fact]
        public async Task ListThreads_LoadsTheThreadsOfTheProjectsDocuments()
        {
            var first = host.Start();
            await Post(first, Placed("DOC-1", "R1"));
            await Post(first, Placed("DOC-2", "R2"));
            await Post(first, Placed("DOC-X", "on a document outside the project"));

            var project = host.Start().Project;
            var all = await project.GetCommentThreads();
            var second = await project.GetCommentThreads("doc-2");

            Assert.True(project.IsLoaded);
            Assert.Equal(new[] { "R1", "R2" }, all.Select(t => t.Text).OrderBy(t => t));
            Assert.Equal("R2", Assert.Single(second).Text);
        }

        [Fact]
        public async Task StoredDrawingWithoutArea_GivesTheThreadTheDrawingsBounds()
        {
            var placed = Placed("DOC-1", "Check C5");
            placed.AreaLeft = placed.AreaTop = placed.AreaRight = placed.AreaBottom = 0;
            var guid = (await Post(host.Start(), placed)).Guid;
            var stored = ((JArray)host.Server.State["CommentThreads"][CommentsHost.ProjectGuid]).Single(t => (string)t["Guid"] == guid);
            stored["Data"] = (string)stored["Data"] + "|SerializedData=" + "{\"Vertices\":[[{\"X\":0,\"Y\":0},{\"X\":10,\"Y\":5},{\"X\":30,\"Y\":20}]]}";

            var thread = (CommentThreadGraphical)(await host.Start().Project.GetCommentThreads()).Single();

            Assert.Equal((10, 20, 30, 5), (thread.AreaLeft, thread.AreaTop, thread.AreaRight, thread.AreaBottom));
        }

        [Fact]
        public async Task Reply_AddsTheCommentWithItsMentionToTheThread()
        {
            var plugin = host.Start();
            var thread = await Post(plugin, Placed("DOC-1", "Check C5"));
            var bob = host.UserOf(host.SignIn("bob@example.test"));

            await plugin.Project.CreateCommentAsync(thread.Guid, "Done, @bob", new[] { new Mention { MentionGuid = bob, MentionType = AclTrusteeType.User, OperationType = "add" } });

            Assert.Equal(2, plugin.Project.GetCommentThread(thread.Guid).Comments.Count());
            var later = host.Start().Project;
            var reply = (await later.GetCommentThreads()).Single().Comments.Single(c => c.Text == "Done, @bob");
            Assert.Equal(bob, reply.Mentions.Single().MentionGuid);
            Assert.Contains(bob, later.GetUserIDs());
        }

        [Fact]
        public async Task Resolve_KeepsTheStatusAndTheUnresolvedFilterHidesTheThread()
        {
            var plugin = host.Start();
            var thread = await Post(plugin, Placed("DOC-1", "Check C5"));

            thread.Status = CommentThreadStatus.Resolved;
            await plugin.Project.UpdateCommentThreadStatusAsync(thread);

            var later = host.Start().Project;
            Assert.Equal(CommentThreadStatus.Resolved, (await later.GetCommentThreads()).Single().Status);
            later.CommentsFilter.IsFilterEnabled = true;
            Assert.Empty(await later.GetCommentThreads());
        }

        [Fact]
        public async Task Filter_ByUserKeepsTheThreadsOfTheSignedInUser()
        {
            var plugin = host.Start();
            await Post(plugin, Placed("DOC-1", "ann's"));
            DXP.GlobalVars.Client = host.SignIn("bob@example.test");
            await Post(plugin, Placed("DOC-1", "bob's"));
            DXP.GlobalVars.Client = host.Ann;
            var later = host.Start().Project;
            await later.GetCommentThreads();

            later.CommentsFilter.IsFilterEnabled = true;
            Assert.Equal(2, (await later.GetCommentThreads()).Count);
            later.CommentsFilter.UserFrom = UsersFilter.Me;
            Assert.Equal("ann's", (await later.GetCommentThreads()).Single().Text);
        }

        [Fact]
        public async Task FilterSettings_AreKeptOnTheServerAndAppliedOnTheNextStart()
        {
            var project = host.Start().Project;
            await project.GetCommentThreads();

            project.CommentsFilter.UserFrom = UsersFilter.Me;
            project.CommentsFilter.UnresolvedOnly = false;
            project.CommentsFilter.CurrentDocumentOnly = true;
            Assert.NotNull(host.StoredSettings(host.Ann, 3));

            var later = host.Start().Project;
            await later.GetCommentThreads();
            Assert.Equal((UsersFilter.Me, false, true), (later.CommentsFilter.UserFrom, later.CommentsFilter.UnresolvedOnly, later.CommentsFilter.CurrentDocumentOnly));
        }

        [Fact]
        public async Task PushedDeletions_RemoveTheCommentThenTheThreadFromTheLoadedProject()
        {
            var plugin = host.Start();
            var guid = (await Post(plugin, Placed("DOC-1", "Check C5"))).Guid;
            await plugin.Project.CreateCommentAsync(guid, "Done", null);
            await plugin.Project.GetCommentThreads();
            var reply = plugin.Project.GetCommentThread(guid).Comments.Single(c => c.Text == "Done");

            Assert.False(host.Ann.ServerConnection.Push("Vault changed"));
            Assert.True(host.Ann.ServerConnection.Push(Message("CommentDeleted", guid, reply.Guid)));
            Assert.Equal("Check C5", plugin.Project.GetCommentThread(guid).Comments.Single().Text);
            Assert.True(host.Ann.ServerConnection.Push(Message("CommentThreadDeleted", guid, null)));
            Assert.Null(plugin.Project.GetCommentThread(guid));
        }

        private static string Message(string action, string threadGuid, string commentGuid) => new JObject
        {
            ["Action"] = action,
            ["Data"] = new JObject
            {
                ["ProjectGUID"] = CommentsHost.ProjectGuid,
                ["ThreadGUID"] = threadGuid,
                ["ThreadDATE"] = "03/07/2024 14:00:00",
                ["CommentGUID"] = commentGuid,
                ["CommentAUTHOR"] = "bob",
                ["CommentDATE"] = "03/07/2024 14:05:09"
            }
        }.ToString(Formatting.None);

        [Fact]
        public async Task SignedInToNoServer_NothingIsSentOrLoaded()
        {
            DXP.GlobalVars.Client = host.SignIn(null);
            var project = host.Start().Project;

            Assert.Null(await project.CreateCommentThreadAsync(Placed("DOC-1", "Check C5")));
            Assert.Null(await project.GetCommentThreads());
            Assert.False(project.IsLoaded);
            Assert.Null(host.Server.State["CommentThreads"]);
        }
    
        // A comment placed on a document and one clicked there, as the host asks the module's comment service
        // (GetCommentService resolves it from the module's container), with the project current as the module sets it
        // when a document of it is activated: the placed comment comes to the create-thread dialog as a new thread of
        // the project on the document's area, the clicked one's thread to its dialog, an unknown thread to none. The
        // dialogs are WPF: a recording UI service stands in for the comments UI's (012).
        [Fact]
        public async Task HostCommentService_PlacedAndClickedComments_ReachTheirDialogs()
        {
            var plugin = host.Start();
            var posted = await Post(plugin, Placed("DOC-1", "Check C5"));
            var ui = new RecordingUi();
            var builder = new ContainerBuilder();
            builder.RegisterInstance<ICommentUIService>(ui);
#pragma warning disable CS0618
            builder.Update(plugin.Container);
#pragma warning restore CS0618
            plugin.Comments.CurrentProject = plugin.Document.Project;
            var service = plugin.Container.Resolve<ICommentService>();

            service.ShowCreateThreadDialog(PlacedComment("DOC-2", 10, 20, 30, 5), 400, 300);
            service.ShowCommentDialog(posted.Guid, 410, 310);
            service.ShowCommentDialog("unknown", 0, 0);

            Assert.Equal(2, ui.Shown.Count);
            var created = (CommentThreadGraphical)ui.Shown[0].Thread;
            Assert.Equal(("create", 400, 300), (ui.Shown[0].Dialog, ui.Shown[0].X, ui.Shown[0].Y));
            Assert.Equal((CommentsHost.ProjectGuid, "DOC-2", true), (created.EntityId, created.DocumentUniqueId, created.IsNew));
            Assert.Equal((10, 20, 30, 5), (created.AreaLeft, created.AreaTop, created.AreaRight, created.AreaBottom));
            Assert.Equal(("thread", 410, 310), (ui.Shown[1].Dialog, ui.Shown[1].X, ui.Shown[1].Y));
            Assert.Same(posted, ui.Shown[1].Thread);
        }

        [Fact]
        public void UserKeys_ASetFindsAUserByItsGlobalIdInAnyCaseOrWithAnotherTenantId()
        {
            var users = new HashSet<UserIDKey> { new UserIDKey("G1", "T1", "a@x.org") };

            Assert.Contains(new UserIDKey("g1"), users);
            Assert.Contains(new UserIDKey("G1", "T2", null), users);
        }

        private sealed class RecordingUi : ICommentUIService
        {
            public List<(string Dialog, CommentThread Thread, int X, int Y)> Shown { get; } = new List<(string, CommentThread, int, int)>();
            public DXP.ServerPanelForm CreateCommentPanel() => null;
            public void ShowCommentDialog(CommentThread commentThread, int x, int y) => Shown.Add(("thread", commentThread, x, y));
            public void ShowCreateThreadDialog(CommentThread commentThread, int x, int y) => Shown.Add(("create", commentThread, x, y));
            public void ShowNotificationSettingsDialog() { }
            public void MoveActiveDialog(int x, int y) { }
            public void CloseActiveDialog() { }
        }

        /// <summary>The host's comment placed on a document: its document and area (text box alike).</summary>
        private static ICommentThreadGraphical PlacedComment(string document, int left, int top, int right, int bottom)
        {
            var answers = new Dictionary<string, Func<object[], object>> { ["GetDocumentUniqueId"] = _ => document };
            foreach (var box in new[] { "Area", "Text" })
            {
                answers["Get" + box + "Left"] = _ => left;
                answers["Get" + box + "Top"] = _ => top;
                answers["Get" + box + "Right"] = _ => right;
                answers["Get" + box + "Bottom"] = _ => bottom;
            }
            return Defaults<ICommentThreadGraphical>.Create(answers);
        }
    }
}
