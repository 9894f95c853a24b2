using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using CSharpPlugin;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.PCBLoad.Board.Utils;
using CSharpPlugin.PCBLoad.Board.Utils.Regions;
using CSharpPlugin.PCBLoad.Serialization;
using RT_MBA.Types;
using Xunit;

namespace Mba.Tests
{
    /// <summary>
    /// The multi-board assembly editor (131): its document, save/load and board geometry, through
    /// the editor's own classes (its views need WPF and the native 3D engine).
    /// </summary>
    public class AssemblyDocumentTests
    {
        private static PartDesignData Board(int uid, string id, string title)
        {
            var part = new PartDesignData(uid)
            {
                PartType = TMBAPartType.mpPCBBoard,
                Title = title,
                DesignFileName = title + ".PcbDoc",
                Geometry2D = new Geometry2DAccumulator(),
                Components = new List<MBoardComponent>(),
                BoardRegions = new List<BoardRegion>(),
                C3DVersion = "1",
            };
            part.GetECOProperties().SetSourceUniqueID(id);
            return part;
        }

        private static MatingPair Mate(int id, int partA, int partB)
        {
            return new MatingPair
            {
                MateID = id,
                ItemA = new MatingItem { SuperassemblyUID = partA, ComponentUID = -1, FaceNum = 3 },
                ItemB = new MatingItem { SuperassemblyUID = partB, ComponentUID = -1, FaceNum = 5 },
                Type = MatingPair.MateType.Plane,
                Environment = MatingPair.MateEnvironment.Assembly,
                Settings = new MatingSettings { ZOffset = 2.5 },
            };
        }

        /// <summary>Writes an assembly file with the entries DataModelSerializer.Serialize writes, and loads it back.</summary>
        private static (List<PartDesignData> Parts, MatesCollection Mates, DocumentTreeNode Tree, DocumentSettings Settings) SaveAndLoad(bool versioned, DocumentVersion version = null)
        {
            var file = Path.Combine(Path.GetTempPath(), "mba-" + Guid.NewGuid() + ".MbaDoc");
            var mates = new MatesCollection();
            mates.MatingPairs.Add(Mate(7, 1, 2));
            var tree = new DocumentTreeNode("root", "Assembly", "", "");
            tree.AddChild(new DocumentTreeNode("P1", "Main", "A1", "Main board"));
            try
            {
                using (var archive = ZipFile.Open(file, ZipArchiveMode.Create))
                {
                    var documentSettings = new DocumentSettings { MeasurementSystem = TMBAMeasurementSystem.TMBAMS_Metric };
                    if (versioned)
                        documentSettings.NormalizeVersion();
                    if (version != null)
                        documentSettings.DocumentVersion = version;
                    DocumentSettingsSerializer.Serialize(documentSettings, archive);
                    PartSerializer.Serialize(Board(1, "P1", "Main"), archive);
                    PartSerializer.Serialize(Board(2, "P2", "Daughter"), archive);
                    MatesSerializer.Serialize(mates, archive);
                    TreeSerializer.Serialize(tree, archive);
                }

                DataModelSerializer.Deserialize(null, null, file, out var parts, out var loadedMates, out var loadedTree, out var settings, out var viewConfiguration);
                Assert.Null(viewConfiguration);
                return (parts, loadedMates, loadedTree, settings);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedAssemblyLoadsBackWithItsBoardsMatesAndTree()
        {
            var loaded = SaveAndLoad(true);

            Assert.Equal(new[] { "Daughter", "Main" }, loaded.Parts.Select(p => p.Title).OrderBy(t => t));
            Assert.Equal(TMBAMeasurementSystem.TMBAMS_Metric, loaded.Settings.MeasurementSystem);
            var mate = Assert.Single(loaded.Mates.MatingPairs);
            Assert.Equal(7, mate.MateID);
            Assert.Equal(2, mate.ItemB.SuperassemblyUID);
            Assert.Equal(2.5, mate.Settings.ZOffset);
            Assert.Equal("Main", Assert.Single(loaded.Tree.Children).Name);
        }

        [Fact]
        public void AssemblyOfAnotherFileVersionLoadsWithoutItsMates()
        {
            var loaded = SaveAndLoad(false);

            Assert.Equal(2, loaded.Parts.Count);
            Assert.Empty(loaded.Mates.MatingPairs);
            Assert.Equal(DocumentVersion.Quality.Matched, loaded.Settings.CheckVersion());
        }

        [Fact]
        public void AssemblyOfANewerFileVersionLoadsWithoutItsMates()
        {
            // 3.2 is newer than the current 2.3, though both numbers add up to 5.
            var loaded = SaveAndLoad(false, new DocumentVersion { Version = 3, Subversion = 2 });

            Assert.Equal(2, loaded.Parts.Count);
            Assert.Empty(loaded.Mates.MatingPairs);
            Assert.Equal(DocumentVersion.Quality.Matched, loaded.Settings.CheckVersion());
        }

        [Fact]
        public void BoardsOfANestedAssemblyAreFoundByTheAssemblyId()
        {
            var document = new MBA2DocumentDataModel();
            var main = Board(1, "P1", "Main");
            var nestedA = Board(2, "M1+P7", "Left");
            var nestedB = Board(3, "M1+P8", "Right");
            document.AddSuperAssembly("P1", main);
            document.AddSuperAssembly("M1+P7", nestedA);
            document.AddSuperAssembly("M1+P8", nestedB);

            Assert.Equal(new object[] { nestedA, nestedB }, document.GetRelatedSuperAssemblies("M1"));
            Assert.Equal(new object[] { main }, document.GetRelatedSuperAssemblies("P1"));
            Assert.Same(nestedB, document.GetSuperAssembly(3));
            Assert.Equal("M1+P7", document.GetSuperAssemblyDataModelUniqueID(nestedA));
        }

        [Fact]
        public void BoardGeometryIsCutToItsRegionAndTriangulated()
        {
            List<List<ClipperLib.IntPoint>> Rectangle(long x0, long y0, long x1, long y1) => new List<List<ClipperLib.IntPoint>>
            {
                new List<ClipperLib.IntPoint> { new ClipperLib.IntPoint(x0, y0), new ClipperLib.IntPoint(x1, y0), new ClipperLib.IntPoint(x1, y1), new ClipperLib.IntPoint(x0, y1) }
            };

            var poly = MathUtilities.CorrectBoardGeometryItemByRegion(Rectangle(0, 0, 100, 100), Rectangle(50, -10, 150, 110));

            double area = 0;
            for (var i = 0; i < poly.Indices.Count; i += 3)
            {
                BoardGeometryPointF a = poly.Vertices[poly.Indices[i]], b = poly.Vertices[poly.Indices[i + 1]], c = poly.Vertices[poly.Indices[i + 2]];
                area += Math.Abs((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y)) / 2;
            }
            Assert.Equal(5000, area, 3);
            Assert.All(poly.Vertices, v => Assert.InRange(v.X, 50, 100));
        }

        [Fact]
        public void PointsAreAssignedToTheBoardRegionHoldingThemOrTheNearestOne()
        {
            BoardRegion Square(int uid, int x0)
            {
                var contour = new BoardRegion.BoardRegionContour();
                contour.Points.AddRange(new[] { new BoardPoint(x0, 0, 0), new BoardPoint(x0 + 100, 0, 0), new BoardPoint(x0 + 100, 100, 0), new BoardPoint(x0, 100, 0) });
                return new BoardRegion { InternalUID = uid, Contours = { contour } };
            }

            var helper = new RegionsHelper(new List<BoardRegion> { Square(0, 0), Square(1, 100) });

            Assert.Equal(new[] { 0, 1, 1, -1 }, new[] { helper.GetRegion(50, 50), helper.GetRegion(150, 20), helper.GetRegion(260, 50), helper.GetRegion(260, 50, false) });
        }

        [Fact]
        public void TrackOfABoardWithOneRegionIsTriangulatedInThatRegion()
        {
            var contour = new BoardRegion.BoardRegionContour();
            contour.Points.AddRange(new[] { new BoardPoint(0, 0, 0), new BoardPoint(100, 0, 0), new BoardPoint(100, 100, 0), new BoardPoint(0, 100, 0) });
            var helper = new RegionsHelper(new List<BoardRegion> { new BoardRegion { InternalUID = 4, Contours = { contour } } });
            var track = new BoardGeometryItemPartTrack { PointFrom = new BoardPoint(20, 50, 0), PointTo = new BoardPoint(80, 50, 0), Width = 10 };

            var polys = helper.FindPositiveTrackRegionsContour(track);

            Assert.Equal(new[] { 4 }, polys.Keys);
            Assert.NotEmpty(polys[4].Indices);
            Assert.All(polys[4].Vertices, v => Assert.InRange(v.X, 14, 86));
        }
    }
}
