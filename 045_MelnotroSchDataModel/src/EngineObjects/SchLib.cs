/*
 * Gives a schematic library document that holds many components and edits one "current" component
 * at a time. The data object keeps the component list and the current component, while this class
 * moves that component's current-part primitives into the document for editing and back again.
 * TransferComponentsPrimitivesBackFromEditor and TransferComponentsPrimitivesToEditor must be
 * called in pairs around any change to the current component, its part, display mode or library
 * reference. A nesting counter makes sure only the outermost pair actually moves objects. The
 * class also covers library-wide tasks such as splitting components into separate files, unique
 * naming, vault GUID upkeep and parameter synchronisation.
 */
using System.Collections.Generic;
using Melnotro.Dxp.Interfaces.Schematic;
using Melnotro.Edp.Classes.Utils;
using Melnotro.GenericComponents.Contracts;
using Melnotro.Sch.Base.Contracts;
using Melnotro.Sch.Base.ObjectModel;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Strategies;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.EngineObjects.Utils.States;
using Melnotro.Sch.DataModel.ImportExport.Builders;
using Melnotro.Sch.DataModel.ImportExport.EventHandlers;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;

using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using System;
using System.IO;
using System.Linq;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// A library document whose persistent state lives in a SchDataLibrary. Components are reached
    /// through GetOwnerByDataObject on the data object's component list.
    /// </summary>
    public class SchLib : SchDocument, ISchLib, ISch_Lib
    {
        /// <summary>
        /// Counter used when naming new components. It is reset to 1 by SetState_Default and is the
        /// only field of this class that CopyFieldsTo carries over.
        /// </summary>
        private int newComponentCount;
        /// <summary>
        /// Flag that is only stored and returned here; nothing in this class reads it.
        /// </summary>
        private bool isSimpleDesignMode;
        /// <summary>
        /// Flag that is only stored and returned here; nothing in this class reads it.
        /// </summary>
        private bool isSingleComponentMode;
        /// <summary>
        /// Nesting depth of open "back from editor" transfers. At 0 the current component's
        /// primitives sit in this document; above 0 they have been returned to the component, and
        /// only the outermost pair of calls moves anything.
        /// </summary>
        private int inEditorTransferCount;
        /// <summary>
        /// Editing copy of the current component's designator. It is shown in the document instead
        /// of the component's own designator and is written back by name on transfer back.
        /// </summary>
        private IDesignator editedDesignator;
        /// <summary>
        /// Editing copy of the current component's comment, handled the same way as
        /// editedDesignator.
        /// </summary>
        private ISchParameter editedComment;
        /// <summary>
        /// Cached rule checker, created on first request and cleared by
        /// Sch_LibraryRuleChecker_Destroy when the same instance is released.
        /// </summary>
        private ISch_LibraryRuleChecker ruleChecker;

        /// <summary>
        /// Shared, never-filled list returned by GetChildrenForSave. Components are saved through
        /// AddAllToListForSave instead, so callers must not add to this list.
        /// </summary>
        private static readonly List<SchBasicContainer> EmptyChildrenForSave = new List<SchBasicContainer>();
        /// <summary>
        /// Typed view of the base data object. It is null if the base holds some other kind of data
        /// object.
        /// </summary>
        public SchDataLibrary DataObject => GetDataObject() as SchDataLibrary;

        protected SchLib(SchDataLibrary dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Factory: builds the instance, then runs Init, so the editing designator, editing comment
        /// and default state exist before first use.
        /// </summary>
        public static SchLib Create(SchDataLibrary dataObject)
        {
            var schLibrary = new SchLib(dataObject);
            schLibrary.Init();

            return schLibrary;
        }

        /// <summary>
        /// The editing designator and comment are created without a data object. Defaults are
        /// applied with CreatedByDataObject, so a library created from loaded data keeps its stored
        /// custom sheet size.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            editedDesignator = SchDesignator.Create(null);
            editedComment = SchComponentComment.Create(null);

            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, this.CreatedByDataObject);
        }

        /// <summary>
        /// Teardown order matters: the broadcast goes out first, then the edited primitives go back
        /// into the current component, so no objects stay owned by this document. Only after that
        /// are the current component, the editing copies and all components destroyed.
        /// </summary>
        public override void DestroyObject()
        {
            var robotManager = IoCProvider.ResolveOptional<IRobotManager>();
            // Message code 15 is broadcast with this library as both sender and data.
            robotManager?.SendMessage(this, Consts.c_BroadCast, 15, this);

            var currentComponent = GetCurrentComponent();
            if (currentComponent != null)
            {
                // The internal transfer is used directly and ignores inEditorTransferCount, so
                // objects are returned even while a transfer is open.
                TransferComponentsPrimitivesBackFromEditorInternal(currentComponent);
                currentComponent.UpdatePrimitivesAccessibility();
            };

            // Clears the current component before the components are destroyed.
            SetCurrentComponent(null);

            editedComment.DestroyObject();
            editedDesignator.DestroyObject();

            ClearComponentList();

            base.DestroyObject();
        }
        /// <summary>
        /// Destroys the owner of each entry in the component list. The finally block empties the
        /// list even if a DestroyObject call throws.
        /// </summary>
        private void ClearComponentList()
        {
            var componentList = DataObject.GetComponentList();
            try
            {
                var componentCount = componentList.Count();

                for (int i = 0; i < componentCount; i++)
                {
                    if (GetOwnerByDataObject(componentList.Get(i)) is ISchComponent schComponent)
                    {
                        schComponent.DestroyObject();
                    }
                }
            }
            finally
            {
                componentList.Clear();
            }
        }

        /// <summary>
        /// Resets newComponentCount to 1. Library default custom sheet sizes are applied only for
        /// objects not created from a data object, so a loaded size is not overwritten.
        /// </summary>
        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            newComponentCount = 1;
            if (!byDataObject)
            {
                var unitSystem = GetState_UnitSystem();
                SetState_CustomX(RtUtilEx.GetDefaultCustomSizeX_Library(unitSystem));
                SetState_CustomY(RtUtilEx.GetDefaultCustomSizeY_Library(unitSystem));
            }
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eSchLib;
        }

        /// <summary>
        /// Uses the non-short-circuit "|" so every Process call runs even after an earlier one
        /// returns true. The result is true when at least one parameter was handled.
        /// </summary>
        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            return base.SetFromParameters(parameters)
                   | parameters.Process<int>("DocumentBorderStyle", v => SetState_DocumentBorderStyle((TSheetDocumentBorderStyle)v))
                   | parameters.Process<int>("SheetStyle", v => SetState_SheetStyle((TSheetStyle)v))
                   | parameters.Process("UseCustomSheet", SetState_UseCustomSheet, GetState_UseCustomSheet)
                   | parameters.Process("CustomX", SetState_CustomX)
                   | parameters.Process("CustomY", SetState_CustomY)
                   | parameters.Process<int>("WorkspaceOrientation", v => SetState_WorkspaceOrientation((TSheetOrientation)v))
                   | parameters.Process("BorderOn", SetState_BorderOn, GetState_BorderOn)
                   | parameters.Process("AreaColor", SetState_Color)
                   | parameters.Process("SnapGridOn", SetState_SnapGridOn, GetState_SnapGridOn)
                   | parameters.Process("SnapGridSize", SetState_SnapGridSize)
                   | parameters.Process("VisibleGridOn", SetState_VisibleGridOn, GetState_VisibleGridOn)
                   | parameters.Process("VisibleGridSize", SetState_VisibleGridSize)
                   | parameters.Process("ShowHiddenPins", DataObject.SetShowHiddenPins, DataObject.GetShowHiddenPins)
                   | parameters.Process("Description", DataObject.SetDescription);
        }

        /// <summary>
        /// Beyond the base fields, only newComponentCount is copied. Flags, editing copies and the
        /// rule checker stay per instance.
        /// </summary>
        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);

            if (container is SchLib schLib)
            {
                schLib.newComponentCount = newComponentCount;
            }
        }

        /// <summary>
        /// Always passes false to the base, so the hotspot grid stays off whatever value is
        /// requested.
        /// </summary>
        public override void SetState_HotSpotGridOn(bool value)
        {
            base.SetState_HotSpotGridOn(false);
        }

        public override bool GetState_HotspotGridOn()
        {
            return false;
        }

        public void SetState_ShowHiddenPins(bool value)
        {
            DataObject.SetShowHiddenPins(value);
        }

        public void SetState_Description(string value)
        {
            DataObject.SetDescription(value);
        }

        /// <summary>
        /// Arguments that do not implement ISchComponent are ignored and leave the current
        /// component unchanged.
        /// </summary>
        public void SetState_Current_SchComponent(ISch_Component value)
        {
            if (value is ISchComponent schComponent)
            {
                SetState_CurrentSchComponent(schComponent);
            }
        }

        public void SetState_NewComponentCount(int value)
        {
            newComponentCount = value;
        }

        /// <summary>
        /// Switching components works in four steps: return the old component's primitives, carry
        /// its display mode over to the new one, record the new current component, then load the
        /// new primitives and recalculate painting. A value that is already current returns at
        /// once, so no transfer or repaint happens.
        /// </summary>
        public void SetState_CurrentSchComponent(ISchComponent value)
        {
            // Arguments that implement ISchComponent but are not SchComponent become null here,
            // and SetCurrentComponent then clears the current component.
            var schComponent = value as SchComponent;

            var oldCurrentComponent = GetCurrentComponent();
            if (oldCurrentComponent == schComponent)
            {
                return;
            }

            TransferComponentsPrimitivesBackFromEditor();

            if (value != null && oldCurrentComponent != null)
            {
                // Keeps the display mode the user was viewing when moving to another component.
                value.SetState_DisplayMode(oldCurrentComponent.GetState_DisplayMode());
            }

            SetCurrentComponent(schComponent);

            // Also covers a null value, which only finishes the transfer with nothing to load.
            TransferComponentsPrimitivesToEditor();

            new BrPainting(this).Calculate();

            LibraryViewNotifier().Notify_ZoomComponent();
        }

        /// <summary>
        /// The list count is read before the base call, so index is the position of the first entry
        /// the base appends. Each component then records that index as its save owner before adding
        /// its own entries.
        /// </summary>
        public override void AddAllToListForSave(ISafeInterfaceList oldObjectsList, ISafeInterfaceList newObjectsList)
        {
            var index = oldObjectsList.GetCount_ISafeInterfaceList();
            base.AddAllToListForSave(oldObjectsList, newObjectsList);

            var componentList = DataObject.GetComponentList();

            var componentCount = componentList.Count();
            for (int i = 0; i < componentCount; i++)
            {
                if (GetOwnerByDataObject(componentList.Get(i)) is ISchComponent schComponent)
                {
                    schComponent.SetState_OwnerIndexForSave(index);
                    schComponent.AddAllToListForSave(oldObjectsList, newObjectsList);
                }
            }
        }

        /// <summary>
        /// Returns an empty list so the base save does not walk this document's children, which are
        /// the edited primitives. Components are added by AddAllToListForSave instead.
        /// </summary>
        protected override List<SchBasicContainer> GetChildrenForSave()
        {
            return EmptyChildrenForSave;
        }

        /// <summary>
        /// Before base registration, new graphical objects get the current component's part ID and
        /// display mode, so primitives drawn in the editor belong to the part and mode being shown.
        /// </summary>
        public override void I_RegisterInDocument(IBasicContainer container)
        {
            var component = GetState_CurrentSchComponent();
            if (component != null)
            {
                if (container is IGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_OwnerPartId(component.GetState_CurrentPartID());
                    graphicalObject.SetState_OwnerPartDisplayMode(component.GetState_DisplayMode());
                }
            }
            base.I_RegisterInDocument(container);
        }

        /// <summary>
        /// Stores the component's data container in the data object. A null component, or one
        /// without an ISchDataComponent, clears the current component.
        /// </summary>
        private void SetCurrentComponent(SchComponent schComponent)
        {
            if (schComponent?.DataObject is ISchDataComponent schDataComponent)
            {
                DataObject.SetCurrentComponent(schDataComponent);
            }
            else
            {
                DataObject.SetCurrentComponent(null);
            }
        }

        public bool GetState_AlwaysShowCD()
        {
            return DataObject.GetAlwaysShowCD();
        }

        public void SetState_AlwaysShowCD(bool value)
        {
            DataObject.SetAlwaysShowCD(value);
        }
        public bool GetState_IsSimpleDesignMode()
        {
            return isSimpleDesignMode;
        }

        public void SetState_IsSimpleDesignMode(bool value)
        {
            isSimpleDesignMode = value;
        }

        public void SetState_FolderGUID(string value)
        {
            this.DataObject.SetFolderGUID(value);
        }

        public bool GetState_ShowHiddenPins()
        {
            return DataObject.GetShowHiddenPins();
        }

        public string GetState_Description()
        {
            return DataObject.GetDescription();
        }

        /// <summary>
        /// Maps the data object's current component back to its owner. The result is null when
        /// there is none or when the owner is not a SchComponent.
        /// </summary>
        private SchComponent GetCurrentComponent()
        {
            if (GetOwnerByDataObject(DataObject.GetCurrentComponent()) is SchComponent schComponent)
            {
                return schComponent;
            }
            return null;
        }

        public ISch_Component GetState_Current_SchComponent()
        {
            return GetCurrentComponent();
        }

        /// <summary>
        /// Wraps the part change in a transfer pair so the component holds all its primitives while
        /// the part is added, then reloads the editor. This method, and the three after it, need a
        /// current component and dereference it without a null check.
        /// </summary>
        public void SetState_CurrentSchComponentAddPart()
        {
            TransferComponentsPrimitivesBackFromEditor();
            GetState_CurrentSchComponent().AddPart();
            TransferComponentsPrimitivesToEditor();
        }

        public void SetState_CurrentSchComponentAddDisplayMode()
        {
            TransferComponentsPrimitivesBackFromEditor();
            GetState_CurrentSchComponent().AddDisplayMode();
            TransferComponentsPrimitivesToEditor();
        }

        /// <summary>
        /// The component is read before the transfer, and the part removed is the one currently
        /// shown.
        /// </summary>
        public void SetState_CurrentSchComponentRemovePart()
        {
            var component = GetState_CurrentSchComponent();
            TransferComponentsPrimitivesBackFromEditor();
            component.DeletePart(component.GetState_CurrentPartID());
            TransferComponentsPrimitivesToEditor();
        }

        public void SetState_CurrentSchComponentRemoveDisplayMode()
        {
            var component = GetState_CurrentSchComponent();

            // The view is told about the removal before the primitives leave the editor.
            LibraryViewNotifier().Notify_RemoveCurrentDisplayMode(component);
            TransferComponentsPrimitivesBackFromEditor();
            component.DeleteDisplayMode(component.GetState_DisplayMode());
            TransferComponentsPrimitivesToEditor();
        }

        /// <summary>
        /// Returns early when the part is already shown. Otherwise it changes the part inside a
        /// transfer pair so only that part's primitives end up in the editor, then recalculates
        /// painting and refreshes the view.
        /// </summary>
        public void SetState_CurrentSchComponentPartId(int partId)
        {
            var currentComponent = GetState_CurrentSchComponent();
            if (currentComponent.GetState_CurrentPartID() == partId)
            {
                return;
            }

            TransferComponentsPrimitivesBackFromEditor();
            currentComponent.SetState_CurrentPartID(partId);
            TransferComponentsPrimitivesToEditor();
            new BrPainting(this).Calculate();

            GetState_ViewNotifier().Notify_Update_ForGrafObject(currentComponent);
        }

        public int GetState_CurrentSchComponentPartId()
        {
            return GetState_CurrentSchComponent().GetState_CurrentPartID();
        }

        /// <summary>
        /// Same pattern as the part change, without recalculating painting. Returns early when the
        /// mode is already set.
        /// </summary>
        public void SetState_CurrentSchComponentDisplayMode(byte displayMode)
        {
            var component = GetState_CurrentSchComponent();
            if (component.GetState_DisplayMode() == displayMode)
            {
                return;
            }

            TransferComponentsPrimitivesBackFromEditor();
            component.SetState_DisplayMode(displayMode);
            TransferComponentsPrimitivesToEditor();

            GetState_ViewNotifier().Notify_Update_ForGrafObject(component);
        }

        public byte GetState_CurrentSchComponentDisplayMode()
        {
            return GetState_CurrentSchComponent().GetState_DisplayMode();
        }

        public string GetState_FolderGUID()
        {
            return DataObject.GetFolderGUID();
        }

        /// <summary>
        /// The notifier wraps a factory delegate that asks the helper for a library view notifier
        /// for this document.
        /// </summary>
        protected override ViewNotifier GetViewNotifier()
        {
            return new LibraryViewNotifier(() => SchDataModel.Instance.Helper.Document_CreateLibraryViewNotifier(this) as IViewNotifier);
        }

        /// <summary>
        /// Null if the view notifier does not implement ILibraryViewNotifier. Callers dereference
        /// the result directly.
        /// </summary>
        private ILibraryViewNotifier LibraryViewNotifier()
        {
            return GetState_ViewNotifier() as ILibraryViewNotifier;
        }

        public void AddSchComponent(ISch_Component component)
        {
            if (component is ISchComponent schComponent)
            {
                AddComponent(schComponent);
                LibraryViewNotifier().Notify_AddComponent(schComponent);
            }
        }

        /// <summary>
        /// RemoveComponent already notifies the view when the component was current, so the
        /// notification here is sent only for non-current components, to avoid a duplicate.
        /// </summary>
        public void RemoveSchComponent(ISch_Component component)
        {
            if (component is ISchComponent schComponent)
            {
                bool wasCurrent = GetState_CurrentSchComponent() == schComponent;
                RemoveComponent(schComponent);
                if (!wasCurrent)
                    LibraryViewNotifier().Notify_RemoveComponent(schComponent);
            }
        }

        /// <summary>
        /// Iterates this library's data object, not the editor contents.
        /// </summary>
        public ISch_Iterator SchLibIterator_Create()
        {
            return new SchLibraryIterator(DataObject);
        }

        /// <summary>
        /// Empties the document into the component. Every object found by the spatial iterator is
        /// detached from this document. Parameters named Designator or Comment (case-insensitive),
        /// which are the editing copies, are copied onto the component's own designator or comment.
        /// Everything else is handed to the component. DeleteAll then clears whatever remains.
        /// </summary>
        private void TransferComponentsPrimitivesBackFromEditorInternal(ISchComponent schComponent)
        {
            var iterator = GetSpatialIterator();

            foreach (SchBasicContainer schBasicContainer in iterator)
            {
                RemoveContainedObject(schBasicContainer);

                if (schBasicContainer is ISchParameter schParameter)
                {
                    string paramName = schParameter.GetState_Name();

                    // For example, a parameter named "designator" matches here, and its values
                    // overwrite the component's designator instead of being added as a new
                    // parameter.
                    if (string.Equals(paramName, "Designator", StringComparison.OrdinalIgnoreCase))
                    {
                        schParameter.I_CopyTo_ForgetOriginal(schComponent.GetState_Designator());
                    }
                    else if (string.Equals(paramName, "Comment", StringComparison.OrdinalIgnoreCase))
                    {
                        schParameter.I_CopyTo_ForgetOriginal(schComponent.GetState_Comment());
                    }
                    else
                    {
                        schComponent.AddContainedObject(schBasicContainer);
                    }
                }
                else
                {
                    schComponent.AddContainedObject(schBasicContainer);
                }
            }

            DeleteAll();
        }

        /// <summary>
        /// Only the outermost call (counter at 0) moves the primitives back into the current
        /// component and updates their accessibility. Nested calls just increase the counter.
        /// Undo/redo stacks are cleared on every call, because their entries refer to objects that
        /// have moved. Each call must be matched by TransferComponentsPrimitivesToEditor.
        /// </summary>
        public void TransferComponentsPrimitivesBackFromEditor()
        {
            if (inEditorTransferCount == 0)
            {
                var schComponent = GetState_CurrentSchComponent();
                if (schComponent != null)
                {
                    TransferComponentsPrimitivesBackFromEditorInternal(schComponent);
                    schComponent.UpdatePrimitivesAccessibility();
                }
            }

            ISCH_DocumentInterface serverDocument = ServerDocument();
            if (serverDocument != null)
            {
                SchDataModel.Instance.Helper.ServerDocument_ClearUndoRedoStacks(serverDocument);
            }
            inEditorTransferCount++;
        }

        /// <summary>
        /// Loads the current part's primitives from the component into this document and marks them
        /// accessible. The component's own designator and comment are never moved. When
        /// AlwaysShowCD is set and they are not hidden, their values are copied into
        /// editedDesignator and editedComment, which are shown instead. The document size is
        /// recomputed at the end.
        /// </summary>
        private void TransferComponentsPrimitivesToEditorInternal<T>(ISchComponent schComponent) where T : IBasicContainer
        {
            var iterator = GetSpatialIterator();
            iterator.SetContainer(schComponent as ISch_BasicContainer);
            // Limits the iteration to primitives of the part currently selected in the component.
            iterator.AddFilter_CurrentPartPrimitives();

            var designator = schComponent.GetState_Designator();
            var comment = schComponent.GetState_Comment();

            foreach (var graphicalObject in iterator.GetObjects<T>())
            {
                // If the component lacks a designator or a comment, every object is skipped and
                // nothing is loaded into the editor.
                if (designator == null || comment == null)
                    continue;

                if ((object)graphicalObject != designator && (object)graphicalObject != comment)
                {
                    // Detaches the object from the component before adding it here, so it has a
                    // single owner.
                    schComponent.RemoveContainedObject(graphicalObject);

                    AddContainedObject(graphicalObject);
                    graphicalObject.SetState_IsAccessible(true);
                    continue;
                }

                if (DataObject.GetAlwaysShowCD())
                {
                    if ((object)graphicalObject == designator && !designator.GetState_IsHidden())
                    {
                        designator.I_CopyTo_ForgetOriginal(editedDesignator);
                        // The editing designator gets the name "Designator", which the transfer
                        // back matches when copying it onto the real designator. It is shown
                        // without its name and made read-only with the visual read-only state.
                        editedDesignator.SetState_Name("Designator");
                        editedDesignator.SetState_ShowName(false);
                        editedDesignator.SetState_ReadOnlyState(TParameter_ReadOnlyState.eParameter_ReadOnlyState_Visual);

                        AddContainedObject(editedDesignator);
                        editedDesignator.SetState_IsAccessible(true);
                        continue;
                    }

                    if ((object)graphicalObject == comment && !comment.GetState_IsHidden())
                    {
                        // The copied comment keeps the name it receives from the component's
                        // comment, which the transfer back then matches as "Comment".
                        comment.I_CopyTo_ForgetOriginal(editedComment);

                        AddContainedObject(editedComment);
                        editedComment.SetState_IsAccessible(true);
                    }
                }
            }
            SetState_xSizeySize();
        }

        /// <summary>
        /// Decreases the counter. Only when it returns to 0 is the document emptied, with graphical
        /// objects removed and then DeleteAll, and the current component's part loaded again.
        /// Undo/redo stacks are cleared on every call. SplitIntoComponents pairs this with the back
        /// transfer in a finally block, so an exception there does not leave the counter raised.
        /// </summary>
        public void TransferComponentsPrimitivesToEditor()
        {
            inEditorTransferCount--;
            if (inEditorTransferCount == 0)
            {
                var component = GetCurrentComponent();
                ISchComponent schComponent = component;
                if (component != null)
                {
                    var primitives = GetSpatialIterator().GetObjects<IGraphicalObject>();
                    foreach (var obj in primitives)
                        RemoveContainedObject(obj);

                    DeleteAll();
                    TransferComponentsPrimitivesToEditorInternal<IGraphicalObject>(schComponent);
                }
            }

            ISCH_DocumentInterface serverDocument = ServerDocument();
            if (serverDocument != null)
            {
                SchDataModel.Instance.Helper.ServerDocument_ClearUndoRedoStacks(serverDocument);
            }
        }

        public ISch_LibraryRuleChecker Sch_LibraryRuleChecker_Create()
        {
            // Creates the checker once and returns the cached instance after that.
            return ruleChecker ?? (ruleChecker = SchDataModel.Instance.Helper.SchLib_LibraryRuleChecker_Create(this));
        }

        /// <summary>
        /// Releases the reference passed in and sets it to null; the cached checker field is
        /// reset when it holds the same checker.
        /// </summary>
        public void Sch_LibraryRuleChecker_Destroy(ref ISch_LibraryRuleChecker ruleChecker)
        {
            if (ruleChecker == null)
            {
                return;
            }
            if (ReferenceEquals(this.ruleChecker, ruleChecker))
            {
                this.ruleChecker = null;
            }
            ruleChecker.ReleaseComObject();
            ruleChecker = null;
        }

        /// <summary>
        /// Writes each top-level component to its own library file in outputDirectoryPath.
        /// Primitives are first returned to the current component so its copy is complete, and they
        /// are reloaded in the finally block. Components are replicated without keeping the
        /// original link, so stripping parameters or models and renaming never touch this library.
        /// </summary>
        public void SplitIntoComponents(string outputDirectoryPath, bool overwriteExistingFile, bool removeParameter, bool removeModel, bool removeBadCharactersFromName)
        {
            // Object kinds to strip from every copy. With neither flag set, the set stays empty
            // and stripping is skipped.
            var removeChildObjects = new TObjectSet();
            if (removeParameter)
            {
                removeChildObjects.Set(TObjectId.eParameter);
            }

            if (removeModel)
            {
                removeChildObjects.Set(TObjectId.eImplementation);
            }

            TransferComponentsPrimitivesBackFromEditor();
            try
            {
                // Holds the names already present, compared case-insensitively. When not
                // overwriting, names chosen during this run are added too, so two components with
                // the same library reference get different files.
                HashSet<string> existingFilePathHashSet = new HashSet<string>(Directory.GetFiles(outputDirectoryPath), StringComparer.OrdinalIgnoreCase);
                // A fresh library with no data object acts as a one-component container. It takes
                // its owner and its folder, life-cycle, revision-scheme and vault GUIDs from this
                // library.
                var outputDocument = (SchLib)Create(null);
                outputDocument.SetOwner(ServerDocumentBasic());
                outputDocument.SetState_FolderGUID(DataObject.GetFolderGUID());
                outputDocument.SetState_LifeCycleDefinitionGUID(DataObject.GetLifeCycleDefinitionGUID());
                outputDocument.SetState_RevisionNamingSchemeGUID(DataObject.GetRevisionNamingSchemeGUID());
                outputDocument.SetState_ReleaseVaultGUID(DataObject.GetReleaseVaultGUID());

                var schIterator = SchIterator.GetObjects<ISchComponent>(DataObject, TLookupDepth.eExcludeRecursiveOwner, TObjectId.eSchComponent);
                foreach (var obj in schIterator)
                {
                    if (obj.I_Replicate_ForgetOriginal() is not SchComponent component)
                    {
                        continue;
                    }

                    // The file name is the library reference with bad characters removed plus
                    // ".Schlib". For a component "RES", that gives "RES.Schlib" in the output
                    // directory.
                    var outputFilePath = Path.Combine(outputDirectoryPath, FileUtils.RemoveBadCharactersFromFileName(component.GetState_LibReference()) + ".Schlib");

                    if (!overwriteExistingFile)
                    {
                        outputFilePath = RtUtilEx.GetNextUniqueFileName(outputFilePath, existingFilePathHashSet);
                        existingFilePathHashSet.Add(outputFilePath);
                    }

                    if (removeBadCharactersFromName)
                    {
                        // Makes the library reference match the file name actually chosen,
                        // including any change from the unique-name step.
                        component.SetState_LibReference(FileUtils.GetFullFileNameWithoutExtension(outputFilePath));
                    }

                    if (removeChildObjects != default)
                    {
                        RemoveChildObjects(component, removeChildObjects);
                    }

                    // The component is added, saved in the latest package format, then removed, so
                    // each file contains just that one component.
                    outputDocument.AddComponent(component);

                    SaveLoadUtils.SaveLibraryFile(outputDocument, outputFilePath, TSerializerType.LibPackage, TFileFormatVersion.eLatest);

                    outputDocument.RemoveComponent(component);
                }
            }
            finally
            {
                TransferComponentsPrimitivesToEditor();
            }
        }

        /// <summary>
        /// Strips objects of the given kinds directly owned by the component and destroys them. The
        /// component's comment is kept even when parameters are stripped, because it is itself a
        /// parameter.
        /// </summary>
        private void RemoveChildObjects(ISchComponent component, TObjectSet objectsToRemove)
        {
            var schIterator = new SchIterator(component.GetSchDataContainer(), TLookupDepth.eExcludeRecursiveOwner, objectsToRemove);
            var comment = component.GetState_Comment();

            foreach (SchBasicContainer obj in schIterator)
            {
                if (obj != comment)
                {
                    component.RemoveContainedObject(obj);

                    obj.DestroyObject();
                }
            }
        }

        public ISch_Component GetState_SchComponentByLibRef(string libRef)
        {
            return GetState_ComponentByLibRef(libRef) as ISch_Component;
        }

        /// <summary>
        /// Clears errorMsg first. Returns false when there is no schematic server document;
        /// otherwise the result of the document's vault link is returned.
        /// </summary>
        public bool LinkDocumentToReleaseVault(string parameters, ref string errorMsg)
        {
            errorMsg = string.Empty;
            return ServerDocument() is ISCH_DocumentInterface document && document.LinkDocumentToReleaseVault(parameters, ref errorMsg);
        }

        /// <summary>
        /// Same pattern as LinkDocumentToReleaseVault, delegating the release to the server
        /// document.
        /// </summary>
        public bool ReleaseDocument(string parameters, ref string errorMsg)
        {
            errorMsg = string.Empty;
            return ServerDocument() is ISCH_DocumentInterface document && document.ReleaseDocument(parameters, ref errorMsg);
        }

        public void SetState_LifeCycleDefinitionGUID(string value)
        {
            this.DataObject.SetLifeCycleDefinitionGUID(value);
        }

        public string GetState_LifeCycleDefinitionGUID()
        {
            return this.DataObject.GetLifeCycleDefinitionGUID();
        }

        public void SetState_RevisionNamingSchemeGUID(string value)
        {
            this.DataObject.SetRevisionNamingSchemeGUID(value);
        }

        public string GetState_RevisionNamingSchemeGUID()
        {
            return this.DataObject.GetRevisionNamingSchemeGUID();
        }

        /// <summary>
        /// Determines the file kind from the name, then loads.
        /// </summary>
        public void LoadFromFile(string vfsAddress)
        {
            var fileKind = SchDataModel.Instance.Helper.GetFileKindFromFileName(vfsAddress);
            LoadFromFile(vfsAddress, fileKind);
        }

        /// <summary>
        /// Older library files load with the LibData serializer at format v05 and the V4 event
        /// handler. Package files load with LibPackage at the latest format and the V5 handler.
        /// Other file kinds load nothing.
        /// </summary>
        public void LoadFromFile(string vfsAddress, TFileKind fileKind)
        {
            switch (fileKind)
            {
                case TFileKind.eSCHLIB_DOC:
                    SaveLoadUtils.LoadLibraryFile(this, vfsAddress, TSerializerType.LibData, TFileFormatVersion.v05,
                        new SchLibraryV4LoadEventHandler(false));
                    break;
                case TFileKind.eSCHLIB_DOC_TOP:
                    SaveLoadUtils.LoadLibraryFile(this, vfsAddress, TSerializerType.LibPackage, TFileFormatVersion.eLatest,
                        new SchLibraryV5LoadEventHandler(false));
                    break;
            }
        }

        /// <summary>
        /// Always saves as a package in the latest format, whatever format the file was loaded
        /// from.
        /// </summary>
        public void SaveToFile(string vfsAddress)
        {
            SaveLoadUtils.SaveLibraryFile(this, vfsAddress, TSerializerType.LibPackage, TFileFormatVersion.eLatest);
        }

        /// <summary>
        /// When the vault changes from a non-empty GUID to a different one, every component's
        /// symbol item and revision GUIDs are cleared. Setting the first vault, or the same GUID in
        /// another letter case, leaves them untouched.
        /// </summary>
        public override void SetState_ReleaseVaultGUID(string value)
        {
            string valueToClear = GetState_ReleaseVaultGUID();
            if (!string.IsNullOrEmpty(valueToClear) && !string.Equals(valueToClear, value, StringComparison.OrdinalIgnoreCase))
            {
                var schDataLibraryIterator = new SchDataLibraryIterator(DataObject);
                schDataLibraryIterator.AddObjectIdFilter(new TObjectSet(TObjectId.eSchComponent));
                foreach (ISchDataObject schDataObject in schDataLibraryIterator)
                {
                    if (schDataObject.GetOwner() is ISchComponent schComponent)
                    {
                        schComponent.SetState_SymbolItemGUID(string.Empty);
                        schComponent.SetState_SymbolRevisionGUID(string.Empty);
                    }
                }
            }

            base.SetState_ReleaseVaultGUID(value);
        }

        public string GetState_CurrentSchComponentLibReference()
        {
            return GetState_CurrentSchComponent().GetState_LibReference();
        }

        /// <summary>
        /// The case-insensitive early return means changing only the letter case, for example "R1"
        /// to "r1", is ignored. A real change happens inside a transfer pair and refreshes the
        /// view.
        /// </summary>
        public void SetState_CurrentSchComponentLibReference(string value)
        {
            var schComponent = GetState_CurrentSchComponent();
            if (string.Equals(schComponent.GetState_LibReference(), value, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            TransferComponentsPrimitivesBackFromEditor();
            schComponent.SetState_LibReference(value);
            TransferComponentsPrimitivesToEditor();
            GetState_ViewNotifier().Notify_Update_ForGrafObject(schComponent);
        }

        public void SetState_IsSingleComponentMode(bool value)
        {
            isSingleComponentMode = value;
        }

        public ISch_LibraryValidator CreateLibraryValidator()
        {
            return SchDataModel.Instance.Helper.SchLib_CreateLibraryValidator(this);
        }

        protected override ISch_SelectionFilter CreateSelectionFilter()
        {
            return SchDataModel.Instance.Helper.SchLib_CreateSelectionFilter() as ISch_SelectionFilter;
        }

        public int GetState_NewComponentCount()
        {
            return newComponentCount;
        }

        public ISchComponent GetState_CurrentSchComponent()
        {
            return GetCurrentComponent();
        }

        /// <summary>
        /// Components whose data container is not an ISchDataComponent are silently skipped.
        /// </summary>
        public void AddComponent(ISchComponent component)
        {
            if (component.GetSchDataContainer() is ISchDataComponent schDataComponent)
            {
                DataObject.AddComponent(schDataComponent);
            }
        }

        /// <summary>
        /// Does nothing for components not in the list. A current component is first announced as
        /// removed, then unset, which returns its edited primitives to it. After that its entry is
        /// deleted and its ownership fields are reset.
        /// </summary>
        public void RemoveComponent(ISchComponent component)
        {
            var componentList = DataObject.GetComponentList();
            int index = componentList.IndexOf(component.GetSchDataContainer());
            if (index < 0)
            {
                return;
            }

            var currentComponent = GetState_CurrentSchComponent();
            if (currentComponent != null && currentComponent == component)
            {
                LibraryViewNotifier().Notify_RemoveComponent(currentComponent);

                SetState_CurrentSchComponent(null);
            }

            componentList.Delete(index);

            ResetOwnershipFields(component as SchContainedObject);
        }

        /// <summary>
        /// Adds the component, then broadcasts message code 1 with it.
        /// </summary>
        public void RegisterComponentWithComponentLibrary(ISchComponent component)
        {
            AddComponent(component);

            var robotManager = IoCProvider.ResolveOptional<IRobotManager>();
            robotManager?.SendMessage(this, Consts.c_BroadCast, 1, component);
        }

        /// <summary>
        /// Removes the component and broadcasts the same message code used for registration.
        /// </summary>
        public void CancelComponentLibraryRegistration(ISchComponent component)
        {
            RemoveComponent(component);

            var robotManager = IoCProvider.ResolveOptional<IRobotManager>();
            robotManager?.SendMessage(this, Consts.c_BroadCast, 1, component);
        }

        /// <summary>
        /// Collects the library reference of every component in this library, case-insensitively.
        /// On a clash, "_1" is appended and then incremented with RtUtilEx.IncrementStringAsNumber
        /// until unused. For example, "RES" clashes, so "RES_1" is tried and advanced if it is also
        /// taken. A free name is left unchanged.
        /// </summary>
        public void NameUniquelyInLibrary(ISchComponent component)
        {
            var libraryReferenceHashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var schDataLibraryIterator = new SchDataLibraryIterator(DataObject);
            schDataLibraryIterator.AddObjectIdFilter(new TObjectSet(TObjectId.eSchComponent));
            foreach (ISchDataObject schDataObject in schDataLibraryIterator)
            {
                if (schDataObject.GetOwner() is ISchComponent schComponent)
                {
                    libraryReferenceHashSet.Add(schComponent.GetState_LibReference());
                }
            }

            var libRef = component.GetState_LibReference();
            if (libraryReferenceHashSet.Contains(libRef))
            {
                libRef = $"{libRef}_1";
                while (libraryReferenceHashSet.Contains(libRef))
                {
                    RtUtilEx.IncrementStringAsNumber(ref libRef);
                }

                component.SetState_LibReference(libRef);
            }
        }

        /// <summary>
        /// Returns the first component whose library reference matches case-insensitively, or null.
        /// </summary>
        public ISchComponent GetState_ComponentByLibRef(string libRef)
        {
            var componentList = DataObject.GetComponentList();

            var componentCount = componentList.Count();
            for (int i = 0; i < componentCount; i++)
            {
                if (GetOwnerByDataObject(componentList.Get(i)) is ISchComponent schComponent && string.Equals(schComponent.GetState_LibReference(), libRef, StringComparison.OrdinalIgnoreCase))
                {
                    return schComponent;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the list's contents with the library's components.
        /// </summary>
        public void GetComponentsList(ISafeInterfaceList list)
        {
            list.Clear_ISafeInterfaceList();

            var componentList = DataObject.GetComponentList();

            int componentCount = componentList.Count();
            for (int i = 0; i < componentCount; i++)
            {
                if (this.GetOwnerByDataObject(componentList.Get(i)) is ISchComponent schComponent)
                {
                    list.Add_ISafeInterfaceList(schComponent);
                }
            }
        }

        public bool LibIsEmpty()
        {
            return DataObject.GetComponentList().Count() == 0;
        }

        /// <summary>
        /// Reloads the editor from the current component without touching the counter or the undo
        /// stacks, and only when no transfer is open. It loads IBasicContainer objects rather than
        /// only graphical ones.
        /// </summary>
        public void ReloadObjectsInEditor()
        {
            if (inEditorTransferCount == 0)
            {
                var currentSchComponent = GetState_CurrentSchComponent();
                if (currentSchComponent != null)
                {
                    TransferComponentsPrimitivesBackFromEditorInternal(currentSchComponent);
                    TransferComponentsPrimitivesToEditorInternal<IBasicContainer>(currentSchComponent);
                }
            }
        }

        public int ComponentCount()
        {
            return DataObject.GetComponentList().Count();
        }

        /// <summary>
        /// Only when the editor workspace call returns true does it finish the import and run a
        /// transfer pair, so the editor shows the imported state.
        /// </summary>
        private bool DoImportFromUser(bool forceLinkToVault)
        {
            PreProcess_Import_FromUser();

            if (SchDataModel.Instance.Helper.SchLib_ShowLibraryEditorWorkSpace(this, forceLinkToVault))
            {
                PostProcess_Import_FromUser();
                TransferComponentsPrimitivesBackFromEditor();
                TransferComponentsPrimitivesToEditor();
                return true;
            }
            return false;
        }

        public bool LinkToVault()
        {
            return DoImportFromUser(false);
        }

        /// <summary>
        /// Gathers every hotspot of every line at any owner depth, including lines inside
        /// components. The hotspot array is reset before each line and is indexed from 1 to its
        /// count.
        /// </summary>
        public ILocationArray GetState_OpenEndLocations()
        {
            var locationArray = new LocationArray();
            var hotSpotArray = HotSpotArrayFactory.Instance.CreateHotSpotArray();

            var lines = SchIterator.GetObjects<IGraphicalObject>(DataObject, TLookupDepth.eAllOwners, TObjectId.eSchLine);
            foreach (var graphicalObject in lines)
            {
                hotSpotArray.Reset();
                hotSpotArray.AddObjectHotSpots(graphicalObject);
                var hotSpotCount = hotSpotArray.GetState_Count();

                for (int i = 1; i <= hotSpotCount; i++)
                {
                    locationArray.AddLocation(hotSpotArray.GetState_HotSpot(i));
                }
            }

            return locationArray;
        }

        /// <summary>
        /// Falls back to an empty string when the server or its preferences are not available. The
        /// wrapper is disposed on every path.
        /// </summary>
        public override string GetPopupMenuID()
        {
            var sch_Server = IoCProvider.ResolveOptional<ISch_ServerInterface>();
            using (var schPreferences = new ComWrapperExt<ISch_Preferences>(sch_Server?.GetState_SchPreferences(), sch_Server, false))
            {
                if (schPreferences.Value != null)
                {
                    return schPreferences.Value.Get_LibMenuID();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The sheet is centred on the origin. For example, a 1000 by 800 sheet gives left -500,
        /// bottom -400, right 500 and top 400. The sheet style is updated first so the size is
        /// current.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            Update_SheetStyle();
            var sizeX = GetState_SheetSizeX();
            var sizeY = GetState_SheetSizeY();
            return new TCoordRect { Left = -sizeX / 2, Bottom = -sizeY / 2, Right = sizeX / 2, Top = sizeY / 2 };
        }

        /// <summary>
        /// Lets every component mark its style entries, then marks this document's own.
        /// </summary>
        public override void MarkStyleEntryInStyleTable()
        {
            var componentList = DataObject.GetComponentList();
            var componentCount = componentList.Count();
            for (int i = 0; i < componentCount; i++)
            {
                (GetOwnerByDataObject(componentList.Get(i)) as ISchComponent)?.MarkStyleEntryInStyleTable();
            }

            base.MarkStyleEntryInStyleTable();
        }

        public bool GetState_IsSingleComponentMode()
        {
            return isSingleComponentMode;
        }

        /// <summary>
        /// Copies an edited parameter onto the current component. A designator is matched by type;
        /// any other parameter is matched by name. Begin and end update notifications are paired on
        /// every path, including a missing target or an exception. Drawing is disabled during the
        /// copy, and broadcasts with codes 2 and 3 surround it.
        /// </summary>
        public void SynchronizeLibraryParameters(ISchParameter parameter)
        {
            var schComponent = GetState_CurrentSchComponent();
            if (schComponent == null)
            {
                return;
            }

            LibraryViewNotifier().Notify_BeginUpdate();
            var parameterInComponent = (parameter is IDesignator) ? schComponent.GetState_Designator() : schComponent.GetState_ParameterByName(parameter.GetState_Name());

            if (parameterInComponent == null)
            {
                LibraryViewNotifier().Notify_EndUpdate();
                return;
            }

            var robotManager = IoCProvider.ResolveOptional<IRobotManager>();
            robotManager?.SendMessage(parameterInComponent, Consts.c_BroadCast, 2, Consts.c_NoEventData);

            parameterInComponent.SetEnableDraw(false);
            parameterInComponent.GraphicallyInvalidate();
            parameterInComponent.PreProcess_Import_FromUser();

            try
            {
                // Copies while keeping the original link, unlike the editor transfers, which
                // forget it.
                parameter.I_CopyTo_KeepOriginal(parameterInComponent);
            }
            finally
            {
                parameterInComponent.PostProcess_Import_FromUser();
                parameterInComponent.SetEnableDraw(true);
                parameterInComponent.GraphicallyInvalidate();

                if (robotManager != null)
                    robotManager.SendMessage(parameterInComponent, Consts.c_BroadCast, 3, Consts.c_NoEventData);

                LibraryViewNotifier().Notify_EndUpdate();
            }
        }
    }
}
