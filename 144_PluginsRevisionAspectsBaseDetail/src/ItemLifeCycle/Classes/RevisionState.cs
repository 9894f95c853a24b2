/*
 * Backs one lifecycle-state row of a revision in the item view. It reads most of its data through
 * its parent Revision and that revision's ReleasedItem. The constructor wires four relay commands.
 * Each time the context menu opens, PopupMenuItems is rebuilt and every entry carries a
 * ContextMenuEventArgs. Picking an entry sends it through ContextMenuCommand to DoContextMenu,
 * which dispatches on the entry's type to a handler. Each handler works through the vault, the
 * design-data server module or the task service, then calls ReleasedItem.Notify so the views
 * refresh. The read-only flag is fixed at construction and disables most entries.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Grid;
using DXP;
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Commands;
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers;
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Views;
using Plugins.RevisionAspects.BaseDetails.Wpf.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using VaultExplorer.Common.Entities.Interfaces;
using VaultExplorer.Common.Entities.SDK.Notifications;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.Utils;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
    /// <summary>
    /// Almost every derived property goes through Revision, so Revision must be set before any of
    /// them, the menu or the commands are used.
    /// </summary>
    public class RevisionState : AbstractRevisionObject
    {
        #region Parameters

        /// <summary>
        /// Cleared each time the lifecycle menu entries are built; the local out variable of the
        /// same name in CreateLifeCycleStateChangeMenuItems is a separate string.
        /// </summary>
        private List<string> parameters;

        /// <summary>
        /// True when the current licence is not an editor licence; most menu entries set IsEnabled
        /// to its negation, so they show but cannot be run.
        /// </summary>
        private bool isReadOnly;

        #endregion

        #region Properties

        public Revision Revision { get; set; }

        public StateDefinition State { get; set; }

        public DateTime Changed { get; set; }

        public string CreatedByName { get; set; }

        public IULB_LifeCycleStateChange StateChange { get; set; }

        /// <summary>
        /// Chained through Revision and ReleasedItem; it is re-read on every access, so it follows
        /// the parent item rather than a cached vault.
        /// </summary>
        public IEDMS_Vault Vault
        {
            get { return this.ReleasedItem.Vault; }
        }

        public RevisionScheme RevisionScheme
        {
            get { return this.Revision.RevisionScheme; }
        }

        public LifecycleDefinition LifecycleDefinition
        {
            get { return this.Revision.LifecycleDefinition; }
        }

        /// <summary>
        /// Uses the same comparison as CreateLifeCycleStateChangeMenuItems, which only offers
        /// direct state transitions on the row for which this is true.
        /// </summary>
        public bool IsLatestInRevision
        {
            get { return this.Revision.LatestRevisionState == this; }
        }

        public ReleasedItem ReleasedItem
        {
            get { return this.Revision.ReleasedItem; }
        }

        public TRevisionLevel Level
        {
            get { return State.Level; }
        }

        /// <summary>
        /// Returns the same object as LifecycleDefinition; both spellings are used below.
        /// </summary>
        public LifecycleDefinition LifeCycleDefinition
        {
            get { return this.Revision.LifecycleDefinition; }
        }

        /// <summary>
        /// Looks the server module up by name on every access; the as-cast gives null when no
        /// module of that interface is found, which MakeNewItem tests for.
        /// </summary>
        public IEDesignDataInterface EDesignData
        {
            get { return IClientHelper.GetServerModuleByName(GlobalVars.Client, "EDesignData") as IEDesignDataInterface; }
        }

        /// <summary>
        /// Fetched anew on each access rather than stored.
        /// </summary>
        public IEDMS_DXPServerManager DxpServerManager
        {
            get { return EDP.Utils.GetDXPServerManager(); }
        }

        /// <summary>
        /// Day, abbreviated month name and two-digit year, then 24-hour time; no culture is passed,
        /// so the month name follows the current culture.
        /// </summary>
        public string DateChanged => Changed.ToString(@"dd-MMM-yy HH:mm");

        /// <summary>
        /// Empty for states recorded without a state-change object, such as the initial state that
        /// AddNewRevision adds with null.
        /// </summary>
        public string Note => StateChange != null ? StateChange.GetNote() : string.Empty;

        #endregion

        #region Commands

        public ICommand ContextMenuCommand { get; set; }

        public ICommand DoubleClickCommand { get; set; }

        public ICommand MouseButtonDownCommand { get; set; }

        public ICommand ContextMenuOpeningCommand { get; set; }

        /// <summary>
        /// Get-only and created once, so bindings keep the same collection while
        /// InitializeContextMenu clears and refills it.
        /// </summary>
        public ObservableCollectionEx<Helpers.ContextMenuItemModel> PopupMenuItems { get; } = new ObservableCollectionEx<Helpers.ContextMenuItemModel>();

        #endregion

        /// <summary>
        /// stateChange may be null, in which case Note is empty.
        /// </summary>
        public RevisionState(Revision revision, StateDefinition state, DateTime changed, string createdBy, IULB_LifeCycleStateChange stateChange)
        {
            Revision = revision;
            State = state;
            Changed = changed;
            CreatedByName = createdBy;
            StateChange = stateChange;

            // Starts empty; it is only cleared later in this class.
            this.parameters = new List<string>();

            ContextMenuCommand = new RelayCommand<Object>(DoContextMenu);
            DoubleClickCommand = new RelayCommand<Object>(DoDoubleClick);
            MouseButtonDownCommand = new RelayCommand<Object>(DoMouseButtonDown);
            ContextMenuOpeningCommand = new RelayCommand<object>(DoContextMenuOpening);

            // Evaluated once; a licence change after construction does not affect existing rows.
            isReadOnly = !VaultExplorer.Common.Utils.Helpers.GetIsEditorsLicense();
        }

        #region MakeNewRevision

        /// <summary>
        /// Each case builds a caption, asks the server to create a planned revision, and, only when
        /// one comes back, places it in the group tree. Level zero reuses the current revision's
        /// group. Level one adds a sibling group under the parent group. Level two adds a new
        /// top-level group and a child group inside it. A null result, from a failed or declined
        /// creation, leaves the tree unchanged.
        /// </summary>
        public void MakeNewRevision(TRevisionLevel newRevisionLevel)
        {
            switch (newRevisionLevel)
            {
                case TRevisionLevel.RevisionLevelZero:
                    {
                        string caption = GetEstablishCaption(TRevisionLevel.RevisionLevelZero);
                        IULB_ItemRevision item1RevisionNew = EstablishNewRevision(caption, TRevisionLevel.RevisionLevelZero);
                        if (item1RevisionNew != null)
                        {
                            AddNewRevision(item1RevisionNew, this.Revision.Group);
                        }
                        break;
                    }
                case TRevisionLevel.RevisionLevelOne:
                    {
                        string caption = GetEstablishCaption(TRevisionLevel.RevisionLevelOne);
                        IULB_ItemRevision item2RevisionNew = EstablishNewRevision(caption, TRevisionLevel.RevisionLevelOne);
                        if (item2RevisionNew != null)
                        {
                            // The new group is keyed by the level-one piece of the new revision's
                            // ID and hangs under the same parent as the current group.
                            RevisionGroup item2Group = this.Revision.Group.ParentGroup.AddRevisionGroup(item2RevisionNew.GetRevisionIdLevel((int)TRevisionLevel.RevisionLevelOne));
                            AddNewRevision(item2RevisionNew, item2Group);
                        }
                        break;
                    }
                case TRevisionLevel.RevisionLevelTwo:
                    {
                        string caption = GetEstablishCaption(TRevisionLevel.RevisionLevelTwo);
                        IULB_ItemRevision item3RevisionNew = EstablishNewRevision(caption, TRevisionLevel.RevisionLevelTwo);
                        if (item3RevisionNew != null)
                        {
                            // Two groups are created: one under ReleasedItem keyed by the
                            // level-two piece, then one inside it keyed by the level-one piece.
                            // The revision goes into the inner group.
                            RevisionGroup item3Group = this.ReleasedItem.AddRevisionGroup(item3RevisionNew.GetRevisionIdLevel((int)TRevisionLevel.RevisionLevelTwo)).AddRevisionGroup(item3RevisionNew.GetRevisionIdLevel((int)TRevisionLevel.RevisionLevelOne));
                            AddNewRevision(item3RevisionNew, item3Group);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// RevisionScheme.Levels is indexed by the integer value of the level enum, so the scheme
        /// needs an entry at that index. The third argument is only the next piece for that level,
        /// not the whole revision ID.
        /// </summary>
        private string GetEstablishCaption(TRevisionLevel revisionLevel)
        {
            string caption = string.Format(Resources.ContextMenu_EstablishStateGroupTypeRevisionId,
                this.LifecycleDefinition.InitialState.Caption, this.RevisionScheme.Levels[(int)revisionLevel].GroupType,
                this.Revision.GetNextRevisionPiece(revisionLevel));
            return caption;
        }
        #endregion

        /// <summary>
        /// Clears selection across the whole item before selecting this row's revision, so only one
        /// revision stays selected.
        /// </summary>
        private void DoMouseButtonDown(Object parameter)
        {
            this.ReleasedItem.ClearSelection();
            this.Revision.IsSelected = true;
        }

        private void DoContextMenuOpening(object parameter)
        {
            InitializeContextMenu();
        }

        private void DoDoubleClick(Object parameter)
        {
            ShowRevisionProperties();
        }

        #region InitializeContextMenu

        /// <summary>
        /// A header of "-" marks a separator. None is added to an empty menu, so the menu never
        /// starts with one.
        /// </summary>
        private void AddSeparator()
        {
            if (PopupMenuItems.Count > 0)
            {
                PopupMenuItems.Add(new Helpers.ContextMenuItemModel() { Header = "-" });
            }
        }

        /// <summary>
        /// Order of sections: revision actions, lifecycle transitions, create-revision entries,
        /// then make-new-item. Separators go between the sections, and any trailing separator is
        /// removed at the end.
        /// </summary>
        private void InitializeContextMenu()
        {
            // Rebuilt from scratch on every opening, so permissions, task actions and state are
            // read fresh each time.
            PopupMenuItems.Clear();

            PopulateMenuForRevision();
            CreateLifeCycleStateChangeMenuItems();
          
            #region Create revision

            // PopulateMenuForRevision already ends with a separator, so this avoids a second one
            // when no lifecycle entries followed it.
            if (PopupMenuItems.Count > 0 && PopupMenuItems.Last().Header != "-")
            {
                AddSeparator();
            }

            PopulateCreateRevisionCommands();

            #endregion

            #region Make new item

            // The folder is looked up by the revision's folder GUID; the make-new-item entry needs
            // that folder to exist and be updatable.
            IULB_Folder sourceFolder = Vault.FolderByGUID(Revision.DItemRevision.GetFolderGUID());
            // Not offered for a revision still in the initial state.
            if (sourceFolder != null && !this.Revision.State.IsInitialState && ((IEDM_ShareableRecord)sourceFolder).GetCanUpdate())
            {
                PopupMenuItems.Add(new ContextMenuItemModel
                {
                    CommandParameter =
                        new ContextMenuEventArgs(ContextMenuType.MakeNewItem, null),
                    Header = string.Format(Resources.ContextMenu_EstablishStateItem, this.LifeCycleDefinition.InitialState.Caption),
                    Command = this.ContextMenuCommand,
                    IsEnabled = !isReadOnly
                });
            }
            // Last() cannot fail here because PopulateMenuForRevision always adds the Properties
            // entry; this removes a separator left at the end when the later sections added
            // nothing.
            if (PopupMenuItems.Last().Header == "-")
                PopupMenuItems.Remove(PopupMenuItems.Last());

            #endregion

            // Raised explicitly after the rebuild; the collection instance itself does not change.
            OnPropertyChanged("PopupMenuItems");
        }

        /// <summary>
        /// Needs the item to exist and be updatable. It then tries level zero, one and two in turn
        /// and adds an entry for each level CanCreateRevision allows. Each entry's text previews
        /// the next revision ID for that level.
        /// </summary>
        private void PopulateCreateRevisionCommands()
        {
            IULB_Item item = Vault.ItemByGUID(Revision.DItemRevision.GetItemGUID());
            if (item == null || !((IEDM_ShareableRecord)item).GetCanUpdate())
                return;

            for (TRevisionLevel level = TRevisionLevel.RevisionLevelZero; level <= TRevisionLevel.RevisionLevelTwo; level++)
            {
                // This value is boxed into the command parameter, and DoContextMenu unboxes it
                // with a TRevisionLevel pattern before calling MakeNewRevision.
                TRevisionLevel captionLevel = level;

                if (this.CanCreateRevision(captionLevel))
                {
                    // Passes null instead of a revision object; EstablishNewRevision calls the
                    // same method with the replicated revision when the revision is actually made.
                    string nextRevision = Revision.GetNextRevision(level, null);
                    PopupMenuItems.Add(new ContextMenuItemModel
                    {
                        CommandParameter = new ContextMenuEventArgs(ContextMenuType.MakeNewRevision, captionLevel),
                        Header =
                            string.Format(Resources.ContextMenu_EstablishGroupTypeRevisionIdWithDashAndPoints,
                                this.LifeCycleDefinition.InitialState.Caption, this.RevisionScheme.Levels[(int)level].GroupType,
                                nextRevision),
                        Command = this.ContextMenuCommand,
                        IsEnabled = !isReadOnly
                    });
                }
            }
        }

        /// <summary>
        /// Returns at once when the lifecycle feature is not allowed for the vault. Transitions
        /// come from the lifecycle definition and are kept when they start at the revision's
        /// current state and that state is not the initial state. With the task service, each kept
        /// transition is turned into task-driven entries. Without it, plain transition entries are
        /// added only on the latest row of an updatable item.
        /// </summary>
        private void CreateLifeCycleStateChangeMenuItems()
        {
            if (!DXP.Utils.IsFeatureAllowed(Vault, "Melnotro_AFS_Lifecycle"))
                return;

            IEDMS_TaskUserActionList taskUserActions = null;
            this.parameters.Clear();

            string parameters;
            // Short-circuits, so GetPossibleActions is only called when the service is up; if it
            // is not, taskUserActions stays null, but then AddTaskUserAction is never reached. The
            // returned parameter string is not used.
            bool taskServiceAvailable = VaultExplorer.Common.Utils.Helpers.TaskServiceIsAvailable(Vault)
                                        && DxpServerManager.GetTaskService().GetPossibleActions(this.Revision.Guid,
                                            TTaskType.TASK_TYPE_REVISIONVAULT, out taskUserActions, out parameters);
            // Only the newest state row of a revision, on an item the user may update, offers
            // direct transitions.
            bool isRevisionCanUpdate = this.Revision.LatestRevisionState == this &&
                                       this.ReleasedItem.DItem.GetCanUpdate();

            foreach (StateTransition sd in this.LifecycleDefinition.StateTransitions)
            {
                // Filters on the revision's current State, not this row's State, so task-driven
                // entries are the same on every row of a revision.
                if ((sd.StateFrom == this.Revision.State) && !sd.StateFrom.IsInitialState)
                {
                    if (taskServiceAvailable)
                        AddTaskUserAction(sd, taskUserActions);
                    else if (isRevisionCanUpdate)
                        AddPopupMenuItemLifeCycleStateChange(sd);
                }
            }
        }

        /// <summary>
        /// Scans every task action and keeps those whose object GUID equals the transition's GUID.
        /// For process and cancel actions it reads the task GUID from the TaskGuid attribute.
        /// taskGuid starts empty and is only replaced when that attribute is found. Each kept
        /// action then becomes one or two menu entries.
        /// </summary>
        private void AddTaskUserAction(StateTransition stateTransition, IEDMS_TaskUserActionList taskUserActions)
        {
            string taskGuid = string.Empty;
            for (int i = 0; i < taskUserActions.GetCount(); i++)
            {
                IEDMS_TaskUserAction action = IEDMS_TaskUserActionListHelper.GetAction(taskUserActions, i);

                if (action.GetObjectGUID() == stateTransition.Guid)
                {
                    TTaskUserActionType actionType = action.GetActionType();

                    if (actionType == TTaskUserActionType.TASK_USER_ACTION_TYPE_PROCESS_TASK
                        || actionType == TTaskUserActionType.TASK_USER_ACTION_TYPE_CANCEL_TASK)
                    {
                        int index;
                        var taskParameter =
                            action.GetParameters().FindAttribute("TaskGuid", out index);
                        if (taskParameter != null)
                        {
                            taskGuid = taskParameter.GetHRID();
                        }
                    }

                    // Process-task and change-state actions also need an updatable item;
                    // create-task and cancel-task actions pass this check without it. For example,
                    // a create-task action on a read-only item still adds its Request entry.
                    if ((actionType != TTaskUserActionType.TASK_USER_ACTION_TYPE_PROCESS_TASK &&
                         actionType != TTaskUserActionType.TASK_USER_ACTION_TYPE_CHANGE_LIFECYCLE_STATE) ||
                        this.ReleasedItem.DItem.GetCanUpdate())
                    {
                        switch (actionType)
                        {
                            case TTaskUserActionType.TASK_USER_ACTION_TYPE_CHANGE_LIFECYCLE_STATE:
                                AddPopupMenuItemLifeCycleStateChange(stateTransition);
                                break;
                            case TTaskUserActionType.TASK_USER_ACTION_TYPE_CREATE_TASK:
                                // For a request, no task exists yet, so the transition GUID is
                                // passed; TaskProcessed hands it to AddTask as the request GUID.
                                AddTaskMenuItem(TaskActionType.Request, stateTransition, this.Revision, stateTransition.Guid);
                                break;
                            case TTaskUserActionType.TASK_USER_ACTION_TYPE_PROCESS_TASK:
                                AddTaskMenuItem(TaskActionType.Approve, stateTransition, this.Revision, taskGuid);
                                AddTaskMenuItem(TaskActionType.Reject, stateTransition, this.Revision, taskGuid);
                                break;
                            case TTaskUserActionType.TASK_USER_ACTION_TYPE_CANCEL_TASK:
                                AddTaskMenuItem(TaskActionType.Cancel, stateTransition, this.Revision, taskGuid);
                                AddTaskMenuItem(TaskActionType.Remind, stateTransition, this.Revision, taskGuid);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The transition is carried as the command parameter and read back by
        /// LifeCycleStateChange.
        /// </summary>
        private void AddPopupMenuItemLifeCycleStateChange(StateTransition stateTransition)
        {
            PopupMenuItems.Add(new ContextMenuItemModel
            {
                CommandParameter =
                                new ContextMenuEventArgs(ContextMenuType.LifeCycleStateChange, stateTransition),
                Header = FormatRevisionText(stateTransition, this.Revision),
                Command = this.ContextMenuCommand,
                IsEnabled = !isReadOnly
            });
        }

        /// <summary>
        /// The caption list is indexed by the integer value of taskActionType, so the enum's values
        /// must line up with the order in GetActionCaptionList. The built text is both the header
        /// and the first tuple item, which TaskProcessed shows as the confirmation prompt.
        /// </summary>
        private void AddTaskMenuItem(TaskActionType taskActionType, StateTransition stateTransition, Revision revision, string taskGuidFromAction)
        {
            var actionTypes = new List<string>(GetActionCaptionList());
            string menuItemString = actionTypes[(int)taskActionType] + " " + stateTransition.MenuText.Replace("$RevisionId", revision.RevisionId) + "...";
            PopupMenuItems.Add(new ContextMenuItemModel
            {
                CommandParameter =
                    new ContextMenuEventArgs(ContextMenuType.TaskProcessed,
                        Tuple.Create(menuItemString, taskActionType, taskGuidFromAction)),
                Header = menuItemString,
                Command = this.ContextMenuCommand,
                IsEnabled = !isReadOnly
            });
        }

        /// <summary>
        /// Replaces the literal "$RevisionId" token, case-sensitively. For example, MenuText
        /// "Release $RevisionId" with RevisionId "B.2" gives "Release B.2".
        /// </summary>
        private string FormatRevisionText(StateTransition stateTransition, Revision revision)
        {
            return stateTransition.MenuText.Replace("$RevisionId", revision.RevisionId);
        }

        /// <summary>
        /// Exact, case-sensitive match against a fixed list of four uppercase GUID strings; the
        /// same GUID written in lowercase or with braces does not match.
        /// </summary>
        private bool IsPlaceSupported(string contentTypeGuid)
        {
            string[] schematicContentTypeGuids = { "CB3C11C4-E317-11DF-B822-12313F0024A2", "CB55DA5A-E317-11DF-B822-12313F0024A2", "CB09A478-E317-11DF-B822-12313F0024A2", "5BD1A559-DFAC-47AA-8F8F-3BCD7B78C628" };
            return schematicContentTypeGuids.Contains(contentTypeGuid);
        }

        /// <summary>
        /// Picks the first open document in the "Sch" module whose kind is exactly "SCH". Returns
        /// false, with document null, when the module is missing or no such document is open.
        /// </summary>
        private bool FindTargetSchematic(out IServerDocument document)
        {
            document = null;

            IServerModule schModule = IClientHelper.GetServerModuleByName(GlobalVars.Client, "Sch");
            if (schModule == null)
                return false;

            for (int i = 0; i < schModule.GetDocumentCount(); i++)
            {
                IServerDocument schDocument = schModule.GetDocuments(i);
                if (schDocument.GetKind().Equals("SCH"))
                {
                    document = schDocument;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Place appears only when the revision is past its initial state, its content type is in
        /// the supported list, and a target document is open. Properties is always added. Edit
        /// appears only while the revision is in its initial state and updatable. Delete appears
        /// when the vault allows deletion.
        /// </summary>
        private void PopulateMenuForRevision()
        {
            IServerDocument targetSchematicDocument = null;

            if (!this.Revision.State.IsInitialState && IsPlaceSupported(this.Revision.DItemRevision.GetContentTypeGUID()) && FindTargetSchematic(out targetSchematicDocument))
            {
                // This entry leaves IsEnabled at its default, unlike the others, which depend on
                // isReadOnly.
                PopupMenuItems.Add(new ContextMenuItemModel
                {
                    CommandParameter = new ContextMenuEventArgs(ContextMenuType.Place, null),
                    Header = "Place " + this.Revision.DItemRevision.GetRevisionId(),
                    Command = this.ContextMenuCommand
                });
            }

            PopupMenuItems.Add(new ContextMenuItemModel
            {
                CommandParameter = new ContextMenuEventArgs(ContextMenuType.Properties, null),
                Header = Resources.ContextMenu_ViewRevisionProperties,
                Command = this.ContextMenuCommand,
                IsEnabled = !isReadOnly
            });

            if ((this.Revision.State.IsInitialState) && (this.Revision.DItemRevision != null) &&
                this.Revision.DItemRevision.GetCanUpdate())
            {
                PopupMenuItems.Add(new ContextMenuItemModel
                {
                    CommandParameter =
                        new ContextMenuEventArgs(ContextMenuType.Edit, null),
                    Header = Resources.ContextMenu_EditRevision,
                    Command = this.ContextMenuCommand,
                    IsEnabled = !isReadOnly
                });
            }

            if (this.Revision.DItemRevision != null && this.Revision.DItemRevision.GetCanDelete())
            {
                PopupMenuItems.Add(new ContextMenuItemModel
                {
                    CommandParameter =
                        new ContextMenuEventArgs(ContextMenuType.Delete, null),
                    Header = Resources.ContextMenu_DeleteRevision,
                    Command = this.ContextMenuCommand,
                    IsEnabled = !isReadOnly
                });
            }

            // Always true, since Properties was just added, so this section always ends with a
            // separator.
            if (PopupMenuItems.Count > 0)
            {
                AddSeparator();
            }
        }

        #endregion

        #region CanCreateRevision

        /// <summary>
        /// Builds the new revision from a copy of the current one. The copy's revision ID is
        /// advanced at the chosen level and its GUID is cleared. It is moved to the initial
        /// lifecycle state, and its HRID is rebuilt. For example, item Id "PRT-100", separator "-"
        /// and new ID "B.1" give "PRT-100-B.1". Parameters are dropped. The server then creates the
        /// planned revision and may return null.
        /// </summary>
        private IULB_ItemRevision EstablishNewRevision(string caption, TRevisionLevel incrementLevel)
        {
            // The result of the as-cast is used without a null check, so Replicate must return an
            // item revision.
            IULB_ItemRevision newItemRevision = IEDM_ObjectHelper.Replicate(Revision.DItemRevision) as IULB_ItemRevision;
            Revision.GetNextRevision(incrementLevel, newItemRevision);
            // Cleared so the copy is stored as a new record rather than matching the source
            // revision.
            newItemRevision.SetGUID(string.Empty);
            newItemRevision.SetLifeCycleStateGUID(this.LifecycleDefinition.InitialState.Guid);
            newItemRevision.SetHRID(this.Revision.ReleasedItem.Id +
                                    this.RevisionScheme.ItemRevisionSeparator + newItemRevision.GetRevisionId());
            newItemRevision.ClearParameters();

            string sourceRevisionId = string.Empty;
            string sourceRevisionGuid = string.Empty;
            // A source is recorded only when the current revision is past its initial state;
            // copying from a still-planned revision passes empty source values.
            if (!this.Revision.State.IsInitialState)
            {
                sourceRevisionId = this.Revision.DItemRevision.GetHRID();
                sourceRevisionGuid = this.Revision.DItemRevision.GetGUID();
            }

            return EDesignData.CreatePlannedRevision(Vault, this.LifeCycleDefinition.InitialState.State,
                newItemRevision, caption, this.Revision.ReleasedItem.Id, sourceRevisionId,
                sourceRevisionGuid);
        }

        /// <summary>
        /// The new revision goes in the given group, keyed by the level-zero piece of its ID, and
        /// is its own ancestor. It gets the initial state with the server's creation date,
        /// converted from an OLE Automation date, and the creator's name. No state-change object is
        /// attached, so that row's Note is empty. The view is then told to insert the revision.
        /// </summary>
        private void AddNewRevision(IULB_ItemRevision itemRevision, RevisionGroup parentGroup)
        {
            Revision newRevision = parentGroup.AddRevision(itemRevision.GetRevisionIdLevel((int)TRevisionLevel.RevisionLevelZero));
            newRevision.Ancestor = newRevision;
            newRevision.Description = itemRevision.GetDescription();
            newRevision.DItemRevision = itemRevision;
            newRevision.AddState(this.LifeCycleDefinition.InitialState, DateTime.FromOADate(itemRevision.GetCreatedDate()),
                itemRevision.GetCreatedByName(), null);
            this.ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_INSERT_ITEM_REVISION, Vault, newRevision.RevisionActionParameters);
        }

        /// <summary>
        /// Rules per level. Level two needs a scheme at least three deep. Level one needs at least
        /// depth two and is always allowed at exactly two. Level zero is blocked while the group
        /// has an unreleased revision and is always allowed at depth one. Deeper schemes allow
        /// levels zero and one when the lifecycle is simple or not linked to the scheme. Otherwise
        /// the group's highest state must be absent or at that level. The depth comparisons rely on
        /// the ordering of RevisionDepth values.
        /// </summary>
        private bool CanCreateRevision(TRevisionLevel level)
        {
            switch (level)
            {
                case TRevisionLevel.RevisionLevelZero:
                    {
                        if (this.Revision.Group.HasUnreleasedRevision)
                            return false;

                        if (this.RevisionScheme.SchemeDepth == RevisionDepth.RevisionDepthOne)
                            return true;

                        if ((this.LifecycleDefinition.Mode == TULB_LifeCycleManagement.ULB_LIFE_CYCLE_MODE_SIMPLE)
                            || !this.LifecycleDefinition.LinkToRevisionScheme)
                            return true;

                        RevisionState state = this.Revision.Group.HighestState;
                        // True when the group has no highest state or it is at level zero. For
                        // example, at depth two with an advanced, linked lifecycle and the highest
                        // state at level one, this falls through to false.
                        if (!(state != null && state.Level != TRevisionLevel.RevisionLevelZero))
                            return true;

                        return false;
                    }
                case TRevisionLevel.RevisionLevelOne:
                    {
                        if(this.RevisionScheme.SchemeDepth<RevisionDepth.RevisionDepthTwo)
                            return false;

                        if (this.RevisionScheme.SchemeDepth == RevisionDepth.RevisionDepthTwo)
                            return true;

                        if ((this.LifecycleDefinition.Mode == TULB_LifeCycleManagement.ULB_LIFE_CYCLE_MODE_SIMPLE) ||
                            !this.LifecycleDefinition.LinkToRevisionScheme)
                            return true;

                        RevisionState state = this.Revision.Group.HighestState;
                        // The same test for level one: allowed when there is no highest state or
                        // it is at level one.
                        if (!(state != null && state.Level != TRevisionLevel.RevisionLevelOne))
                            return true;

                        return false;
                    }
                case TRevisionLevel.RevisionLevelTwo:
                    return this.RevisionScheme.SchemeDepth >= RevisionDepth.RevisionDepthThree;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The order is significant: AddTaskMenuItem indexes this list by TaskActionType, and index
        /// 0 is an empty caption.
        /// </summary>
        private IEnumerable<string> GetActionCaptionList()
        {
            yield return string.Empty;
            yield return Resources.ContextMenuAction_Requests;
            yield return Resources.ContextMenuAction_Approve;
            yield return Resources.ContextMenuAction_Reject;
            yield return Resources.ContextMenuAction_Cancel;
            yield return Resources.ContextMenuAction_Awaiting;
            yield return Resources.ContextMenuAction_Remind;
        }

        #endregion

        /// <summary>
        /// Ignores anything that is not ContextMenuEventArgs, and types not listed here do nothing.
        /// MakeNewRevision runs only when the parameter unboxes to a TRevisionLevel.
        /// </summary>
        private void DoContextMenu(Object parameter)
        {
            if (!(parameter is ContextMenuEventArgs args)) 
                return;

            switch (args.MenuItemTypeCommand)
            {
                case ContextMenuType.Place:
                    {
                        PlaceRevisionState();
                        return;
                    }
                case ContextMenuType.Properties:
                    {
                        ShowRevisionProperties();
                        return;
                    }
                case ContextMenuType.Edit:
                    {
                        EditRevisionState();
                        return;
                    }
                case ContextMenuType.Delete:
                    {
                        DeleteRevisionState();
                        return;
                    }
                case ContextMenuType.LifeCycleStateChange:
                    {
                        LifeCycleStateChange(args.CommandParameter);
                        return;
                    }
                case ContextMenuType.MakeNewRevision:
                    {
                        if (args.CommandParameter is TRevisionLevel level)
                        {
                            MakeNewRevision(level);
                        }
                        return;
                    }
                case ContextMenuType.MakeNewItem:
                    {
                        MakeNewItem();
                        return;
                    }
                case ContextMenuType.TaskProcessed:
                    {
                        TaskProcessed(args.CommandParameter);
                        return;
                    }
            }
        }

        /// <summary>
        /// Hands the vault, item and revision GUIDs to the workspace, with an empty final argument.
        /// </summary>
        private void PlaceRevisionState()
        {
            IClientHelper.GetDXPWorkspace(GlobalVars.Client).DM_UseItemRevision(Vault.GetVaultGUID(), this.ReleasedItem.DItem.GetGUID(), this.Revision.DItemRevision.GetGUID(), string.Empty);
        }

        private void ShowRevisionProperties()
        {
            EDesignData.ShowRevisionProperties(Vault, this.Revision.DItemRevision);
        }

        /// <summary>
        /// Only after the update succeeds is the cached description refreshed and the view told the
        /// revision changed.
        /// </summary>
        private void EditRevisionState()
        {
            if (EDesignData.UpdateRevision(Vault, this.Revision.DItemRevision))
            {
                this.Revision.Description = this.Revision.DItemRevision.GetDescription();
                this.ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_EDIT_ITEM_REVISION, Vault, this.Revision.RevisionActionParameters);
            }
        }

        /// <summary>
        /// The prompt is joined with CRLF line breaks: the base text, then a warning when this is
        /// the item's only revision, then the cannot-undo line. If the user declines, nothing is
        /// changed.
        /// </summary>
        private void DeleteRevisionState()
        {
            string confirmationMessage = Resources.DeleteRevision_ConfirmMessage;
            if (this.ReleasedItem.RevisionCount == 1)
                confirmationMessage += "\r\n" + Resources.DeleteLastRevision_ConfirmMessage;

            confirmationMessage += "\r\n" + Resources.DeleteRevision_CantUndoMessage;

            if (!EDMS.ShowConfirmYesNo(confirmationMessage,Resources.DeleteRevision_DialogCaption))
                return;

            // The wait cursor is put back in the finally block, even if the delete throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (EDMS.HandleFirstEditResult(
                    Vault.DeleteItemRevisions(this.Revision.Guid, new TEDMS_VaultFlagSet() { TEDMS_VaultFlag.EDMS_VAULT_FLAG_PROMPT }), Resources.Text_UnableToDeleteRevision))
                {
                    // When the count is one, the whole item is removed from the view; otherwise
                    // only this revision is.
                    if (this.ReleasedItem.RevisionCount == 1)
                        this.ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_REMOVE_ITEM, Vault, this.ReleasedItem.ItemActionParameters);
                    else
                        this.ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_REMOVE_ITEM_REVISION, Vault, this.Revision.RevisionActionParameters);
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Broadcasts a validation notification so listeners can approve the transition and supply
        /// a note. It stops if the notification is not valid. It then records one state change with
        /// the revision GUID, transition GUID and note, and submits it with the prompt,
        /// include-files and include-references flags. On success, the new state is added to the
        /// revision and the view is told to update it.
        /// </summary>
        private void LifeCycleStateChange(Object parameter)
        {
            StateTransition stateTransition = parameter as StateTransition;
            if (stateTransition == null)
                return;

            // The pipe-separated key=value text gives listeners the captions, font colours and
            // GUIDs of both states and the target stage level.
            ValidateStateTransitionNotification validateNotification = new ValidateStateTransitionNotification
            {
                Revision = this.Revision.DItemRevision,
                Parameters = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "Caption={0}|MenuText={1}|StateFromCaption={2}|StateFromFontColor={3}|StateFromGUID={4}|StateToCaption={5}|StateToFontColor={6}|StateToGUID={7}|StateToStageLevel={8}",
                    stateTransition.Caption, stateTransition.MenuText, stateTransition.StateFrom.Caption,
                    stateTransition.StateFrom.ColorFontStr, stateTransition.StateFrom.Guid, stateTransition.StateTo.Caption,
                    stateTransition.StateTo.ColorFontStr, stateTransition.StateTo.Guid, stateTransition.StateTo.Stage.Stage.GetLevel()),
                Vault = Vault
            };
            GlobalVars.Client.BroadcastNotification(validateNotification);
            if (!validateNotification.GetValid())
                return;

            string note = validateNotification.GetNote();

            IULB_LifeCycleStateChange stc = Vault.CreateLifeCycleStateChange();
            stc.SetItemRevisionGUID(this.Revision.Guid);
            stc.SetStateTransitionGUID(stateTransition.Guid);
            stc.SetNote(note);
            IInterfaceList l = Vault.CreateInterfaceList();
            l.Add(stc);

            var result = Vault.AddLifeCycleStateChanges(l,
                    new TEDMS_VaultFlagSet()
                    {
                        TEDMS_VaultFlag.EDMS_VAULT_FLAG_PROMPT,
                        TEDMS_VaultFlag.EDMS_VAULT_FLAG_INCLUDE_FILES,
                        TEDMS_VaultFlag.EDMS_VAULT_FLAG_INCLUDE_REFERENCES
                    });

            if (EDMS.HandleFirstEditResult(result, Resources.Text_FailedToPerformStateTransition))
            {
                // Date and creator come from the first state change in the server result, so the
                // row matches what the vault recorded.
                this.Revision.AddState(stateTransition.StateTo, DateTime.FromOADate(result.GetFirstLifeCycleStateChange().GetCreatedDate()), result.GetFirstLifeCycleStateChange().GetCreatedByName(),
                    result.GetFirstLifeCycleStateChange());
                this.ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_UPDATE_ITEM_REVISION, Vault, this.Revision.RevisionActionParameters);
            }
        }

        /// <summary>
        /// Does nothing when the design-data module cannot be found. On success, the view is told
        /// to insert the new item using an "ItemGUID=...|FolderGUID=..." string.
        /// </summary>
        private void MakeNewItem()
        {
            string newItemGUID, newItemFolderGUID;
            if ((EDesignData != null) && EDesignData.MakeNewItem(Vault, this.ReleasedItem.DItem, this.Revision.DItemRevision, out newItemGUID, out newItemFolderGUID))
            {
                this.ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_INSERT_ITEM, Vault, "ItemGUID=" + newItemGUID + "|FolderGUID=" + newItemFolderGUID);
            }
        }

        /// <summary>
        /// Takes the header, action type and GUID tuple built by AddTaskMenuItem. For Request,
        /// Item3 is the transition GUID; for the other actions it is the task GUID read from the
        /// action. Nothing happens when the tuple is missing, the task service is down or the user
        /// cancels the note dialog.
        /// </summary>
        private void TaskProcessed(Object args)
        {
            Tuple<string, TaskActionType, string> parameters = args as Tuple<string, TaskActionType, string>;
            if (parameters == null)
                return;

            if (!VaultExplorer.Common.Utils.Helpers.TaskServiceIsAvailable(Vault))
                return;

            string note = string.Empty;
            if (!Dialogs.CallConfirmNoYesWithNoteEx(parameters.Item1, "Note:", out note, 1024))
                return;

            string requestGuid = parameters.Item3;
            bool actionResult = false;
            string returnMsg = string.Empty;
            switch (parameters.Item2)
            {
                case TaskActionType.Request:
                    actionResult = DxpServerManager.GetTaskService().AddTask(this.Revision.Guid, requestGuid, note, out returnMsg);
                    break;
                case TaskActionType.Approve:
                    actionResult = this.DxpServerManager.GetTaskService().ApproveTask(requestGuid, note, out returnMsg);
                    break;
                case TaskActionType.Reject:
                    actionResult = this.DxpServerManager.GetTaskService().RejectTask(requestGuid, note, out returnMsg);
                    break;
                case TaskActionType.Cancel:
                    actionResult = this.DxpServerManager.GetTaskService().CancelTask(requestGuid, note, out returnMsg);
                    break;
                case TaskActionType.Remind:
                    // Success for Remind means returnMsg is empty after both registering the
                    // channel and posting the event.
                    var eds = this.DxpServerManager.GetEDS();
                    if (eds != null)
                    {
                        eds.RegisterEventChannel("VaultEventsChannel", out returnMsg);
                        if (String.IsNullOrEmpty(returnMsg))
                        {
                            // Escapes the note for a JSON string value. Backslashes are doubled
                            // first so the backslashes added afterwards are not doubled again. For
                            // example, say "hi" becomes say \"hi\".
                            string escapedNote = (note ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"")
                                .Replace("\r", "\\r").Replace("\n", "\\n");
                            // The doubled braces in the format string are literal JSON braces. The
                            // timestamp is UTC, formatted with the invariant culture.
                            string notificationMessage = String.Format("{{\"Action\":\"RemindApprovalRequest\", \"TaskGuid\":\"{0}\", \"CreatedByGuid\":\"{1}\", \"CreatedAt\":\"{2}\", \"Message\":\"{3}\"}}",
                                requestGuid,
                                this.DxpServerManager.GetUserInfo().GetGUID(),
                                DateTime.UtcNow.ToString("dd-MMM-yy HH:mm", CultureInfo.InvariantCulture),
                                escapedNote);
                            IStrings stringNotificationMessage = new ADStrings();
                            stringNotificationMessage.Add(notificationMessage);
                            eds.PostEvents("VaultEventsChannel", stringNotificationMessage, 0,
                                out returnMsg);
                        }
                        actionResult = string.IsNullOrEmpty(returnMsg);
                    }
                    else
                        EDMS.ShowError(Resources.Text_CannotSendReminder, "");
                    break;
            }
            // Shows the server's message on failure; the refresh notifications below are sent
            // whether or not the action succeeded.
            if (!actionResult)
                EDMS.ShowError(returnMsg, "");

            ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_UPDATE_ITEM_REVISION, Vault, this.Revision.RevisionActionParameters);
            ReleasedItem.Notify(TVaultActionNotification.VAULT_ACTION_NOTIFICATION_VIEW_UPDATE_TASKS, Vault, this.Revision.RevisionActionParameters);
            // Remind is left out; the other four actions also force a refresh of the Parts virtual
            // folder.
            if (parameters.Item2 == TaskActionType.Request || parameters.Item2 == TaskActionType.Approve ||
                parameters.Item2 == TaskActionType.Reject || parameters.Item2 == TaskActionType.Cancel)
            {
                ReleasedItem.Notify(new AddFolderListToForceRefreshNotification(new[]
                {
                    VirtualFolders.Parts.ToString()
                }));
            }
        }
    }
}
