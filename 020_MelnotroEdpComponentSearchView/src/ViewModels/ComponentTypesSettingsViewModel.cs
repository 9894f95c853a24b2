/*
 * Backs the component types settings editor: it loads a tree of types from the current server,
 * lets the user add, rename, reorder, nest, delete, merge and retemplate them, and keeps those
 * edits locally until they are saved. ReloadTreeDataAsync gets a provider, reads the user's
 * permissions, loads templates and rebuilds Categories, then subscribes every node's edit events
 * so that a rename or drop resorts the node among its siblings and raises DataChanged. Local edits
 * are found later by walking the tree: new nodes by IsNew, edited ones by IsUpdated, and removed
 * saved nodes are held in DeletedCategories until the save methods pass them to the provider.
 * Merging and template edits instead call the server at once and then patch or reload the tree.
 * Most commands are gated by the permission flags and by the current selection.
 */
using Melnotro.Controls.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Controls.Wpf.Dialogs;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Melnotro.Edp.ComponentSearch.View.Views.Settings;
using Melnotro.Edp.ComponentSearch.View.Commands;
using Melnotro.Edp.ComponentSearch.View.Utils.Settings;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using static Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings.TemplatesProvider;
using Melnotro.Edp.ComponentSearch.View.Licensing;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings;
using System.Text;
using Melnotro.Edp.ComponentSearch.View.Utils;
using DevExpress.Mvvm.Native;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// ViewModel for Component types settings
    /// </summary>
    public partial class ComponentTypesSettingsViewModel : BaseComponentTypesViewModel, IDialogEventsProvider
    {
        #region Private Fields

        /// <summary>
        /// Guid of the type to preselect; set only through CreateModelForChangeTypeDialog. When it
        /// is empty nothing is highlighted, and in read-only mode the "None" entry is selected
        /// instead.
        /// </summary>
        private string initialTypeGuid = string.Empty;
        /// <summary>
        /// Used as both the display name and the edit value of the pseudo-category that read-only
        /// mode puts at the top of the tree.
        /// </summary>
        private static readonly string uncategorizedName = "None";
        /// <summary>
        /// Server feature name that IsNoneCategorySupported asks the current connection about.
        /// </summary>
        private static readonly string noneCategorySupportFeatureName = "NoneCategorySupport";
        private bool canAddComponentTypes;
        private bool canDeleteComponentTypes;
        private bool canUpdateComponentTypes;
        /// <summary>
        /// Set only by CreateModelForChangeTypeDialog, through an object initializer that runs
        /// after the constructor. Code that reads it later (permissions, tree building,
        /// AcceptCommand) therefore sees the final value.
        /// </summary>
        private bool readOnlyMode;
        private string hintText;

        private bool canUpdateTemplates;
        private bool hasConnection;
        private bool isLoadingData;

        public bool CanAddComponentTypes
        {
            get { return canAddComponentTypes; }
            private set { Set(ref canAddComponentTypes, value); }
        }

        public bool CanDeleteComponentTypes
        {
            get { return canDeleteComponentTypes; }
            private set { Set(ref canDeleteComponentTypes, value); }
        }

        public bool CanUpdateComponentTypes
        {
            get { return canUpdateComponentTypes; }
            private set { Set(ref canUpdateComponentTypes, value); }
        }

        public bool ReadOnlyMode
        {
            get { return readOnlyMode; }
            private set { Set(ref readOnlyMode, value); }
        }

        /// <summary>
        /// Gets text hint with reason(s) of why component types setup can't be edited.
        /// The hint is Null when everything is OK(no permission issues).
        /// </summary>
        public string HintText
        {
            get { return hintText; }
            set { Set(ref hintText, value); }
        }

        /// <summary>
        /// Initializes users permissions to one of the component types setup
        /// </summary>
        private void InitUserPermissions(IComponentSettingsServerInteraction provider)
        {
            try
            {
                using (new WaitCursor())
                {
                    // A read-only dialog never queries the server for rights. It disables all
                    // edits and shows no hint, because the user is only choosing a type there.
                    if (readOnlyMode)
                    {
                        CanAddComponentTypes = false;
                        CanUpdateComponentTypes = false;
                        CanDeleteComponentTypes = false;
                        HintText = null;
                        return;
                    }

                    // The hint is built from the same three answers, so the flags and the hint
                    // text always match.
                    provider.CheckCategoriesPermissions(out var canAdd, out var canUpdate, out var canDelete);
                    CanAddComponentTypes = canAdd;
                    CanDeleteComponentTypes = canDelete;
                    CanUpdateComponentTypes = canUpdate;
                    HintText = GetHintText(canAdd, canDelete, canUpdate);
                }
            }
            catch (Exception exception)
            {
                // On failure the three flags keep whatever values they had before this call.
                MessageBox.Show(exception.Message, "Initialization error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Returns null when every right is granted. Otherwise it lists the missing rights in the
        /// order Add, Delete, Edit, each followed by ", ".
        /// </summary>
        private static string GetHintText(bool canAdd, bool canDelete, bool canUpdate)
        {
            if (canAdd && canDelete && canUpdate)
            {
                return null;
            }

            var optionsList = new StringBuilder("You are not allowed to ");
            if (!canAdd)
            {
                optionsList.Append("Add, ");
            }

            if (!canDelete)
            {
                optionsList.Append("Delete, ");
            }

            if (!canUpdate)
            {
                optionsList.Append("Edit, ");
            }

            // The trailing ", " is cut before the suffix is added. For example, with add and
            // update denied the builder holds "You are not allowed to Add, Edit, ", and the result
            // is "You are not allowed to Add, Edit component types".
            return optionsList.Remove(optionsList.Length - 2, 2).Append(" component types").ToString();
        }

        private bool IsNoneCategorySupported()
        {
            // Only an AFS connection can report the feature; any other connection type, or no
            // connection, counts as unsupported.
            if(ConnectionsProvider.GetCurrentServer() is IAfsConnectionInfo afsConnectionInfo)
                return afsConnectionInfo.IsFeatureSupported(noneCategorySupportFeatureName);

            return false;
        }

        /// <summary>
        /// Updates the categories cache on the server.
        /// </summary>
        private void UpdateCategoriesCache(IComponentSettingsServerInteraction provider)
        {
            provider.UpdateCategoriesCache();
        }

        private bool SaveAddedTypes(IComponentSettingsServerInteraction provider)
        {
            try
            {
                // New nodes are collected from the whole tree in pre-order, so a parent comes
                // before its children in the array.
                var addedTypes = GetAddedItems()
                    .Select(SettingsCategoryCreator.CreateSingleLevelTagInfo).ToArray();
                // Returns true only when something was actually sent and the call did not throw.
                // SaveChanges uses this result to decide whether to refresh the server cache.
                if (addedTypes.Any())
                {
                    provider.AddNewCategories(addedTypes);
                    return true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error while adding new types", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return false;
        }

        private bool SaveDeletedTypes(IComponentSettingsServerInteraction provider)
        {
            try
            {
                var deletedTypes = DeletedCategories
                    .Select(SettingsCategoryCreator.CreateSingleLevelTagInfo).ToArray();
                if (deletedTypes.Any())
                {
                    provider.RemoveCategories(deletedTypes);
                    return true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error while deleting types", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return false;
        }

        public bool SaveUpdatedTypes(IComponentSettingsServerInteraction provider)
        {
            try
            {
                var updatedCategories = GetUpdatedItems()
                    .Select(SettingsCategoryCreator.CreateSingleLevelTagInfo).ToArray();

                if (updatedCategories.Any())
                {
                    provider.UpdateCategories(updatedCategories);
                    return true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error while updating types", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return false;
        }

        /// <summary>
        /// Loads Component Types from Active server
        /// </summary>
        public async void ReloadTreeDataAsync()
        {
            // Also updates HasConnection. With no provider nothing is loaded, and the tree keeps
            // its previous contents.
            var provider = CheckConnectionAndReturnProvider();
            if (provider == null)
                return;
            // IsLoadingData is reset in finally, so the UI is unblocked even if a load step
            // throws.
            IsLoadingData = true;
            try
            {
                InitUserPermissions(provider);
                // ConfigureAwait(true) resumes on the captured UI context, so the template and
                // collection updates that follow run on the UI thread.
                InitTemplates(await LoadAvailableTemplatesAsync(provider).ConfigureAwait(true));

                await LoadCategoriesAndBuildTree(provider);
            }
            finally
            {
                IsLoadingData = false;
            }

        }

        private async Task LoadCategoriesAndBuildTree(IComponentSettingsServerInteraction provider)
        {
            // Each server node is given ValidateCategoryTypeName, so renames are checked against
            // the whole tree.
            var serverCategories = (await LoadCategoriesAsync(provider).ConfigureAwait(true))
                .Select(c => SettingsCategoryCreator.CreateServerSubCategory(c, ValidateCategoryTypeName)).ToList();

            // Rebuilding from the server also throws away pending deletions and any unsaved
            // additions or renames. Every reload therefore resets local edits.
            DeletedCategories.Clear();
            Categories.Clear();
            Categories.AddRange(serverCategories);
            // Only the change-type dialog shows a "None" choice, and only when the server supports
            // it. Move(IndexOf, 0) puts it first whatever position Add gave it.
            if (readOnlyMode)
            {
                var noneCategory = new SettingsCategoryViewModel(uncategorizedName, string.Empty, uncategorizedName,
                    string.Empty, ValidateCategoryTypeName, SettingsCategoryCreator.Image,
                    false, new List<string>(), -1);
                if (IsNoneCategorySupported())
                {
                    Categories.Add(noneCategory);
                    Categories.Move(Categories.IndexOf(noneCategory), 0);
                }

                // Preselect "None" only when no type was passed in. Otherwise
                // HighlightComponentCategory selects the passed type.
                if (string.IsNullOrWhiteSpace(initialTypeGuid) && IsNoneCategorySupported())
                {
                    noneCategory.IsSelected = true;
                }
            }

            // Selection has to happen after the tree is rebuilt, because GetItemByGuid searches
            // the new Categories. Handlers are then attached to every loaded node, at any depth.
            HighlightComponentCategory();
            SubscribeAllHandlersRecursive(Categories);
        }

        private void HighlightComponentCategory()
        {
            // Selects the node whose Guid matches initialTypeGuid and also records it in
            // SelectedCategories. An unknown guid selects nothing.
            if (string.IsNullOrEmpty(initialTypeGuid))
            {
                return;
            }

            var comp = GetItemByGuid(initialTypeGuid);
            if (comp != null)
            {
                comp.IsSelected = true;
                SelectedCategories.Add(comp);
            }
        }

        private IComponentSettingsServerInteraction CheckConnectionAndReturnProvider()
        {
            // HasConnection follows whether the base class could produce a provider. The view can
            // bind to it to offer LoginCommand.
            var provider = GetProvider();
            if (provider == null)
            {
                HasConnection = false;
                return null;
            }

            HasConnection = true;
            return provider;
        }

        private async Task<CategoryTagInfo[]> LoadCategoriesAsync(IComponentSettingsServerInteraction provider)
        {
            // A null provider yields an empty array instead of a call. The same rule applies to
            // the templates loader below.
            return provider != null ? await provider.GetAllCategories() : new CategoryTagInfo[0];
        }

        private async Task<IList<TemplateInfo>> LoadAvailableTemplatesAsync(IComponentSettingsServerInteraction provider)
        {
            return provider != null ? await provider.GetAllAvailableTemplatesInfoAsync() : new List<TemplateInfo>();
        }

        /// <summary>
        /// Validates component type value.
        /// </summary>
        private bool ValidateCategoryTypeName(SettingsCategoryViewModel componentTypeValue, out string errorMessage)
        {
            // Used both as the per-node validator and by GetValidNameForCategoryType to probe
            // candidate names. An empty EditValue fails before any duplicate search.
            errorMessage = string.Empty;
            if (string.IsNullOrEmpty(componentTypeValue.EditValue))
            {
                errorMessage = "Component type name can not be empty.";
                return false;
            }

            // The duplicate check spans all levels of the tree, not just siblings, so two types
            // may not share a name anywhere.
            if (EditedComponentTypeNameIsUsed(componentTypeValue, Categories))
            {
                errorMessage = $"{componentTypeValue.EditValue} is duplicated component type name.";
                return false;

            }
            return true;
        }

        /// <summary>
        /// Indicates if component catalog has been changed or not.
        /// </summary>
        /// <returns><see langword="true"/> if component catalog has been changed; otherwise <see langword="false"/></returns>
        private bool DataHasBeenChanged()
        {
            // All three checks walk the tree or the pending deletions on every call. HasChanges
            // calls this each time it is read.
            var hasUpdated = GetUpdatedItems().Any();
            var hasDeleted = DeletedCategories.Any();
            return GetAddedItems().Any() || hasDeleted || hasUpdated;
        }

        private void MoveItemToProperPosition(ObservableCollectionEx<SettingsCategoryViewModel> collection, SettingsCategoryViewModel item)
        {
            // Nothing to do for a node that is not in this collection or is its only member.
            if (!collection.Contains(item) || collection.Count == 1)
            {
                return;
            }

            int itemPosition = collection.IndexOf(item);
            int newPosition;

            // Scans for the first sibling whose Index is higher than the item's, or whose
            // DisplayValue sorts after it under invariant culture. The item itself never matches,
            // since both tests are strictly greater. Example: for [A, C, B] with B at position 2
            // and equal Index values, the scan stops at C (position 1), so Move(2, 1) gives [A, B,
            // C].
            for (newPosition = 0; newPosition < collection.Count; newPosition++)
            {
                if (collection[newPosition].Index > item.Index ||
                    string.Compare(collection[newPosition].DisplayValue, item.DisplayValue, StringComparison.InvariantCulture) > 0)
                {
                    break;
                }
            }

            // Move takes the index after removal, so a slot past the item shifts back by one. If no
            // slot is found, newPosition equals Count and so becomes the last index.
            if (newPosition > itemPosition)
            {
                newPosition--;
            }

            collection.Move(itemPosition, newPosition);
        }

        private void ProcessItemMoveOrRename(ObservableCollectionEx<SettingsCategoryViewModel> containingCollection, SettingsCategoryViewModel item)
        {
            // Every structural change routed through here is both resorted and reported through
            // DataChanged, which is what makes the dialog's change state refresh.
            MoveItemToProperPosition(containingCollection, item);
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Event Handler for CategoryTree Drop. Since the SettingsCategoryViewModel.Index has changed,
        /// this handler resorts all items in the trees.
        /// </summary>
        private void MoveOrEditHandler(object editedItem, EventArgs e)
        {
            if (editedItem is SettingsCategoryViewModel item)
            {
                // The sibling collection is looked up by Id. If the node cannot be found, an empty
                // collection comes back and the move does nothing.
                ObservableCollectionEx<SettingsCategoryViewModel> containingCollection = GetAllItemsAtTheSameLevel(item);
                ProcessItemMoveOrRename(containingCollection, item);
            }
        }

        private void OnCategoryEditModeExit(object item, EventArgs e)
        {
            IsBeingEdited = false;

            if (item is SettingsCategoryViewModel categoryViewModel)
            {
                // Copies the flag and clears it on the node, so the next edit session starts
                // without a stale Esc/Enter result.
                IsEscOrEnterPressed = categoryViewModel.EditFinishedByEscOrEnter;
                categoryViewModel.EditFinishedByEscOrEnter = false;
            }
        }

        private void OnEditModeEnter(object sender, EventArgs e)
        {
            IsBeingEdited = true;
        }

        private void RaiseDataChangedEvent()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SubscribeToAllEvents(SettingsCategoryViewModel category)
        {
            // Attached both to freshly loaded nodes and to nodes created by AddCategory and
            // AddSubCategory, so every node in the tree resorts on rename.
            category.DisplayValueEdited += MoveOrEditHandler;
            category.OnEditModeExit += OnCategoryEditModeExit;
            category.OnValueEditStarted += OnEditModeEnter;
        }

        #endregion Private Handlers

        #region Commands

        public InputBindingCommand AddCommand { get; private set; }
        public InputBindingCommand AddSubtypeCommand { get; private set; }
        public InputBindingCommand RemoveCommand { get; private set; }
        public InputBindingCommand RenameCommand { get; private set; }
        public InputBindingCommand UpCommand { get; private set; }
        public InputBindingCommand DownCommand { get; private set; }
        public InputBindingCommand IndentCommand { get; private set; }
        public InputBindingCommand OutdentCommand { get; private set; }
        public ICommand MergeCommand { get; private set; }
        public InputBindingCommand ImportFromFoldersCommand { get; private set; }
        public ICommand LoginCommand { get; private set; }
        public ICommand AcceptCommand { get; private set; }
        public ICommand EditTemplatesCommand { get; private set; }

        private void InitCommands()
        {
            AddCommand = new InputBindingCommand(
                 AddCategory, () => CanAddComponentTypes, Key.Insert, ModifierKeys.None);
            AddSubtypeCommand = new InputBindingCommand(
                AddSubCategory, CanAddSubType, Key.Insert, ModifierKeys.Control);
            RemoveCommand = new InputBindingCommand(
                RemoveCategory, CanRemove, Key.Delete, ModifierKeys.None);
            RenameCommand = new InputBindingCommand(
                RenameCategory, CanRename, Key.F2, ModifierKeys.None);

            UpCommand = new InputBindingCommand(MoveCategoryUp, CanMoveUp, Key.Up, ModifierKeys.Control);
            DownCommand = new InputBindingCommand(MoveCategoryDown, CanMoveDown, Key.Down, ModifierKeys.Control);
            IndentCommand = new InputBindingCommand(IndentCategory, CanIndent, Key.Right, ModifierKeys.Control);
            OutdentCommand = new InputBindingCommand(OutdentCategory, CanOutDent, Key.Left, ModifierKeys.Control);

            MergeCommand = new SimpleCommand(Merge, CanMerge);
            ImportFromFoldersCommand = new InputBindingCommand(ImportFromFolders, () => CanAddComponentTypes, Key.I, ModifierKeys.Control);

            LoginCommand = new SimpleCommand(LoginCommandExecute);
            // Acceptance is raised only in the read-only change-type dialog. In edit mode the
            // command does nothing.
            AcceptCommand = new SimpleCommand(() =>
            {
                if (readOnlyMode)
                {
                    DialogAcceptRequested?.Invoke();
                }
            });

            EditTemplatesCommand = new InputBindingCommand(EditTemplates, CanEditTemplates, Key.T, ModifierKeys.Control);
        }

        private void LoginCommandExecute()
        {
            var manager = EDP.Utils.GetDXPServerManager();
            // The tree is reloaded only after a successful interactive login, which also refreshes
            // HasConnection and the permissions.
            if (manager != null && manager.LoginWithUI(string.Empty))
            {
                ReloadTreeDataAsync();
            }
        }

		private void ImportFromFolders()
        {
			// The import dialog gets its own view model, built on the same connections provider
			// and provider factory as this one.
			var importViewModel = new ImportFromFoldersViewModel(ConnectionsProvider, ComponentSettingsServerInteractionFactory);
			var control = new ImportFromFoldersControl { DataContext = importViewModel };

			if (DialogContentPresenter.Show(control, "Import from Folders", null, null, null, true, null, null, true, "Import", null, true))
			{
				foreach (var item in importViewModel.SelectedCategories.Cast<SettingsCategoryViewModel>().ToList())
				{
				}
			}
        }

        private void EditTemplates()
        {
            // Only types that already exist on the server are offered, because a template can only
            // point at a saved type's guid.
            var templatesViewModel = new ComponentTypesTemplatesSelectionViewModel(GetAllItemsInFlatList()
                .Where(t => !t.IsNew).ToList());
            if (DialogContentPresenter.Show(new ComponentTypesTemplatesEditor() { DataContext = templatesViewModel }, "Edit templates"))
            {
                using (new WaitCursor())
                {
                    try
                    {
                        // Only templates changed in the dialog are sent. If none changed, the
                        // server is not called and the tree is not reloaded.
                        var changedTemplates = templatesViewModel.ComponentTemplatesCollection.Where(t => t.IsDirty).ToList();
                        if(changedTemplates.Any())
                        {
                            var connection = GetProvider();

                            // The type guid is null when no type is selected for a template.
                            var updatedTemplates = changedTemplates.Select(t =>
                                new TemplateInfo(t.TemplateName, t.TemplateGuid, string.Empty, string.Empty, t.SelectedComponentTypeInfo?.Guid)).ToList();

                            // The server update runs on a worker thread while a modal wait message
                            // is shown. The wording depends on whether existing components are
                            // updated as well.
                            CustomMessageWindow.ShowDialog(
                                    templatesViewModel.UpdateExistingComponents
                                        ? "Please wait while components update is in process"
                                        : "Please wait while changed templates release is in process",
                                    Task.Run(() => 
                                        connection.UpdateComponentTypesForTemplates(updatedTemplates,
                                        templatesViewModel.UpdateExistingComponents)));

                            if (templatesViewModel.UpdateExistingComponents)
                            {
                                ComponentsFromTemplatesUpdated?.Invoke(this, EventArgs.Empty);
                            }

                            // The reload rebuilds the tree from the server, so unsaved local edits
                            // are discarded here too.
                            ReloadTreeDataAsync();
                        }
                    }
                    catch(Exception exception)
                    {
                        MessageBox.ShowError(exception.Message, "Edit component templates types error");
                    }
                }
            }
        }

        private void Merge()
        {

            // With exactly one type selected, that type is merged into a target picked from all
            // other saved types. With several selected, the user picks the target from among the
            // selection itself.
            var isSingleCategoryMode = SelectedCategories.Count == 1 ? true : false;
            var singleSelectedCategory = SelectedCategories.First();

            // In single mode the candidates exclude the selected type and any unsaved types. In
            // multi mode they are exactly the selection, which CanMerge has already checked
            // contains no new types.
            IList<SettingsCategoryViewModel> selectedCategoriesForMerge = (isSingleCategoryMode ? 
                   GetAllItemsInFlatList().Where(c => c != singleSelectedCategory && !c.IsNew)
                   : SelectedCategories).ToList();

            var vm = new MergeComponentTypesViewModel(selectedCategoriesForMerge.ToList(), 
                isSingleCategoryMode ? singleSelectedCategory.DisplayValue : null);

            var control = new ComponentTypesMergeControl { DataContext = vm };

            var helpAttribute = new Melnotro.Controls.Wpf.Extensions.HelpWindowDecorator("UnifiedComponent", null, "SysPrefsForm_ComponentTypes_Merge");
            if (DialogContentPresenter.Show(control, "Merging", null, null, null, true, helpAttribute, null, true, "Merge", null, true))
            {
                using (new WaitCursor())
                {
                    try
                    {
                        // Sources are the single selected type, or in multi mode every selected
                        // type except the chosen target. Example: with A, B and C selected and B
                        // chosen as target, the sources are A and C.
                        List<CategoryTagInfo> sourceMergeCategories = isSingleCategoryMode ?
                             new List<CategoryTagInfo> { SettingsCategoryCreator.CreateSingleLevelTagInfo(singleSelectedCategory) } :
                            selectedCategoriesForMerge.Where(c => c != vm.SelectedCategory && !c.IsNew).Select(SettingsCategoryCreator.CreateSingleLevelTagInfo).ToList();
                        var provider = GetProvider();
                        // The server work runs on a worker thread behind a modal wait message. If
                        // it throws, the catch below reports it and the local tree is left
                        // unchanged.
                        CustomMessageWindow.ShowDialog(
                                "Please wait while merge is in process",
                                Task.Run(() => PerformMerge(
                                    sourceMergeCategories, SettingsCategoryCreator.CreateSingleLevelTagInfo(vm.SelectedCategory), provider)));
                        MergeCompleted?.Invoke(this, EventArgs.Empty);

                        // The server has already merged and deleted the sources. This step only
                        // brings the local tree in line, without reloading.
                        ProcessPostMerge(sourceMergeCategories, selectedCategoriesForMerge, vm.SelectedCategory);

                    }
                    catch (Exception exception)
                    {
                        MessageBox.ShowError(exception.Message, "Merge types error");
                    }
                }
            }

        }

        private async Task PerformMerge(List<CategoryTagInfo> sourceMergeCategories,
            CategoryTagInfo targetCategory, IComponentSettingsServerInteraction provider)
        {
            // Every template attached to any source type is repointed to the target type before
            // the server merge is requested.
            var templateIdsToUpdate = sourceMergeCategories.SelectMany(s => s.TemplatesIds).ToList();
            List<TemplateInfo> templatesArguments = AllTemplatesInfo.Where(t => templateIdsToUpdate.Contains(t.Guid)).ToList();
            templatesArguments.ForEach(t => t.ChangeComponentTypeGuid(targetCategory.Guid));

            // The sources are deleted on the server only after the merge call completes.
            await provider.MergeComponentTypes(sourceMergeCategories, templatesArguments, targetCategory).ConfigureAwait(true);
            provider.RemoveCategories(sourceMergeCategories.ToArray());
        }

        private void ProcessPostMerge(List<CategoryTagInfo> sourceMergeCategories, IList<SettingsCategoryViewModel> categoriesToMerge, 
            SettingsCategoryViewModel targetCategory)
        {
            foreach (var deletedCategoryData in sourceMergeCategories)
            {
                // A source is looked up first among the merge candidates and then anywhere in the
                // tree. A source found in neither place is skipped.
                SettingsCategoryViewModel categoryToMerge = categoriesToMerge.FirstOrDefault(c => c.Guid == deletedCategoryData.Guid)
                    ?? GetItemByGuid(deletedCategoryData.Guid);
                if (categoryToMerge != null)
                {
                    MergeCategoriesInTree(categoryToMerge, targetCategory);
                    // trackDelete is false because the server already removed this type. Adding it
                    // to DeletedCategories would make the next save try to remove it again.
                    RemoveCategoryFromTheTree(categoryToMerge, false);
                    AddNewTemplatesToTargetCategory(targetCategory, categoryToMerge);
                }
            }
        }

        private void AddNewTemplatesToTargetCategory(SettingsCategoryViewModel targetCategory, SettingsCategoryViewModel removedCategory)
        {
            // Templates that were selected on the removed type become selected on the target's
            // matching template entries.
            IEnumerable<string> selectedTemplatesOfRemovedCategory = removedCategory.CategoryTemplatesModel.SelectedTemplates.Select(t => t.Guid);
            foreach (var template in targetCategory.CategoryTemplatesModel.CategoryTemplates.Where(t => selectedTemplatesOfRemovedCategory.Contains(t.Guid)))
            {
                template.IsSelected = true;
            }
        }

        private void MergeCategoriesInTree(SettingsCategoryViewModel sourceCategory, SettingsCategoryViewModel targetCategory)
        {
            //if  source category has subcategories
            // union collections     
            if (sourceCategory.SubCategories.Any())
            {
                // The source's children are appended to the target and reparented. Only the
                // appended children are then resorted among the target's children.
                bool targetHasNoSubcategories = !targetCategory.SubCategories.Any();

                // Marks where the original children end; -1 when the target had none, so every
                // appended child is resorted. Example: with two existing children this is 1, and
                // the children at positions 2 and later are the ones resorted.
                int indexOfLastInTarget = targetHasNoSubcategories ? -1 : targetCategory.SubCategories.IndexOf(targetCategory.SubCategories.Last());
                targetCategory.SubCategories.AddRange(sourceCategory.SubCategories);
                sourceCategory.SubCategories.ForEach(c => c.SetNewParent(targetCategory.Guid));
                sourceCategory.SubCategories.Clear();
                // ToList fixes the set of appended children before resorting starts moving items
                // around in the collection.
                targetCategory.SubCategories.Where(c => targetCategory.SubCategories.IndexOf(c) > indexOfLastInTarget).ToList()
                    .ForEach(c => ProcessItemMoveOrRename(targetCategory.SubCategories, c));
            }
        }

        private void OutdentCategory()
        {
            // Despite its name this is the selected node's current parent. The node is moved to
            // the collection that holds that parent, and takes the parent's own ParentGuid.
            SettingsCategoryViewModel parentOfTheParent = GetItemByGuid(SingleSelectedCategory.ParentGuid);
            ObservableCollectionEx<SettingsCategoryViewModel> parentCollection = GetAllItemsAtTheSameLevel(parentOfTheParent);
            // The node is added to its new collection before it is removed from the old one. The
            // two are different collections, so the captured index stays valid.
            parentCollection.Add(SingleSelectedCategory);
            int currentIndex = parentCollection.IndexOf(SingleSelectedCategory);

            SingleSelectedCategory.SetNewParent(parentOfTheParent.ParentGuid);

            parentOfTheParent.SubCategories.Remove(SingleSelectedCategory);

            SettingsCategoryViewModel currentModel = parentCollection[currentIndex];
            ProcessItemMoveOrRename(parentCollection, parentCollection[currentIndex]);
            currentModel.IsSelected = true;
        }

        private void IndentCategory()
        {
            ObservableCollectionEx<SettingsCategoryViewModel> parentCollection = GetAllItemsAtTheSameLevel(SingleSelectedCategory);
            int currentIndex = parentCollection.IndexOf(SingleSelectedCategory);
            // CanIndent guarantees the node is not last, so the next sibling exists. The node
            // becomes that sibling's child; for example, indenting A in [A, B, C] puts A under B.
            SettingsCategoryViewModel nextSibling = parentCollection[currentIndex + 1];

            nextSibling.SubCategories.Add(SingleSelectedCategory);
            int newIndex = nextSibling.SubCategories.IndexOf(SingleSelectedCategory);

            SingleSelectedCategory.SetNewParent(nextSibling.Guid);

            // Removing from the old collection by index does not shift newIndex, because that
            // index belongs to the sibling's SubCategories.
            parentCollection.RemoveAt(currentIndex);

            SettingsCategoryViewModel currentModel = nextSibling.SubCategories[newIndex];
            ProcessItemMoveOrRename(nextSibling.SubCategories, currentModel);
            currentModel.IsSelected = true;
        }

        private void MoveCategoryDown()
        {
            ObservableCollectionEx<SettingsCategoryViewModel> parentCollection = GetAllItemsAtTheSameLevel(SingleSelectedCategory);
            int currentIndex = parentCollection.IndexOf(SingleSelectedCategory);

            // CanMoveDown and CanMoveUp keep the target index in range. These moves are not
            // resorted, only reported.
            parentCollection.Move(currentIndex, currentIndex + 1);
            RaiseDataChangedEvent();
        }

        private void MoveCategoryUp()
        {
            ObservableCollectionEx<SettingsCategoryViewModel> parentCollection = GetAllItemsAtTheSameLevel(SingleSelectedCategory);
            int currentIndex = parentCollection.IndexOf(SingleSelectedCategory);

            parentCollection.Move(currentIndex, currentIndex - 1);
            RaiseDataChangedEvent();
        }

        private void RemoveCategory()
        {
            if (MessageBox.Show($"Are you sure to delete component type {SingleSelectedCategory.DisplayValue}?",
                "Confirm Delete",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // After the user confirms, the server still decides whether the type may go. A
                // refusal leaves the tree untouched.
                bool allowed = GetProvider().CanDeleteCategory(SettingsCategoryCreator.CreateSingleLevelTagInfo(SingleSelectedCategory));

                if (allowed)
                {
                    RemoveCategoryFromTheTree(SingleSelectedCategory);
                }
                else
                {
                    MessageBox.Show($"Cannot delete {SingleSelectedCategory.DisplayValue} tag. It is being used by revisions.",
                        "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

            }
        }

        private void RemoveCategoryFromTheTree(SettingsCategoryViewModel category, bool trackDelete = true)
        {
            var containingCollection = GetAllItemsAtTheSameLevel(category);
            // Types created locally were never on the server, so they are simply dropped. Saved
            // types are queued for SaveDeletedTypes.
            if (trackDelete && !category.IsNew)
            {
                DeletedCategories.Add(category);
            }

            containingCollection.Remove(category);
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Pending server deletions. Filled by RemoveCategoryFromTheTree, read by SaveDeletedTypes
        /// and DataHasBeenChanged, and cleared on every reload.
        /// </summary>
        private List<SettingsCategoryViewModel> DeletedCategories { get; } = new List<SettingsCategoryViewModel>();

        private void AddSubCategory()
        {
            // The new guid is used as the node's guid and, as a string, as its second constructor
            // argument. The node's parent guid is the selected node's Guid.
            var guid = Guid.NewGuid();

            var newSubCategory = new SettingsCategoryViewModel(GetNewTypeName(), guid.ToString(),
                guid, SingleSelectedCategory.Guid, ValidateCategoryTypeName, SettingsCategoryCreator.Image,
                true, new List<string>());
            SubscribeToAllEvents(newSubCategory);

            SingleSelectedCategory.SubCategories.Add(newSubCategory);
            ProcessItemMoveOrRename(SingleSelectedCategory.SubCategories, newSubCategory);

            // The parent is expanded, then the new node is selected and put into edit mode so the
            // user can type its name at once.
            if (!SingleSelectedCategory.IsExpanded)
            {
                SingleSelectedCategory.IsExpanded = true;
            }

            newSubCategory.IsSelected = true;
            newSubCategory.IsBeingEdited = true;
        }

        private void AddCategory()
        {
            var guid = Guid.NewGuid();
            var newCategory = new SettingsCategoryViewModel(GetNewTypeName(),
                guid.ToString(), guid, string.Empty, ValidateCategoryTypeName, SettingsCategoryCreator.Image,
                true, new List<string>());
            SubscribeToAllEvents(newCategory);

            Categories.Add(newCategory);
            ProcessItemMoveOrRename(Categories, newCategory);
            newCategory.IsSelected = true;
            newCategory.IsBeingEdited = true;
        }

        private void RenameCategory()
        {
            SingleSelectedCategory.IsBeingEdited = true;
        }

        #endregion Basic Commands

        #region CanExecute Predicates

        private bool CanMerge()
        {
            // Merging needs all three rights and at least one selected type, and every selected
            // type must already be saved. The null-conditional makes a null selection count as
            // nothing selected.
            return CanUpdateComponentTypes && CanDeleteComponentTypes && CanAddComponentTypes &&
                   SelectedCategories?.Any() == true && !SelectedCategories.Any(s => s.IsNew);
        }

        private bool CanOutDent()
        {
            return CanUpdateComponentTypes && SingleSelectedCategory != null && !string.IsNullOrEmpty(SingleSelectedCategory.ParentGuid);
        }

        private bool CanIndent()
        {
            // Indent uses the next sibling as the new parent, so the last item at a level cannot
            // be indented.
            return CanUpdateComponentTypes && SingleSelectedCategory != null && !IsLastItem(SingleSelectedCategory);
        }

        private bool CanMoveDown()
        {
            return CanUpdateComponentTypes && SingleSelectedCategory != null && !IsLastItem(SingleSelectedCategory);
        }

        private bool CanMoveUp()
        {
            return CanUpdateComponentTypes && SingleSelectedCategory != null && !IsFirstItem(SingleSelectedCategory);
        }

        private bool CanRename()
        {
            return CanUpdateComponentTypes && SingleSelectedCategory != null;
        }

        private bool CanRemove()
        {
            // Only leaf types can be removed; a type with subtypes must be emptied first.
            return CanDeleteComponentTypes && SingleSelectedCategory != null && !SingleSelectedCategory.SubCategories.Any();
        }

        private bool CanAddSubType()
        {
            return CanAddComponentTypes && SingleSelectedCategory != null;
        }

        private bool CanEditTemplates()
        {
            return CanUpdateComponentTypes;
        }

        #endregion CanExecute Predicates

        #region Helper Methods

        private ObservableCollectionEx<SettingsCategoryViewModel> GetAllItemsAtTheSameLevel(SettingsCategoryViewModel item)
        {
            // Top-level nodes have an empty ParentGuid. Any other node is located by a depth-first
            // search by Id.
            if (string.IsNullOrEmpty(item.ParentGuid))
            {
                return Categories;
            }

            // A node that cannot be found gets a new empty collection. Callers' Remove and Move
            // then change nothing, and IndexOf returns -1.
            return GetAllItemsAtTheSameLevelRecursive(item, Categories) ?? new ObservableCollectionEx<SettingsCategoryViewModel>();
        }

        private ObservableCollectionEx<SettingsCategoryViewModel> GetAllItemsAtTheSameLevelRecursive(SettingsCategoryViewModel item,
            ObservableCollectionEx<SettingsCategoryViewModel> parentCollection)
        {
            // Matches on Id, while GetItemByGuid matches on Guid, so the two lookups use different
            // keys.
            if (parentCollection.Any(child => Equals(child.Id, item.Id)))
            {
                return parentCollection;
            }

            foreach (SettingsCategoryViewModel parent in parentCollection)
            {
                ObservableCollectionEx<SettingsCategoryViewModel> collection = GetAllItemsAtTheSameLevelRecursive(item, parent.SubCategories);
                if (collection != null)
                {
                    return collection;
                }
            }

            return null;
        }

        private IList<SettingsCategoryViewModel> GetAllItemsInFlatList()
        {
            // Pre-order flattening. For example, A with children A1 (which holds A1a) and A2,
            // followed by B, yields A, A1, A1a, A2, B.
            List<SettingsCategoryViewModel> resultList = new List<SettingsCategoryViewModel>();

            foreach (var item in Categories)
            {
                resultList.Add(item);
                FillAllChildItemsRecursive(item);
            }

            return resultList;

            void FillAllChildItemsRecursive(SettingsCategoryViewModel parentItem)
            {
                foreach (var childItem in parentItem.SubCategories)
                {
                    resultList.Add(childItem);
                    FillAllChildItemsRecursive(childItem);
                }
            }
        }

        private SettingsCategoryViewModel GetItemByGuid(string guid, ObservableCollectionEx<SettingsCategoryViewModel> collection = null)
        {
            // Omitting the collection starts the search at the roots. The search is pre-order,
            // returns the first match, and compares guids ordinally and case-sensitively.
            if (collection == null)
            {
                return GetItemByGuid(guid, Categories);
            }

            foreach (var item in collection)
            {
                if (string.Equals(item.Guid, guid))
                {
                    return item;
                }

                var childResult = GetItemByGuid(guid, item.SubCategories);
                if (childResult != null)
                {
                    return childResult;
                }
            }

            return null;
        }

        private List<SettingsCategoryViewModel> GetAddedItems()
        {
            var addedItems = new List<SettingsCategoryViewModel>();
            FillItemsListByPredicate(addedItems, Categories, model => model.IsNew);
            return addedItems;
        }

        private List<SettingsCategoryViewModel> GetUpdatedItems()
        {
            var updatedItems = new List<SettingsCategoryViewModel>();
            FillItemsListByPredicate(updatedItems, Categories, model => model.IsUpdated);
            return updatedItems;
        }

        private void FillItemsListByPredicate(
            List<SettingsCategoryViewModel> collection,
            ObservableCollectionEx<SettingsCategoryViewModel> existing,
            Predicate<SettingsCategoryViewModel> predicate)
        {
            foreach (var item in existing)
            {
                if (predicate(item))
                {
                    collection.Add(item);
                }

                // Children are visited even when their parent does not match, so a new subtype
                // under an unchanged parent is still found.
                FillItemsListByPredicate(collection, item.SubCategories, predicate);
            }
        }

        private bool IsLastItem(SettingsCategoryViewModel item)
        {
            var parentCollection = GetAllItemsAtTheSameLevel(item);
            int index = parentCollection.IndexOf(item);

            // If the item is not in its collection, the empty fallback gives Count 0 and index -1,
            // which counts as last. IsFirstItem returns false in that case.
            return parentCollection.Count == index + 1;
        }

        private bool IsFirstItem(SettingsCategoryViewModel item)
        {
            var parentCollection = GetAllItemsAtTheSameLevel(item);
            return parentCollection.IndexOf(item) == 0;
        }

        /// <summary>
        /// Determines whether the Component Type with the specified name is already used in the ComponentTypes Setup.
        /// </summary>
        /// <param name="editedType">Name of the component type.</param>
        /// <param name="componentTypes">Collection of ComponentTypes</param>
        private bool EditedComponentTypeNameIsUsed(SettingsCategoryViewModel editedType, ObservableCollectionEx<SettingsCategoryViewModel> componentTypes)
        {
            // The Guid check stops the edited node from clashing with itself. Names are compared
            // with ordinal, case-sensitive equality, so "new type" and "New Type" count as
            // different.
            if (componentTypes.Any(c => c.Guid != editedType.Guid && string.Equals(c.DisplayValue, editedType.EditValue)))
            {
                return true;
            }

            foreach (var item in componentTypes)
            {
                if (EditedComponentTypeNameIsUsed(editedType, item.SubCategories))
                {
                    return true;
                }
            }

            return false;
        }

        private void SubscribeAllHandlersRecursive(ObservableCollectionEx<SettingsCategoryViewModel> categories)
        {
            foreach (var category in categories)
            {
                SubscribeToAllEvents(category);
                SubscribeAllHandlersRecursive(category.SubCategories);
            }
        }

        private string GetNewTypeName()
        {
            return GetValidNameForCategoryType("New Type");
        }

        private string GetValidNameForCategoryType(string categoryTypeName)
        {
            // The counter is appended directly to the base name. For example, if "New Type" and
            // "New Type1" are taken, the result is "New Type2".
            int counter = 0;
            string name = categoryTypeName;

            // Each candidate is validated through a throwaway node with an empty guid, so the
            // duplicate check runs against every real node in the tree.
            while (!ValidateCategoryTypeName(new SettingsCategoryViewModel(name, Guid.Empty.ToString(), Guid.Empty, null,
                ValidateCategoryTypeName, null, true, new List<string>()), out _))
            {
                counter++;
                name = $"{categoryTypeName}{counter}";
            }

            return name;
        }

        #endregion Helper Methods
    }
}
