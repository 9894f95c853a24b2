using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.FileDebug;
using MELMELIA.IO;
using MELMELIA.Serialization;
using MELMELIA.Settings;
using MELMELIA.Switches;
using MELMELIA.Threading;
using ProtoBuf;
using Xunit;

namespace MelCore.Tests
{
    public class TestSettings
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    [ProtoContract]
    public class Recorded
    {
        [ProtoMember(1)] public FileLocation Where { get; set; }
        [ProtoMember(2)] public IntValue Value { get; set; }
    }

    public class TestSwitches : SwitchesDefBase
    {
        [SwitchDef(ShortSwitch = "-a", LongSwitch = "--appname")]
        public string AppName { get; set; }

        [SwitchDef(ShortSwitch = "-D")]
        public bool Debug { get; set; }

        [SwitchDef(ShortSwitch = "-f")]
        public IList<string> Files { get; set; }
    }

    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "melcore-" + Guid.NewGuid().ToString("N"));

        public TempFolder() => Directory.CreateDirectory(Path);

        public void Dispose() => Directory.Delete(Path, true);
    }

    [Collection("FileDebugSystem")]
    public class CommonServicesTests
    {
        // A native function that returns a new UTF-8 string, joined to the marshaller as a native import of the program is.
        [DllImport("libc", EntryPoint = "strdup")]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "MELMELIA.Common.UTF8ToUnicode, commoncs")]
        private static extern string CopyUtf8(byte[] text);

        [Fact]
        public void SettingsFileSavesAndLoadsPerVersion()
        {
            using (var temp = new TempFolder())
            {
                var folder = new SettingsStoreContainer(temp.Path).OpenFolder(FolderId.Developer);
                var file = folder.OpenFile<TestSettings>(new SettingsFileId("Layout"));
                file.Save(new TestSettings { Name = "chain", Count = 3 });

                var loaded = folder.OpenFile<TestSettings>(new SettingsFileId("Layout")).Load();

                Assert.Equal("chain", loaded.Name);
                Assert.Equal(3, loaded.Count);
                Assert.True(File.Exists(Path.Combine(temp.Path, "Developer", SettingsFileVersioning.GetThisVersionFilename("Layout"))));
            }
        }

        [Fact]
        public void RuntimeSerializerRoundTripsSurrogateTypes()
        {
            var original = new Recorded
            {
                Where = new FileLocation("main.xje", 12).WithSubLocation(new FileLocation("lib.xje", 4)),
                Value = new IntValue(0x1234, 20)
            };

            var copy = RuntimeSerializer.RoundTrip(original);

            Assert.Equal(original.Where, copy.Where);
            Assert.Equal("lib.xje(4)", copy.Where.SubLocation.ToString());
            Assert.Equal(20u, copy.Value.Width);
            Assert.Equal(0x1234ul, copy.Value.Value);
        }

        [Fact]
        public void BuilderFromTrueHoldsOne()
        {
            IntValueBuilder flag = true;

            Assert.True(flag);
            Assert.Equal(1ul, ((IntValue)flag).Value);
        }

        [Fact]
        public void SwitchesParseIntoProperties()
        {
            var switches = new TestSwitches();
            switches.Parse(new[] { "--appname=Runner", "-D", "-f", "a.log", "-f", "b.log", "project.xjp" });

            Assert.Equal("Runner", switches.AppName);
            Assert.True(switches.Debug);
            Assert.Equal(new[] { "a.log", "b.log" }, switches.Files);
            Assert.Equal(new[] { "project.xjp" }, switches.ExtraArguments);
        }

        [Fact]
        public void SwitchesRejectUnknownAndMissingValues()
        {
            Assert.Throws<CommandLineArgsException>(() => new TestSwitches().Parse(new[] { "-x" }));
            Assert.Throws<CommandLineArgsException>(() => new TestSwitches().Parse(new[] { "-a" }));
        }

        [Fact]
        public void SetHelpersSeeAMissingItemAndRepeatOnEveryPass()
        {
            Assert.False(new[] { 1, 2 }.IsSameSet(new[] { 1, 1 }));
            var repeats = new[] { 1, 2, 1 }.RepeatedItems();
            Assert.Equal(new[] { 1 }, repeats);
            Assert.Equal(new[] { 1 }, repeats);
        }

        [Fact]
        public void CopiesKeepTheirBytes()
        {
            var dest = new MemoryStream();
            StreamExtensions2.CopyTo((Stream)new MemoryStream(new byte[] { 1, 2 }), dest);
            dest.WriteByte(3);
            Assert.Equal(new byte[] { 1, 2, 3 }, dest.ToArray());

            using (var temp = new TempFolder())
            {
                var zip = new MemoryStream();
                using (var z = new Ionic.Zip.ZipFile()) { z.AddEntry("a.txt", "new"); z.Save(zip); }
                var path = Path.Combine(temp.Path, "a.txt");
                File.WriteAllText(path, "old and longer");
                ResourceUtils.UnzipResource(zip.ToArray(), path);
                Assert.Equal("new", File.ReadAllText(path));
            }
        }

        [Fact]
        public void SyncContextDisposesWithWorkStillQueued()
        {
            var context = new SingleThreadSynchronizationContext();
            context.Post(_ => Thread.Sleep(100), null);
            context.Post(_ => { }, null);
            context.Dispose();
        }

        [Fact]
        public void ParsedFileKeepsTheBackslashesOfAWindowsPath()
        {
            var file = MelmeliaFile.Parse(@"(new.bsd,C:\boards\rev2,Device)", null);

            Assert.Equal("new.bsd", file.FileName);
            Assert.Equal(@"C:\boards\rev2", file.FilePath);
        }

        [Fact]
        public void ListsWithoutASettingsFileTakeNewEntries()
        {
            var notes = new MruNoteList();
            notes.Add("Chain check passed");
            var files = new MruFileList();
            files.Add("board.xjb");

            Assert.Equal("Chain check passed", notes[0]);
            Assert.Equal("board.xjb", files[0]);
        }

        [Fact]
        public void ReturnedUtf8StringIsReadAndItsBufferFreed()
        {
            Assert.Equal("Grüße", CopyUtf8(Encoding.UTF8.GetBytes("Grüße\0")));
        }

        [Fact]
        public void EventObserverReportsTheErrorsAlreadyThere()
        {
            var container = new ErrorContainer(new Error($"Chain 1 is broken"));
            var added = new List<Error>();

            new EventErrorAndWarningObserver(container, observer => observer.ErrorAdded += (_, error) => added.Add(error));

            Assert.Equal(new[] { container.Value }, added);
        }

        [Fact]
        public void FileDebugPlaysBackRecordedTimeStamps()
        {
            using (var temp = new TempFolder())
            {
                var io = new BaseIoContext(temp.Path);
                FileDebugSystem.Initialise(io, FileDebugConfig.GetRecording("run.dbg", false));
                ulong recorded = FileDebugSystem.GetTimeStamp();
                FileDebugSystem.Finish();

                FileDebugSystem.Initialise(io, FileDebugConfig.GetPlayback("run.dbg"));
                try
                {
                    Assert.Equal(FDMode.Playback, FileDebugSystem.CurrentMode);
                    Assert.Equal(recorded, FileDebugSystem.GetTimeStamp());
                    Assert.Throws<FileDebugException>(() => FileDebugSystem.GetTimeStamp());
                }
                finally
                {
                    FileDebugSystem.Finish();
                }
            }
        }

        [Fact]
        public void TidyFinishesARecordingStartedBeforeInitialisation()
        {
            using (var temp = new TempFolder())
            {
                FileDebugSystem.Initialise(new BaseIoContext(temp.Path), FileDebugConfig.GetRecording("tidy.dbg", false));
                try
                {
                    Initialisation.FireOnTidy();

                    Assert.Equal(FDMode.Normal, FileDebugSystem.CurrentMode);
                }
                finally
                {
                    FileDebugSystem.Finish();
                }
            }
        }
    }
}
