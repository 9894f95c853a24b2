/*
 * Completes the component types settings view model with its constructor, its factory for the
 * read-only change-type dialog, the public state and events that the view binds to, and
 * SaveChanges. The constructor wires tree drops to the same resort handler used for renames and
 * builds the commands. The factory sets the read-only flag and the preselected guid after
 * construction; the reload reads both later. SaveChanges sends additions, updates and deletions
 * through one provider and then reloads the tree from the server.
 */
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.ComponentSearch.View.Commands;
using Melnotro.Edp.ComponentSearch.View.Licensing;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings;
using Melnotro.Edp.ComponentSearch.View.Utils.Settings;
using Melnotro.Edp.ComponentSearch.View.Views.Settings;
using Melnotro.Edp.Search.Common.Interfaces;
using System;
using System.Linq;
using System.Windows;

using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using static Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings.TemplatesProvider;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public partial class ComponentTypesSettingsViewModel
    {
        /// <summary>
        /// Gets and sets a flag as to whether can update templates or not
        /// </summary>
        public bool CanUpdateTemplates
        {
            get => this.canUpdateTemplates;
            set => this.Set(ref this.canUpdateTemplates, value);
        }
        public CategoryTreeDropHandler CategoryTreeDropHandler { get; set; }
        /// <summary>
        /// Null unless exactly one type is selected. Every single-item command checks this before
        /// acting on it.
        /// </summary>
        public SettingsCategoryViewModel SingleSelectedCategory { get {
                if (SelectedCategories.Count != 1)
                {
                    return null;
                }

                return SelectedCategories.Single();
            } }

        /// <summary>
        /// Gets the flag indicating whether there is a connection or not.
        /// </summary>
        public bool HasConnection
        {
            get => this.hasConnection;
            set => this.Set(ref this.hasConnection, value);
        }

        /// <summary>
        /// Gets the flag indicating whether there is currently an operation performed that requires UI block.
        /// </summary>
        public bool IsLoadingData
        {
            get => this.isLoadingData;
            set => this.Set(ref this.isLoadingData, value);
        }

        /// <summary>
        /// Recomputed on every read by walking the whole tree and the pending deletions.
        /// </summary>
        public bool HasChanges => DataHasBeenChanged();

        /// <summary>
        /// Written by the edit-exit handler from the node's Esc/Enter flag; the node's own flag is
        /// cleared at the same time.
        /// </summary>
        public bool IsEscOrEnterPressed { get; set; }

        public bool IsBeingEdited { get; private set; }
        public bool IsTemplatesAllowed { get; set; }
        public event EventHandler DataChanged;
        public event EventHandler MergeCompleted;
        public event EventHandler ComponentsFromTemplatesUpdated;
        public event Action DialogAcceptRequested;

        public static ComponentTypesSettingsViewModel CreateModelForChangeTypeDialog(IAfsConnectionsProvider connectionsProvider, IComponentSettingsServerInteractionFactory componentSettingsServerInteractionFactory, string currentSelectedTypeGuid)
        {
            // The object initializer runs after the constructor, so InitCommands has already run.
            // The commands read readOnlyMode only when they execute, so they still see true.
            return new ComponentTypesSettingsViewModel(connectionsProvider, componentSettingsServerInteractionFactory) { readOnlyMode = true, initialTypeGuid = currentSelectedTypeGuid };
        }
        
        public ComponentTypesSettingsViewModel(IAfsConnectionsProvider connectionsProvider,
            IComponentSettingsServerInteractionFactory componentSettingsServerInteractionFactory) : base(connectionsProvider, componentSettingsServerInteractionFactory)
        {
            CategoryTreeDropHandler = new CategoryTreeDropHandler();
            // A drop resorts the dropped node among its siblings and raises DataChanged, exactly
            // as a rename does.
            CategoryTreeDropHandler.OnDrop += MoveOrEditHandler;
            this.canUpdateTemplates = FeatureAccessibility.IsMelnotroAfsComponentTemplatesAllowed();
            this.IsTemplatesAllowed = FeatureAccessibility.IsMelnotroAfsComponentTemplatesAllowed();

            InitCommands();
        }

        #region Public Functions

        /// <summary>
        /// Saves all changes in the ComponentCatalog.
        /// </summary>
        public void SaveChanges()
        {
            // Nothing is saved without update rights, even if the user may add or delete.
            if (CanUpdateComponentTypes == false)
            {
                return;
            }

            using (new WaitCursor())
            {
                var provider = GetProvider();

                var addedSaved = SaveAddedTypes(provider);
                var updatedSaved = SaveUpdatedTypes(provider);
                var deletedSaved = SaveDeletedTypes(provider);

                // The server cache is refreshed only when at least one of the three steps sent
                // data without failing.
                if (addedSaved || updatedSaved || deletedSaved)
                {
                    UpdateCategoriesCache(provider);
                }

                // The reload always runs and rebuilds the tree from the server. Because it is
                // async void, SaveChanges returns before the reload finishes.
                ReloadTreeDataAsync();
            }
        }

        #endregion Public Functions
    }
}
