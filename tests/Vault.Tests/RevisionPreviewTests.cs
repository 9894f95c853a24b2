using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews;
using Xunit;
using static Vault.Tests.Stubs;

namespace Vault.Tests
{
    public class RevisionPreviewTests
    {
        [Fact]
        public void PreviewShowsTheRevisionsCachedFileByItsExtension()
        {
            // The file cache holds the released file under the type's folder, its name's illegal characters percent-encoded.
            var cacheRoot = Path.Combine(Path.GetTempPath(), "preview-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(cacheRoot, "Released", "Parts"));
            File.WriteAllText(Path.Combine(cacheRoot, "Released", "Parts", "CAP%3A100.rtf"), @"{\rtf1\ansi Ceramic capacitor}");
            var parameters = new Dictionary<string, string>();
            var context = Stub<IEDM_AsyncContext>(("GetParameter", a => parameters.TryGetValue((string)a[0], out var v) ? v : (string)a[1]), ("SetParameter", a => { parameters[(string)a[0]] = (string)a[1]; return null; }));
            var vault = Stub<IEDMS_Vault>(("CreateAsyncContext", a => context), ("ItemRevisionByGUID", a => Stub<IULB_ItemRevision>(("GetFolderGUID", b => "F-1"))));
            string askedRevision = null;
            var files = Stub<IEDM_AsyncFileResult>(("GetContext", a => context), ("GetResult", a => Stub<Rt_EDMS.IEDM_FileResult>(("GetSuccess", b => true), ("GetFilePath", b => cacheRoot))));
            var cache = Stub<Rt_EDMS.IEDMS_VaultFileCache>(("GetCachedFilesForItemRevision", a => { askedRevision = (string)a[1]; ((IEDM_AsyncCallback)a[3]).HandleResult(files); return files; }));
            var cacheField = typeof(EDP.Utils).GetField("vaultFileCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var hostCache = cacheField.GetValue(null);
            cacheField.SetValue(null, cache);
            try
            {
                using (var manager = new PreviewManager())
                {
                    manager.SetState(vault, "Parts/CAP:100.rtf", "R-1", TULB_ReleasedFileType.eReleasedFileType_Released);

                    Assert.Equal("R-1", askedRevision);
                    Assert.Equal("Released", parameters["FileType"]);
                    Assert.Equal("F-1", parameters["ParentFolderGUID"]);
                    var text = manager.GetControl().Controls[0].Controls.OfType<UserControl>().Single().Controls.OfType<RichTextBox>().Single();
                    Assert.Contains("Ceramic capacitor", text.Text);
                }
            }
            finally
            {
                cacheField.SetValue(null, hostCache);
                Directory.Delete(cacheRoot, true);
            }
        }

        [Fact]
        public void SymbolPreviewShowsThePinsSelectedInAnotherView()
        {
            // The selection manager reports pins 1 and 3 selected in the footprint view: the symbol painter highlights them.
            string shownPins = null;
            var painter = Stub<Rt_Schematic.IComponentPainterView>(("ShowPinsAsSelected", a => { shownPins = (string)a[0]; return null; }));
            using (var preview = new PreviewSchLib("SCH", null))
            {
                typeof(PreviewSchLib).GetField("componentPainter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(preview, painter);

                typeof(PreviewSchLib).GetMethod("ModelPinSelectionChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(preview, new object[] { null, new VaultExplorer.Common.RevisionAspects.Classes.Args.PinSelectionChangedArgs { SelectedPins = "1,3" } });

                Assert.Equal("1,3", shownPins);
            }
        }
    }
}
