using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using MELMELIA.IO;
using MELMELIA.Odb;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features;
using Xunit;

namespace MelFormats.Tests
{
    public class OdbTests
    {
        private static void WriteJob(TempFolder folder)
        {
            folder.Write("job/matrix/matrix",
@"STEP {
   COL=1
   NAME=pcb
}
LAYER {
   ROW=1
   CONTEXT=BOARD
   TYPE=COMPONENT
   NAME=comp_+_top
   POLARITY=POSITIVE
}
LAYER {
   ROW=2
   CONTEXT=BOARD
   TYPE=SIGNAL
   NAME=top
   POLARITY=POSITIVE
}
");
            folder.Write("job/misc/info", "JOB_NAME=demo\nODB_VERSION_MAJOR=8\nODB_VERSION_MINOR=1\nUNITS=MM\n");
            folder.Write("job/steps/pcb/eda/data",
@"HDR demo
UNITS=MM
LYR top
NET VCC
SNT TOP T 0 0
FID C 0 0
NET GND
SNT TOP T 0 1
FID C 0 1
PKG R0805 1.27 -1 -0.5 1 0.5
PIN 1 S -0.9 0 0 E S
PIN 2 S 0.9 0 0 E S
");
            folder.Write("job/steps/pcb/layers/top/features",
@"UNITS=MM
$0 r500
P 9.1 20 0 P 0 0
P 10.9 20 0 P 0 0
");
            folder.Write("job/steps/pcb/layers/comp_+_top/components",
@"UNITS=MM
CMP 0 10 20 0 N R1 RES
TOP 0 9.1 20 0 N 0 0 R1-1
TOP 1 10.9 20 0 N 1 0 R1-2
");
        }

        [Fact]
        public void ReadsAZippedJob()
        {
            using (var folder = new TempFolder())
            {
                WriteJob(folder);
                using (var zip = new ZipFile())
                {
                    zip.AddDirectory(System.IO.Path.Combine(folder.Path, "job"), "job");
                    zip.Save(System.IO.Path.Combine(folder.Path, "job.zip"));
                }

                using (var project = new OdbProject(ArchiveFactory.Get(new BaseIoContext(folder.Path), "job.zip")))
                {
                    var step = project.GetRootStepAsync().Result;
                    Assert.Equal("pcb", step.Name);
                    Assert.Equal(new[] { "comp_+_top", "top" }, step.Layers.Select(l => l.Name).OrderBy(n => n));

                    var nets = step.GetNetsAsync().Result;
                    Assert.Equal(new[] { "VCC", "GND" }, nets.Select(n => n.Name));

                    var component = step.Layers["comp_+_top"].GetComponentsAsync().Result.Single();
                    Assert.Equal("R1", component.Reference);
                    Assert.Equal("R0805", component.Package.Name);
                    Assert.Equal(new[] { "1", "2" }, component.Pins.Select(p => p.Name));

                    var top = step.Layers["top"];
                    var pads = top.GetFeaturesAsync().Result.OfType<Pad>().ToList();
                    Assert.Equal(2, pads.Count);
                    Assert.Equal(10.9f, pads[1].Centre.X, 3);

                    var gndFeatures = top.GetFeaturesForNetAsync(nets[1]).Result.ToList();
                    Assert.Same(pads[1], gndFeatures.Single().Feature);
                }
            }
        }

        [Fact]
        public void AnOpenRoundedRectangleThermalIsNamedWithItsCornerRadiusAndCorners()
        {
            using (var folder = new TempFolder())
            {
                WriteJob(folder);
                folder.Write("job/steps/pcb/layers/top/features", "UNITS=MM\n$0 rc_tho2000x1000x45x4x100x200xr300x12\nP 9.1 20 0 P 0 0\nP 10.9 20 0 P 0 0\n");
                using (var project = new OdbProject(ArchiveFactory.Get(new BaseIoContext(folder.Path), "job")))
                {
                    var pad = project.GetRootStepAsync().Result.Layers["top"].GetFeaturesAsync().Result.OfType<Pad>().First();
                    Assert.Equal("rc_tho2x1x45x4x0.1x0.2xr0.3x12", pad.Symbol.ToString());
                }
            }
        }

        [Fact]
        public void PackingAJobWithoutStepsFailsInsteadOfWaiting()
        {
            using (var folder = new TempFolder())
            {
                // The root step cannot be loaded: the matrix lists a layer but no step.
                folder.Write("job/matrix/matrix", "LAYER {\n   ROW=1\n   CONTEXT=BOARD\n   TYPE=SIGNAL\n   NAME=top\n   POLARITY=POSITIVE\n}\n");
                folder.Write("job/misc/info", "JOB_NAME=demo\nUNITS=MM\n");
                using (var project = new OdbProject(ArchiveFactory.Get(new BaseIoContext(folder.Path), "job")))
                {
                    var packing = Task.Run(() => project.GetPackEntries(CancellationToken.None).ToList());

                    Assert.Same(packing, Task.WhenAny(packing, Task.Delay(20000)).Result);
                    Assert.Equal("No steps found", Assert.ThrowsAny<OdbException>(() => packing.GetAwaiter().GetResult()).Message);
                }
            }
        }

        [Fact]
        public void PackingAJobTakesTheUserDefinedSymbolsOfALayerWithAShortId()
        {
            using (var folder = new TempFolder())
            {
                WriteJob(folder);
                folder.Write("job/steps/pcb/layers/top/features", "UNITS=MM\nID=2\nF 2\n$0 r500\n$1 pad_a\nP 9.1 20 0 P 0 0\nP 10.9 20 1 P 0 0\n");
                folder.Write("job/symbols/pad_a/features", "UNITS=MM\n$0 r100\nP 0 0 0 P 0 0\n");
                using (var project = new OdbProject(ArchiveFactory.Get(new BaseIoContext(folder.Path), "job")))
                {
                    Assert.Contains(@"symbols\pad_a\features", project.GetPackEntries(CancellationToken.None).Select(e => e.StoredName));
                }
            }
        }
    }
}
