using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;
using MELMELIA.SchematicViewer.BusinessLayer.Search;
using pdftron.PDF;
using Xunit;

namespace MelViewers.Tests
{
    public class SchematicViewerTests
    {
        /// <summary>
        /// A two-page schematic as Melnotro exports it: a "Components" bookmark tree whose entries run
        /// _FindWord(page, "text") to find the device on its page, and a "Nets" tree.
        /// </summary>
        private static PDFDoc MakeSchematic(string creator)
        {
            string Find(int page, string word) => $"<< /S /GoTo /D [4 0 R /Fit] /Next << /S /JavaScript /JS (_FindWord({page}, \"{word}\");) >> >>";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R /Outlines 5 0 R >>",
                "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] >>",
                "<< /Type /Outlines /First 6 0 R /Last 9 0 R >>",
                "<< /Title (Components) /Parent 5 0 R /First 7 0 R /Last 8 0 R /Next 9 0 R >>",
                $"<< /Title (U1) /Parent 6 0 R /Next 8 0 R /A {Find(2, "U1")} >>",
                $"<< /Title (R5) /Parent 6 0 R /Prev 7 0 R /A {Find(1, "R5")} >>",
                "<< /Title (Nets) /Parent 5 0 R /Prev 6 0 R /First 10 0 R /Last 10 0 R >>",
                "<< /Title (TCK) /Parent 9 0 R /First 12 0 R /Last 12 0 R >>",
                $"<< /Creator ({creator}) >>",
                $"<< /Title (U1-3) /Parent 10 0 R /A {Find(2, "TCK_1")} >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            for (var i = 0; i < objects.Length; i++)
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            pdf.Append("trailer\n<< /Root 1 0 R /Info 11 0 R >>\n%%EOF\n");
            return new PDFDoc(new MemoryStream(Encoding.ASCII.GetBytes(pdf.ToString())));
        }

        private sealed class Searcher : IPdfSearcher
        {
            public int NumSearchResults { get; set; }
            public int SearchProgress { get; set; }
            public WordCollection Words { get; } = new WordCollection();
            public BookmarkParseResult BookmarkParseResult => null;
            public MergedPdfInfo MergedPdfInfo => null;
            public bool SelectNextMatch(SearchParameters searchParameters, bool searchUp) => false;
            public void SelectNetlistSearchResult(SearchResult result, bool forceMove) { }
            public void ClearSearchResultHighlights() { }
            public (double width, double height) GetPageDimensions(int pageNum) => (612, 792);
        }

        private static BookmarkParseResult ParseBookmarks(PDFDoc doc)
        {
            using (var parsed = new ManualResetEventSlim())
            using (var parser = new BookmarkParser())
            {
                parser.ParsingFinished += (_, e) => parsed.Set();
                parser.Add(doc);
                Assert.True(parsed.Wait(TimeSpan.FromSeconds(10)));
                return parser.Result;
            }
        }

        [Fact]
        public void Bookmarks_of_a_Melnotro_schematic_map_devices_and_nets_to_their_words_on_the_pages()
        {
            var result = ParseBookmarks(MakeSchematic("Melnotro Designer"));

            Assert.Equal(new[] { ("R5", "R5", 1), ("U1", "U1", 2) }, result.DeviceIDs.Select(d => (d.Label, d.Id, d.Page)).OrderBy(d => d.Label));
            Assert.Equal(new[] { "TCK_1" }, result.NetIDs[new NetDescriptor("", "TCK")]);

            // The viewer's words: the device is found where its bookmark's search word is written.
            var searcher = new Searcher();
            searcher.Words.Add(new SearchResult(2, "U1", new Coordinates(100, 100, 120, 110)));
            searcher.Words.Add(new SearchResult(1, "R5", new Coordinates(10, 10, 20, 20)));
            searcher.Words.Add(new SearchResult(1, "R50", new Coordinates(30, 10, 40, 20)));
            searcher.Words.Add(new SearchResult(2, "TCK_1", new Coordinates(200, 100, 230, 110)));

            var u1 = result.GetDeviceLocations(new DeviceDescriptor("", "U1"), searcher).Single();
            Assert.Equal((2, "U1"), (u1.Page, u1.Text));
            Assert.Equal("R5", result.GetDeviceLocations(new DeviceDescriptor("", "r5"), searcher).Single().Text);
            Assert.Equal(2, result.GetNetLocations(new NetDescriptor("", "TCK"), searcher).Single().Page);
        }

        [Fact]
        public void Bookmarks_of_other_programs_are_not_read()
        {
            var doc = MakeSchematic("Another PDF writer");
            Assert.Equal(PdfCreator.Unknown, doc.GetCreator());
            Assert.False(ParseBookmarks(doc).HasResults);
        }

        [Fact]
        public void Two_annotations_near_one_device_label_are_split_so_the_total_distance_stays_smallest()
        {
            var near = new AnnotationBookmarkAssignment("VCC", new List<FoundBookmark> { new FoundBookmark("R1", 5), new FoundBookmark("R2", 40) });
            var between = new AnnotationBookmarkAssignment("GND", new List<FoundBookmark> { new FoundBookmark("R1", 6), new FoundBookmark("R2", 8) });
            var tooFar = new AnnotationBookmarkAssignment("NC", new List<FoundBookmark> { new FoundBookmark("R1", 60) });

            var assigner = new MelnotroBookmarkLocationAssigner(new List<AnnotationBookmarkAssignment> { near, between, tooFar });
            assigner.ResolveAllConflicts();

            Assert.False(assigner.HasConflicts);
            Assert.Equal(new[] { ("VCC", "R1"), ("GND", "R2") }, assigner.Select(a => (a.AnnotationFunctionString, a.CurrentReference)));
        }

        [Fact]
        public void A_conflict_that_only_a_longer_move_could_solve_is_left_when_the_annotations_have_two_candidates()
        {
            // VCC and GND fight over R1; their other candidate R2 is held by TCK, which has no other, and the only
            // free bookmark (R3) is near none of them.
            var vcc = new AnnotationBookmarkAssignment("VCC", new List<FoundBookmark> { new FoundBookmark("R1", 5), new FoundBookmark("R2", 10) });
            var gnd = new AnnotationBookmarkAssignment("GND", new List<FoundBookmark> { new FoundBookmark("R1", 6), new FoundBookmark("R2", 12) });
            var tck = new AnnotationBookmarkAssignment("TCK", new List<FoundBookmark> { new FoundBookmark("R2", 4) });
            var tdi = new AnnotationBookmarkAssignment("TDI", new List<FoundBookmark> { new FoundBookmark("R4", 5), new FoundBookmark("R3", 45) });

            var assigner = new MelnotroBookmarkLocationAssigner(new List<AnnotationBookmarkAssignment> { vcc, gnd, tck, tdi });
            assigner.ResolveAllConflicts();

            Assert.True(assigner.HasConflicts);
            Assert.Equal(new[] { ("VCC", "R1"), ("GND", "R1"), ("TCK", "R2"), ("TDI", "R4") }, assigner.Select(a => (a.AnnotationFunctionString, a.CurrentReference)));
        }
    }
}
