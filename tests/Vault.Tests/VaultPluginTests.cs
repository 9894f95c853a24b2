using System;
using System.Collections.Generic;
using System.IO;
using DXP;
using Plugins.RevisionAspects.Details.Wpf;
using Sch.Tests;
using VaultExplorer.Common.Interfaces.Services;
using Xunit;

namespace Vault.Tests
{
    public class VaultPluginTests
    {
        /// <summary>A data folder "Released" holding a sub-folder with two files and one file of its own.</summary>
        private static IULB_DataFolder Folder(string name, IULB_DataFolder[] folders, params string[] files)
        {
            return Defaults<IULB_DataFolder>.Create(new Dictionary<string, Func<object[], object>>
            {
                { "GetHRID", a => name },
                { "GetFolderCount", a => folders.Length },
                { "GetFolder", a => folders[(int)a[0]] },
                { "GetFileCount", a => files.Length },
                { "GetFile", a => Defaults<IULB_DataFile>.Create(new Dictionary<string, Func<object[], object>> { { "GetHRID", b => files[(int)a[0]] } }) },
            });
        }

        [Fact]
        public void RevisionDetailsListTheRevisionsReleasedFiles()
        {
            var top = Folder("Released", new[] { Folder("Outputs", new IULB_DataFolder[0], "a.pdf", "b.pdf") }, "c.pdf");
            var list = Defaults<rt_basic.IInterfaceList>.Create(new Dictionary<string, Func<object[], object>> { { "GetCount", a => 1 }, { "Get", a => top } });
            var result = Defaults<IULB_DataFoldersResult>.Create(new Dictionary<string, Func<object[], object>> { { "GetDataFolders", a => list } });
            string askedFor = null;
            var vault = Defaults<IEDMS_Vault>.Create(new Dictionary<string, Func<object[], object>>
            {
                // The vault answers through the callback, as the host does.
                { "GetDataFilesForItemRevision", a => { askedFor = (string)a[0]; ((IEDM_AsyncCallback)a[3]).HandleResult(result); return result; } },
            });
            var revision = Defaults<IULB_ItemRevision>.Create(new Dictionary<string, Func<object[], object>> { { "GetGUID", a => "REV-1" }, { "GetHRID", a => "CMP-001-0001-1" } });

            var viewModel = new DetailsViewModel();
            viewModel.SetState(vault, null, revision);

            Assert.Equal("REV-1", askedFor);
            Assert.Equal(2, viewModel.DataReleased.Count);
            Assert.Equal(3, viewModel.TotalFiles);
            Assert.Equal(Path.Combine("Outputs", "a.pdf"), ((VaultExplorer.Common.Entities.SDK.EdmRecordWrapper)viewModel.DataReleased[0]).Children[0].RelativePath);
            Assert.Equal("Files of CMP-001-0001-1", viewModel.GetSummaryString());
        }

        [Fact]
        public void ExplorerComposesTheDetailsAspect()
        {
            var viewModel = new DetailsViewModel();

            // The explorer's container gives the aspect the explorer's services.
            new ComponentCompositionService(AppDomain.CurrentDomain.BaseDirectory).SatisfyImportsOnce(viewModel);

            var field = typeof(DetailsViewModel).GetField("userInteractionService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.NotNull(field.GetValue(viewModel));
        }
    }
}
