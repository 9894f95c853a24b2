using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.AdvancedSearch.Wpf;
using Plugins.AdvancedSearch.Wpf.ViewModels;
using Plugins.FolderView.Wpf;
using Sch.Tests;
using VaultExplorer.Common.Entities.Common;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Framework;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.NotificationEntities;
using VaultExplorer.Common.Wpf.ViewModels;
using Xunit;

namespace Vault.Tests
{
    /// <summary>The advanced search engine of the explorer's search tab, on the folder view's panes.</summary>
    public class AdvancedSearchEngineTests
    {
        private sealed class FolderViews : IFolderViewPlugin
        {
            public FolderMainViewModel View { get; } = new FolderMainViewModel();

            public IFolderViewMain GetView(string id) => View;
        }

        private sealed class Aspect : IAspectView
        {
            public IULB_ItemRevision Revision { get; private set; }

            public void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision) => Revision = revision;
        }

        private readonly FolderViews folderViews = new FolderViews();
        private readonly PluginsManager pluginsManager = new PluginsManager();
        private readonly IEDMS_Vault vault;
        private readonly GenericSearchViewModel engine;
        private readonly List<ResultsEventArgs> finished = new List<ResultsEventArgs>();

        public AdvancedSearchEngineTests()
        {
            vault = Defaults<IEDMS_Vault>.Create(new Dictionary<string, Func<object[], object>>
            {
                { "GetVaultGUID", a => "V-1" },
                { "CreateFolder", a => Defaults<IULB_Folder>.Create() },
                // The vault holds back aspect A-LIC for licensed users only.
                { "IsFeatureSupported", a => (string)a[0] == "License_A-LIC" },
            });
            // The plug-in's server manager, as the host's EDMS library would give it (it keeps no saved searches here).
            UseServerManager(Defaults<Rt_EDMS.IEDMS_DXPServerManager>.Create());
            pluginsManager.FolderViewPlugin = new[] { folderViews };
            engine = new GenericSearchViewModel("SearchResults_42", null, new QuickSearchViewModel());
            typeof(GenericSearchViewModel).GetField("pluginsManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(engine, pluginsManager);
            engine.OnSatisfyImports();
            engine.OnFinishExecution += (s, e) => finished.Add(e);
            engine.Initialize(vault, null, new VaultExplorer.Common.PluginStateArguments.ViewActionArg { Action = VaultExplorer.Common.PluginStateArguments.ViewAction.GoIn }, false);
        }

        private sealed class Questions : IUserInteractionService
        {
            public List<string> Asked { get; } = new List<string>();

            public void ShowMessage(string message) => Asked.Add(message);

            public bool ConfirmNoYes(string message)
            {
                Asked.Add(message);
                return true;
            }

            public void ShowErrorMessage(string message) => Asked.Add(message);
            public void ShowWarningMessage(string message, string details) => Asked.Add(message);
            public bool SelectFolderSafe(string title, out string folder) => throw new NotSupportedException();
            public bool ConfirmNoYesWithNote(string message, string notePrompt, out string note, int maxNoteLength) => throw new NotSupportedException();
            public void InvokedWithoutPathTooLongException(Action action, bool showError) => action();
        }

        private static void UseServerManager(Rt_EDMS.IEDMS_DXPServerManager manager)
        {
            typeof(DXPServices).GetField("dxpServerManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, manager);
        }

        /// <summary>The workspace (the enterprise vault) keeps the saved searches "resistors" and "Capacitors".</summary>
        private IEDMS_SearchTemplatesService UseSavedSearches(Dictionary<string, Func<object[], object>> answers)
        {
            var saved = new[] { "resistors", "Capacitors" }.Select(name => Defaults<IEDMS_SearchTemplate>.Create(new Dictionary<string, Func<object[], object>> { { "GetGUID", a => "S-" + name }, { "GetHRID", a => name } })).ToArray();
            answers["LoadSearchTemplates"] = a => true;
            answers["GetSearchTemplatesCount"] = a => saved.Length;
            answers["GetSearchTemplates"] = a => saved[(int)a[0]];
            var service = Defaults<IEDMS_SearchTemplatesService>.Create(answers);
            UseServerManager(Defaults<Rt_EDMS.IEDMS_DXPServerManager>.Create(new Dictionary<string, Func<object[], object>> { { "GetEnterpriseVault", a => vault }, { "GetSearchTemplatesService", a => service } }));
            return service;
        }

        [Fact]
        public void SavedSearchesAreListedByNameAndDeletedAfterTheUserConfirms()
        {
            object deleted = null;
            UseSavedSearches(new Dictionary<string, Func<object[], object>> { { "HasPermissionOnTemplate", a => true }, { "DeleteSearchTemplate", a => { deleted = a[0]; return true; } } });
            var questions = new Questions();
            typeof(GenericSearchViewModel).GetField("userInteractionService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(engine, questions);

            engine.InitializeTree();
            Assert.Equal(new[] { "Capacitors", "Generic Search", "resistors" }, engine.SearchTemplates.Select(t => t.Name));

            var resistors = engine.SearchTemplates[2];
            engine.IsActive = true;
            engine.SelectedSearchTemplate = engine.FocusedSearchTemplate = resistors;
            engine.DeleteSearchTemplateCommand.Execute("AC_DELETE");

            Assert.Single(questions.Asked);
            Assert.Same(resistors.Template, deleted);
            Assert.Equal(new[] { "Capacitors", "Generic Search" }, engine.SearchTemplates.Select(t => t.Name));
            Assert.Equal("Capacitors", engine.SelectedSearchTemplate.Name);
        }

        [Fact]
        public void TemplateRightIsAskedOnceASecondAndEachRightApart()
        {
            var asked = new List<int>();
            UseSavedSearches(new Dictionary<string, Func<object[], object>> { { "HasPermissionOnTemplate", a => { asked.Add((int)a[1]); return (int)a[1] == (int)AccessRights.AC_UPDATE; } } });
            engine.InitializeTree();
            engine.IsActive = true;
            engine.FocusedSearchTemplate = engine.SearchTemplates.First(t => t.Name == "Capacitors");

            Assert.True(engine.EditSearchTemplateCommand.CanExecute("AC_UPDATE"));
            Assert.True(engine.EditSearchTemplateCommand.CanExecute("AC_UPDATE"));
            Assert.False(engine.DeleteSearchTemplateCommand.CanExecute("AC_DELETE"));
            Assert.False(engine.EditSearchTemplateCommand.CanExecute("NoSuchRight"));

            Assert.Equal(new[] { (int)AccessRights.AC_UPDATE, (int)AccessRights.AC_DELETE }, asked);
        }

        [Fact]
        public void QuickSearchShowsTheResultsOfTheGenericSearch()
        {
            engine.QuickAccess.SearchText = "capacitor";
            engine.QuickAccess.SearchTextEnteredCommand.Execute(null);

            var details = folderViews.View.FolderDetails;
            var template = (SearchTemplateModel)details.Filter;
            Assert.Equal("capacitor", template.GetFullTextSearchString());
            Assert.Equal("True", template.GetParameter("Nav_ForceRefresh", string.Empty));
            Assert.NotNull(details.Folder);
            var result = finished.Last();
            Assert.Equal("42", result.Id);
            var parameters = (AdvancedSearchParameters)result.Result;
            Assert.EndsWith(": capacitor", parameters.TabName);
            Assert.Contains("Plugin=Search&VaultGUID=V-1", parameters.NavigationUrl);
            Assert.Contains("GenericFilter=capacitor", parameters.NavigationUrl);
        }

        [Fact]
        public void SearchLinkSetsTheFilterAndSearches()
        {
            engine.SetState(vault, new VaultExplorer.Common.PluginStateArguments.NavigationPathArg { Path = "DXP://VaultExplorer:Navigate_URL?Plugin=Search&VaultGUID=V-1&SavedSearchGUID=&GenericFilter=resistor" });

            Assert.Equal("resistor", ((SearchTemplateModel)folderViews.View.FolderDetails.Filter).SearchFilter);
            Assert.Contains("GenericFilter=resistor", engine.GetCurrentUrl());
        }

        [Fact]
        public void RevisionOfTheResultsShowsOnlyTheAspectsTheLicenceAllows()
        {
            var free = new Aspect();
            var licensed = new Aspect();
            pluginsManager.RegisterRevisionAspect(new PluginDescriptor { AspectGUID = "A-FREE" }, () => free);
            pluginsManager.RegisterRevisionAspect(new PluginDescriptor { AspectGUID = "A-LIC" }, () => licensed);
            var revision = Defaults<IULB_ItemRevision>.Create(new Dictionary<string, Func<object[], object>> { { "GetContentTypeGUID", a => "CT-1" } });
            var context = new SearchTemplateModel();
            context.SetParameter("Nav_ParentFolderGUID", "CBD6C510-B4E4-4BEB-8825-A135A0494234");
            engine.InitializeTree();

            NotificationManager.Instance.Publish(new Notification { Type = NotificationTypes.ItemRevision, VaultNotification = new VaultNotification { Vault = vault, Revision = revision, Context = context } });

            var details = folderViews.View.RevisionDetails;
            Assert.Equal(new[] { "A-FREE" }, details.Aspects.Select(a => a.PluginDescriptor.AspectGUID));
            Assert.Same(revision, free.Revision);
            Assert.Null(licensed.Revision);
            Assert.False(details.IsEmptyMessageVisible);
        }
    }
}
