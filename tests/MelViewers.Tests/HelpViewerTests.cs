using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;
using MELMELIA.BelriTix;
using MELMELIA.BelriTix.Business;
using MELMELIA.BelriTix.Business.Search;
using MELMELIA.BelriTix.Model;
using MELMELIA.Core.Global;
using MELMELIA.Help;
using Xunit;

namespace MelViewers.Tests
{
    public partial class HelpViewerTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "belritix-" + Guid.NewGuid().ToString("N"));

        public HelpViewerTests()
        {
            System.IO.Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// A help archive as the help build makes it: contents, index, pages and the full-text index under ".fulltext/".
        /// </summary>
        private string MakeArchive(string name, string title, string merges, params (string url, string title, string text, string keyword)[] pages)
        {
            var toc = new StringBuilder($"<toc title=\"{title}\"><folder name=\"start\" title=\"Getting started\">");
            foreach (var p in pages.Where(p => p.url.StartsWith("start/")))
                toc.Append($"<doc url=\"{p.url}\" title=\"{p.title}\"/>");
            toc.Append("</folder>");
            foreach (var p in pages.Where(p => !p.url.StartsWith("start/")))
                toc.Append($"<doc url=\"{p.url}\" title=\"{p.title}\"/>");
            toc.Append("</toc>");

            var index = new RAMDirectory();
            var analyzer = new PerFieldAnalyzerWrapper(new SearchAnalyzer(), new System.Collections.Generic.Dictionary<string, Analyzer> { ["index_literal"] = new LiteralIndexAnalyzer() });
            using (var writer = new IndexWriter(index, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
            {
                foreach (var p in pages)
                {
                    writer.AddDocument(new Document
                    {
                        new StringField("url", p.url, Field.Store.YES),
                        new TextField("title", p.title, Field.Store.YES),
                        new TextField("contents", p.text, Field.Store.NO),
                        new TextField("index", p.keyword, Field.Store.NO),
                        new TextField("index_literal", p.keyword, Field.Store.NO),
                    });
                }
            }

            var path = Path.Combine(m_dir, name);
            using (var zip = new ZipFile())
            {
                zip.AddEntry("toc.xml", toc.ToString());
                zip.AddEntry("index.xml", "<index/>");
                zip.AddEntry("merges.txt", merges);
                foreach (var p in pages)
                    zip.AddEntry(p.url, $"<html><head><title>{p.title}</title></head><body>{p.text}</body></html>");
                foreach (var file in index.ListAll())
                {
                    using (var input = index.OpenInput(file, IOContext.DEFAULT))
                    {
                        var bytes = new byte[input.Length];
                        input.ReadBytes(bytes, 0, bytes.Length);
                        zip.AddEntry(".fulltext/" + file, bytes);
                    }
                }
                zip.Save(path);
            }
            return path;
        }

        private (HelpArchiveFactory factory, Config config) OpenHelp(string root)
        {
            var config = new Config { BaseDir = m_dir, Start = new InitialLocation(root) };
            return (new HelpArchiveFactory(f => new HelpArchive(f), config), config);
        }

        [Fact]
        public async Task Help_archive_table_of_contents_lists_folders_and_pages_and_finds_a_page()
        {
            MakeArchive("guide.zip", "User guide", "",
                ("start/intro.htm", "Introduction", "Connect the controller.", "controller"),
                ("ref.htm", "Reference", "All commands.", "commands"));
            var (factory, _) = OpenHelp("guide.zip");

            var toc = new Toc(await factory.Open("guide.zip").Contents, "guide.zip", factory);
            var top = (await toc.GetChildrenAsync(CancellationToken.None)).Cast<ITocItem>().ToList();
            var inFolder = (await top[0].GetChildrenAsync(CancellationToken.None)).Cast<ITocItem>().ToList();

            Assert.Equal("User guide", toc.Title);
            Assert.Equal(new[] { "Getting started", "Reference" }, top.Select(t => t.Text));
            Assert.Equal("Introduction", inFolder.Single().Text);

            // The contents pane locates a page by its address: folder first, then the page.
            var pageUri = BelriTixUri.Make("guide.zip", "start/intro.htm");
            Assert.Equal(pageUri, inFolder.Single().Uri);
            var model = new ContentsModel(toc, new MergedFileCollection("guide.zip"), factory);
            Assert.Equal(new[] { "Getting started", "Introduction" }, (await model.GetPathAsync(pageUri)).Select(n => n.Text));
        }

        private sealed class Request : CefSharp.IRequest
        {
            public string Url { get; set; }
            public CefSharp.TransitionType TransitionType => default;
        }

        private sealed class Callback : CefSharp.ICallback
        {
            public readonly ManualResetEventSlim Continued = new ManualResetEventSlim();
            public void Continue() => Continued.Set();
            public void Cancel() { }
            public void Dispose() { }
        }

        [Fact]
        public void The_help_scheme_serves_pages_out_of_the_archive_and_answers_404_for_missing_ones()
        {
            MakeArchive("guide.zip", "User guide", "", ("start/intro.htm", "Introduction", "Connect the controller.", "controller"));
            var (factory, _) = OpenHelp("guide.zip");

            var page = new HelpSchemeHandler(factory);
            var served = new Callback();
            Assert.Equal(CefSharp.CefReturnValue.ContinueAsync, page.ProcessRequestAsync(new Request { Url = BelriTixUri.Make("guide.zip", "start/intro.htm").ToString() }, served));
            Assert.True(served.Continued.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("text/html", page.MimeType);
            using (var reader = new StreamReader(page.Stream))
                Assert.Contains("Connect the controller.", reader.ReadToEnd());

            var missing = new HelpSchemeHandler(factory);
            var notFound = new Callback();
            missing.ProcessRequestAsync(new Request { Url = BelriTixUri.Make("guide.zip", "nowhere.htm").ToString() }, notFound);
            Assert.True(notFound.Continued.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(404, missing.StatusCode);
        }

        [Fact]
        public async Task Full_text_search_covers_merged_archives_and_maps_hits_to_their_archive()
        {
            MakeArchive("guide.zip", "User guide", "extra.zip\n",
                ("start/intro.htm", "Introduction", "Connecting boards to the controller.", "controller"),
                ("ref.htm", "Reference", "All commands.", "commands"));
            MakeArchive("extra.zip", "Extras", "",
                ("tips.htm", "Tips", "Boards connect faster with short cables.", "cables"));
            var (factory, config) = OpenHelp("guide.zip");

            using (var search = new SearchQuery(config, factory, new CleanupManager()))
            {
                // Stemming: "connected" finds "Connecting" and "connect".
                var hits = (await search.RunQueryAsync("connected", CancellationToken.None)).ToList();
                Assert.Equal(new[] { "Introduction", "Tips" }, hits.Select(h => h.DocumentTitle).OrderBy(t => t));
                var tips = hits.Single(h => h.DocumentTitle == "Tips");
                Assert.Equal(BelriTixUri.Make("extra.zip", "tips.htm"), tips.Uri);
                Assert.Equal("Extras", tips.FileTitle);

                Assert.Equal("Reference", (await search.RunIndexQueryAsync("commands", CancellationToken.None)).Single().DocumentTitle);
                Assert.Equal(new[] { "commands", "controller" }, await search.FindIndexEntries("co", CancellationToken.None));
            }
        }

        [Fact]
        public async Task Search_over_a_damaged_archive_fails_as_a_search_error()
        {
            File.WriteAllText(Path.Combine(m_dir, "broken.zip"), "not a zip");
            var (factory, config) = OpenHelp("broken.zip");

            using (var search = new SearchQuery(config, factory, new CleanupManager()))
                await Assert.ThrowsAsync<SearchException>(() => search.RunQueryAsync("anything", CancellationToken.None));
        }
    }
}
