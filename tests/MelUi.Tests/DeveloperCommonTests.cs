using System;
using System.IO;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers;
using MELMELIA.Library;
using Xunit;

namespace MelUi.Tests
{
    public class DeveloperCommonTests
    {
        private sealed class Settings : ILibrarySettings
        {
            public string CompanyPartNumbersPath { get; set; }
            public int? CurrentLibraryBuild { get; set; }
            public string DefaultXJEaseLibraryPath => "";
            public string XJEaseLibraryPath { get; set; }
#pragma warning disable CS0067
            public event EventHandler<(string, string)> XJEaseLibraryPathSet;
#pragma warning restore CS0067
            public bool ShowLibraryFilesInCategories { get; set; }
            public NotifiableUniqueList<XJEaseLibraryMetadata> UserXJEaseLibraries { get; } = new NotifiableUniqueList<XJEaseLibraryMetadata>();
        }

        private static CompanyPartNumbersController ControllerFor(string csv)
        {
            string path = Path.Combine(Path.GetTempPath(), "melui-partnumbers-" + Guid.NewGuid() + ".csv");
            File.WriteAllText(path, csv);
            return new CompanyPartNumbersController(new Settings { CompanyPartNumbersPath = path });
        }

        /// <summary>The Developer's part-number lookup: company numbers become public ones, each once, in file order.</summary>
        [Fact]
        public void CompanyPartNumbersTranslateThroughTheCsvFile()
        {
            var controller = ControllerFor("C1, P1\nC2,P1\nC3,P2\nC4,P3\n");

            var translated = controller.TranslatePartNumbers(new[] { "C3", "C1", "C2" }, out var error).ToList();

            Assert.Null(error);
            Assert.Equal(new[] { "P1", "P2" }, translated);
        }

        /// <summary>One row without exactly two fields spoils the whole file: an error and no translations.</summary>
        [Fact]
        public void CompanyPartNumbersRowWithThreeFieldsIsAnError()
        {
            var controller = ControllerFor("C1,P1\nC2,P2,extra\n");

            var translated = controller.TranslatePartNumbers(new[] { "C1" }, out var error);

            Assert.NotNull(error);
            Assert.Empty(translated);
        }
    }
}

namespace MelUi.Tests
{
    using MELMELIA.DeveloperCommon.BusinessLayer.FileEditors;

    public class XJEaseEditorMarkerTests
    {
        /// <summary>
        /// The XJEase editor's debugger markers: a breakpoint is set once, is redrawn while execution
        /// stops on its line, and goes back to the plain breakpoint when debugging ends.
        /// </summary>
        [Fact]
        public void BreakpointIsRedrawnWhileStoppedOnItsLine()
        {
            var editor = new ScintillaNet.Scintilla();
            editor.Text = "$device\n  x = 1\n  y = 2\n$end\n";
            var markers = new XJEaseEditorScintillaInterface(editor);
            var line = new ScintillaLineNumber(2);

            Assert.True(markers.AddBreakpoint(line));
            Assert.False(markers.AddBreakpoint(line));
            markers.AddExecutionMarker(line);
            Assert.True(markers.ClearDebuggingMarkers());
            Assert.Equal(new[] { line }, markers.BreakpointLineNumbers);
        }
    }
}
