/*
 * Holds the state of one open document and links its data model, its tree view panel and a native
 * 3D scene viewer. Every viewer change goes through ProcessCommand, which takes the
 * waitingForRender lock, sends a Command through CppBridge and applies the parsed callback to the
 * document. A background loop started by the constructor takes the same lock about every 10 ms to
 * render or update. Parts come from PCB, STEP or saved document files; each is added to the
 * viewer, registered in the data model and shown as a tree node, and mates, selection, visibility
 * and operation modes are kept in step across those three places. Undoable edits push operations
 * onto OperationsStack unless pushing is suppressed, and registered subscribers get broadcast
 * notifications filtered by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Threading;
using System.Threading.Tasks;
using CSharpPlugin.FormsHelper.UI;
using RT_2DObject;
using RT_2DObject.MathStructures;
using RT_ClientServerInterface;
using RT_MBA;
using RT_MBA.DataModel;
using RT_MBA.Messages;
using RT_MBA.Notifications;
using RT_MBA.Types;
using RT_MBA.ViewConfiguration;
using RT_SystemDesign.ECO;
using CSharpPlugin.PCBLoad.Legacy;
using CSharpPlugin.Utils;
using CSharpPlugin.Messages;
using CSharpPlugin.Panels.PanelUtils;
using Melnotro.Controls.Wpf;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Messages.ProcessorMessages;
using CSharpPlugin.Panels.MessagesManager;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.DocumentPanel;
using CSharpPlugin.Operations;
using RT_MBA.GeneralConfiguration;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.Export;
using CSharpPlugin.PCBLoad.Serialization;
using MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration;
using MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration;
using MultiBoardAssembly.DocumentPanel.Views;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace CSharpPlugin
{
  public partial class DocumentViewInstance : IMBA_NotificationPublisher
  {
    /// <summary>
    /// Used in two ways: as the monitor object that the render loop and every viewer call lock, and
    /// as the flag asking the next loop tick for a full render instead of a plain update.
    /// </summary>
    private class RenderingLocker
    {
      public bool NeedRender { get; set; }
      public RenderingLocker() { }
    }

    /// <summary>
    /// InProcess is the enum's first value and the field is never set in the constructor, so
    /// rendering starts at once. Paused only skips ticks, while Stopped ends the loop for good
    /// because neither RenderingStateSetPause nor RenderingStateContinue leaves Stopped.
    /// </summary>
    private enum RenderingState
    {
      InProcess,
      Paused,
      Stopped
    }

    public Document Document { get; set; }
    public EditorView DocumentView { get; set; }
    public UIntPtr SceneViewer { get; set; }
    public MainForm DocumentViewForm { get; set; }
    /// <summary>
    /// Holds undoable operations; methods below push onto it only when PushingSuppressed is false,
    /// so callers can group several changes into one operation.
    /// </summary>
    public OperationsStack OperationsStack { get; private set; }
    public PluginServerModule ServerModule { get; private set; }

    public DocumentTreeViewPanelRoot TreeViewPanelDataContext { get; set; }

    public OperationMode OperationMode { get; set; }
    /// <summary>
    /// UID of the part whose components are being moved, mated or measured. SwitchMode sets it to
    /// -1 before choosing a mode, and the selection code treats -1 as no part in edit.
    /// </summary>
    public int EditingPartUID { get; set; }
    /// <summary>
    /// The mate chosen through the tree view's mates folders. UpdateSelectionFromTreeView sets it,
    /// and it is cleared when no mate is selected or when the height limit removes that mate.
    /// </summary>
    public MatingPair CurrentMate { get; set; }

    /// <summary>
    /// Passed to each operation that is pushed so that undo can restore the view;
    /// ApplyPartDesignData copies it before its viewer work instead of passing it directly.
    /// </summary>
    public CameraState CurrentCameraState { get; set; }
    public ViewConfiguration ViewConfig { get; set; }
    public ConfigurationViewModel ConfigurationViewModel { get; private set; }

    //Read: ObjectsCutter.cs
    public ObjectsCutter ObjectsCutter { get; private set; }

    //Making unique IDs for treeview nested MBA nodes
    private Dictionary<string, int> nestedMBAIDsMap = new Dictionary<string, int>();

    //Rendering
    private RenderingLocker waitingForRender;
    private RenderingState renderingState;
    /// <summary>
    /// Both commands are built once in the constructor and reused on every render loop tick; they
    /// differ only in the first integer argument, 1 for the render command and 0 for the update
    /// command.
    /// </summary>
    private Command.ExportedVariant exportedVariantRenderingCommand;
    private Command.ExportedVariant exportedVariantUpdatingCommand;

    //Subscribers
    private Dictionary<IMBA_NotificationSubscriber, TMBA_NotificationKindSet> subscribers = new Dictionary<IMBA_NotificationSubscriber, TMBA_NotificationKindSet>();

    //Distances
    private DistanceSetter matingDistanceSetter;
    /// <summary>
    /// Built on first access, so constructing this instance does not create the setter.
    /// </summary>
    public DistanceSetter MatingDistanceSetter
    {
      get
      {
        if (matingDistanceSetter == null)
        {
          matingDistanceSetter = new DistanceSetter(this);
        }

        return matingDistanceSetter;
      }
    }

    //Mates
    private HashSet<MatingPair> cachedMates = new HashSet<MatingPair>();

    /// <summary>
    /// Order matters: the Document must exist before the form and editor view that wrap it, and the
    /// native view is created from the editor view's handle, so SceneViewer is set before any
    /// command is sent. waitingForRender is assigned before anything that locks it, and the render
    /// loop starts last, after the two commands it sends are built.
    /// </summary>
    public DocumentViewInstance(PluginServerModule serverModule, string kind, string fileName)
    {
      ServerModule = serverModule;

      Document = new Document(this, kind, fileName);
      DocumentViewForm = new MainForm(this);
      DocumentView = new EditorView(DocumentViewForm, "DocumentView", Document);
      Document.AddView(DocumentView);
      // SceneViewer is the handle that every later CppBridge call in this class targets.
      SceneViewer = CppBridge.CreateView(DocumentView.GetHandle());

      waitingForRender = new RenderingLocker();

      ObjectsCutter = new ObjectsCutter(this);
      ViewConfig = new ViewConfiguration(this);
      // CreateViewConfigurationPanel assigns ConfigurationViewModel, which
      // ResetViewConfigurationToSystemDefaults reloads on the next line, so these two calls must
      // stay in this order.
      CreateViewConfigurationPanel();
      ResetViewConfigurationToSystemDefaults();


      OperationsStack = new OperationsStack(this);
      TreeViewPanelDataContext = new DocumentTreeViewPanelRoot(this);
      DocumentViewForm.SetEventsListener(this);

      exportedVariantRenderingCommand = new Command(Command.CommandType.Command_Update, 1, 0, null, null, null).GetExportedVariant();
      exportedVariantUpdatingCommand = new Command(Command.CommandType.Command_Update, 0, 0, null, null, null).GetExportedVariant();

      // The loop runs as a thread-pool task for the life of the viewer and returns only after
      // StopViewer sets the Stopped state.
      Task.Run(() => RenderingThread());
    }

    /// <summary>
    /// Copies the server-wide view settings into this document's ViewConfig, then reloads the panel
    /// view model so the panel shows the copied values.
    /// </summary>
    public void SetDocumentViewConfigurationFromGlobalPreferences()
    {
      ViewConfig.CopyFrom(ServerModule.GlobalViewConfig);
      ConfigurationViewModel.Reload();
    }

    /// <summary>
    /// The reset goes through the IMBA_ViewConfiguration interface and is followed by a reload so
    /// the panel does not keep showing the old values.
    /// </summary>
    public void ResetViewConfigurationToSystemDefaults()
    {
      ((IMBA_ViewConfiguration)ViewConfig).ResetToDefaults();
      ConfigurationViewModel.Reload();
    }

    /// <summary>
    /// Builds the view configuration panel: a view model bound to the document's view configuration
    /// and notification publisher, its imports filled by the server module's composition service,
    /// reloaded, then placed in a panel form that is registered with the Document as an extra view.
    /// </summary>
    private void CreateViewConfigurationPanel()
    {
      IMBA_ViewConfiguration viewConfiguration = Document.GetState_ViewConfiguration();
      IMBA_NotificationPublisher viewConfigurationNotificationPublisher = Document.GetState_NotificationPublisher();

      ConfigurationViewModel = new ConfigurationViewModel(viewConfigurationNotificationPublisher, new MultiboardAssemblyDocumentRepository(viewConfiguration));
      // Imports are filled before Reload so the view model has its dependencies when it first
      // reads values.
      ServerModule.ComponentCompositionService.SatisfyImportsOnce(ConfigurationViewModel);

      ConfigurationViewModel.Reload();

      var panelView = new MultiboardAssemblyViewConfigurationControl
      {
        DataContext = ConfigurationViewModel
      };

      var form = new MultiBoardAssemblyPanelForm
      {
        Text = "View Configuration"
      };

      form.SetView(panelView);

      var editorView = new MultiBoardAssemblyPanelView(form, "MultiBoardAssemblyConfigurationView", Document);
      Document.AddView(editorView);
    }

    #region Rendering
    /// <summary>
    /// Only moves InProcess to Paused; a Stopped loop stays stopped.
    /// </summary>
    public void RenderingStateSetPause()
    {
      if (renderingState == RenderingState.InProcess)
        renderingState = RenderingState.Paused;
    }

    public void RenderingStateContinue()
    {
      // Only moves Paused back to InProcess, so a loop that was never paused or was stopped is
      // unchanged.
      if (renderingState == RenderingState.Paused)
        renderingState = RenderingState.InProcess;
    }

    /// <summary>
    /// Polls about every 10 ms. Each tick sends either a full render command (when NeedRender is
    /// set) or a plain update command, then frees the viewer's cached callbacks. The state is
    /// checked again under the lock, so no tick uses the viewer after Stopped is set.
    /// </summary>
    private void RenderingThread()
    {
      while (true)
      {
        Thread.Sleep(10);

        // These checks run without the lock, so a stopped or paused loop does not wait on viewer
        // calls made by other threads.
        if (renderingState == RenderingState.Stopped)
          return;

        if (renderingState == RenderingState.Paused)
          continue;

        lock (waitingForRender)
        {
          if (renderingState == RenderingState.Stopped)
            return;

          IntPtr callbackPointer;

          // NeedRender is cleared only after the render command is sent under the lock, so a
          // ForceRender that arrives during this tick waits for the lock and its request is kept
          // for a later tick.
          if (waitingForRender.NeedRender)
          {
            CppBridge.ProcessCommand(SceneViewer, exportedVariantRenderingCommand, out callbackPointer);
            waitingForRender.NeedRender = false;
          }
          else
          {
            CppBridge.ProcessCommand(SceneViewer, exportedVariantUpdatingCommand, out callbackPointer);
          }

          // The callbackPointer of these loop commands is never read; the viewer's cached
          // callbacks are released on every tick instead.
          CppBridge.DeleteCachedCallbacks(SceneViewer);
        }
      }
    }

    //Public interface to 3D Viewer
    public ViewerCallback.ViewerCallback ProcessCommand(Command.CommandType commandType)
    {
      // Shorthand for a command with no arguments; it goes through the locking overload, so its
      // callback is also applied to the document.
      return ProcessCommand(new Command(commandType, 0, 0, null, null, null));
    }

    /// <summary>
    /// Only raises the flag under the lock; the render itself happens on the next loop tick that
    /// finds the state InProcess.
    /// </summary>
    public void ForceRender()
    {
      lock (waitingForRender)
      {
        waitingForRender.NeedRender = true;
      }
    }

    /// <summary>
    /// Stopped is set before the lock is taken, so a loop tick already waiting for the lock sees
    /// Stopped on its second check and returns without sending commands to the destroyed view.
    /// </summary>
    public void StopViewer()
    {
      renderingState = RenderingState.Stopped;
      lock (waitingForRender)
      {
        CppBridge.DestroyView(SceneViewer);
        waitingForRender.NeedRender = true;
      }
    }
    #endregion

    /// <summary>
    /// Looks for the part first as a PCB board node and then as a STEP file node, then flips
    /// IsLocked on that tree node.
    /// </summary>
    public void InvertPartLocking(int partUID)
    {
      DocumentTreeItemBase partItem = TreeViewPanelDataContext.FindRecursiveChild(partUID, TreeViewPanelItem.Type.PCBBoard);
      if (partItem == null)
      {
        partItem = TreeViewPanelDataContext.FindRecursiveChild(partUID, TreeViewPanelItem.Type.Stepfile);
      }
      partItem.IsLocked = !partItem.IsLocked;
    }

    /// <summary>
    /// Returns early when the layer already has the requested state, so repeated tree events send
    /// no extra viewer command; the flag goes to the viewer as the string "1" or "0".
    /// </summary>
    public void LayerVisibleChangedFromTreeView(int partUID, int layerUID, bool isVisible)
    {
      var board = Document.FindPart(partUID);
      var layer = board.LayerStack[layerUID];

      if (layer.IsVisible == isVisible)
        return;

      layer.IsVisible = isVisible;
      ProcessCommand(new Command(Command.CommandType.Command_SetLayerVisible, partUID, layerUID, isVisible ? "1" : "0", null, null));
    }

    /// <summary>
    /// Same pattern as layer visibility, with the component looked up inside its part, but this
    /// change also marks the document modified.
    /// </summary>
    public void ComponentTransparentChangedFromTreeView(int partUID, int componentUID, bool isTransparent)
    {
      PCBLoad.MBoardComponent component = Document.FindPart(partUID).GetComponent(componentUID);
      if (component.IsTransparent == isTransparent)
        return;

      component.IsTransparent = isTransparent;
      ProcessCommand(new Command(Command.CommandType.Command_SetComponentTransparent, partUID, componentUID, isTransparent ? "1" : "0", null, null));
      Document.SetModified(true);
    }

    /// <summary>
    /// Unlike the component case, the flag goes to the viewer as the second integer argument, 1 or
    /// 0, instead of a string.
    /// </summary>
    public void PartTransparentChangedFromTreeView(int partUID, bool isTransparent)
    {
      var part = Document.FindPart(partUID);
      if (part.IsTransparent == isTransparent)
        return;

      part.IsTransparent = isTransparent;
      ProcessCommand(new Command(Command.CommandType.Command_SetPartTransparent, partUID, isTransparent ? 1 : 0, null, null, null));
      Document.SetModified(true);
    }

    /// <summary>
    /// Updates the data, tells the viewer, then pushes a lock or unlock operation; when the caller
    /// has suppressed pushing, no operation is recorded here.
    /// </summary>
    public void PartLockingChangedFromTreeView(int partUID, bool isLocked)
    {
      PCBLoad.PartDesignData part = Document.FindPart(partUID);
      if (part.IsLocked == isLocked)
        return;

      part.IsLocked = isLocked;
      ProcessCommand(new Command(Command.CommandType.Command_SetAssemblyLocking, partUID, part.IsLocked ? 1 : 0, null, null, null));

      if (!OperationsStack.PushingSuppressed)
      {
        Operation op;
        if (isLocked)
        {
          op = new OperationLockAssembly(OperationsStack, OperationsStack.DocumentViewInstance.CurrentCameraState, partUID);
        }
        else
        {
          op = new OperationUnlockAssembly(OperationsStack, OperationsStack.DocumentViewInstance.CurrentCameraState, partUID);
        }
        OperationsStack.Push(op);
      }
    }

    //Viewer: low-level 3D Viewer commands
    //Parsing the response can be found in the ViewerCallbacksHelper class
    public ViewerCallback.ViewerCallback ProcessCommand_internalWithoutLocking(Command command)
    {
      // Sends the command without taking the lock; callers must already hold waitingForRender, as
      // AddDesignDataToViewer and the height-limit code do, so the render loop cannot send
      // commands to the viewer at the same time.
      Command.ExportedVariant commandExported = command.GetExportedVariant();
      IntPtr callbackPointer;
      CppBridge.ProcessCommand(SceneViewer, commandExported, out callbackPointer);
      ViewerCallback.ViewerCallback viewerCallback = ViewerCallback.ViewerCallback.FromPtr(this, command, callbackPointer);
      // Cached callbacks are released here only when a callback was parsed; otherwise the render
      // loop's release on each tick handles them.
      if (viewerCallback != null)
      {
        CppBridge.DeleteCachedCallbacks(SceneViewer);
      }

      return viewerCallback;
    }

    /// <summary>
    /// The lock covers both the viewer call and the application of its callback, so the render loop
    /// cannot run between them. C# locks are re-entrant, so methods that already hold the lock may
    /// call this.
    /// </summary>
    public ViewerCallback.ViewerCallback ProcessCommand(Command command)
    {
      //Method is thread-safe
      //Rendering is paused locking the object, then released when callback is parsed
      lock (waitingForRender)
      {
        ViewerCallback.ViewerCallback viewerCallback = ProcessCommand_internalWithoutLocking(command);

        //Some of 3D Viewer callbacks can modify the document
        ViewerCallbacksHelper.ApplyViewerCallback(this, viewerCallback);

        return viewerCallback;
      }
    }

    /// <summary>
    /// Selected top-level parts are collected first and deleted afterwards, because deleting
    /// removes entries from the same super-assembly list. Pushing is suppressed during the deletes
    /// so the mate removals inside push nothing, then one OperationRemovePart holding every removed
    /// part, mate and tree node is pushed at the end.
    /// </summary>
    public void DeleteSelectedModules()
    {
      var superassemblies = (Document.GetState_DataModel().GetSuperAssemblies() as MBA2ArrayList).Items;
      var selectedParts = new List<PCBLoad.PartDesignData>();

      foreach (IMBA_CoreObjectDataModel dctv in superassemblies)
      {
        var part = dctv as PCBLoad.PartDesignData;
        if (part.IsSelected)
        {
          selectedParts.Add(part);
        }
      }

      var deletedParts = new List<KeyValuePair<string, PCBLoad.PartDesignData>>();
      var deletedMates = new List<MatingPair>();
      var deletedNodes = new List<Tuple<DocumentTreeNode, DocumentTreeNode>>();

      OperationsStack.StartPushingSuppressing();
      foreach (PCBLoad.PartDesignData part in selectedParts)
      {
        // A part is deleted through the unique ID under which it was registered in the data model;
        // parts whose lookup gives null or an empty string are skipped.
        var uniqueId = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssemblyDataModelUniqueID(part);
        if (!String.IsNullOrEmpty(uniqueId))
        {
          DeleteModule(uniqueId, ref deletedParts, ref deletedMates, ref deletedNodes);
        }
      }
      OperationsStack.StopPushingSuppressing();

      var op = new OperationRemovePart(OperationsStack, CurrentCameraState, deletedParts, deletedMates, deletedNodes);
      OperationsStack.Push(op);
    }

    /// <summary>
    /// A selected part gives one ASSEMBLY selection with ComponentUID -1, and its selected
    /// components are then not listed; an unselected part adds its selected components instead.
    /// </summary>
    public List<Selection> GetSelections()
    {
      var result = new List<Selection>();

      var superassemblies = (Document.GetState_DataModel().GetSuperAssemblies() as MBA2ArrayList).Items;

      foreach (IMBA_CoreObjectDataModel dctv in superassemblies)
      {
        var part = dctv as PCBLoad.PartDesignData;
        if (part.IsSelected)
        {
          var selection = new Selection();
          selection.TypeOfSelection = Selection.SelectionType.ASSEMBLY;
          selection.SuperassemblyUID = part.InternalUID;
          selection.ComponentUID = -1;

          result.Add(selection);
        }
        else
        {
          var selections = part.GetSelectedComponents();
          result.AddRange(selections);
        }
      }

      return result;
    }

    public void DeleteModule(IDM_SystemDesignModule dataModelModule, ref List<KeyValuePair<string, PCBLoad.PartDesignData>> deletedParts, ref List<MatingPair> deletedMates, ref List<Tuple<DocumentTreeNode, DocumentTreeNode>> deletedNodes)
    {
      // Resolves the module to its data model unique ID and forwards to the string overload.
      DeleteModule(dataModelModule.DM_UniqueId(), ref deletedParts, ref deletedMates, ref deletedNodes);
    }

    /// <summary>
    /// Removes every super-assembly related to the unique ID: its mates, its tree node and any tree
    /// ancestors left empty, its viewer geometry and its data model entry. The ref lists collect
    /// what was removed so the caller can build an undo operation, and the document is recompiled
    /// once at the end.
    /// </summary>
    public void DeleteModule(string dm_uniqueId, ref List<KeyValuePair<string, PCBLoad.PartDesignData>> deletedParts, ref List<MatingPair> deletedMates, ref List<Tuple<DocumentTreeNode, DocumentTreeNode>> deletedNodes)
    {
      //Обнуляются предыдущие выделения
      ProcessCommand(new Command(Command.CommandType.Update_Highlighting, 0, 0, "|", null, null));
      var dmDocument = (Document.GetState_DataModel() as MBA2DocumentDataModel);

      foreach (IMBA_PartDataModel superAssembly in dmDocument.GetRelatedSuperAssemblies(dm_uniqueId))
      {
        PCBLoad.PartDesignData part = superAssembly as PCBLoad.PartDesignData;
        deletedParts.Add(new KeyValuePair<string, PCBLoad.PartDesignData>(dm_uniqueId, part));

        // Each mate is copied into deletedMates before RemoveMatingPair removes the original from
        // the cache, tree, viewer and data model.
        foreach (var deleteMate in dmDocument.GetMates().GetMatesListForAssembly(part))
        {
          deletedMates.Add(new MatingPair(deleteMate));
          RemoveMatingPair(deleteMate);
        }

        //Удаление TreeNode
        DocumentTreeItemBase DctvItem = TreeViewPanelDataContext.FindRecursiveChild(part.InternalUID, TreeViewPanelItem.Type.PCBBoard);
        if (DctvItem == null)
        {
          DctvItem = TreeViewPanelDataContext.FindRecursiveChild(part.InternalUID, TreeViewPanelItem.Type.Stepfile);
        }

        // The part's tree node is first removed from its direct parent; the loop below then climbs
        // through any ancestors left empty.
        DocumentTreeItemBase dctvParentOfDeleted = DctvItem.ParentNode;
        dctvParentOfDeleted.RemoveChildren(DctvItem.TreeDataModelItem.InternalItemUID);

        Tuple<DocumentTreeNode, DocumentTreeNode> newlyRemovedNodes = null;
        // Walks upward while the current ancestor has no children, removing each empty ancestor
        // from its own parent; it stops at the first ancestor that still has children or above the
        // root.
        while (
            (dctvParentOfDeleted != null)
            && (dctvParentOfDeleted.Children.Count == 0)
            )
        {
          if (dctvParentOfDeleted.TreeDataModelItem.NodeType == TreeViewPanelItem.Type.MBA)
          {
            //Delete the node that is outdated
            var nestedMBAUniqueIdSplits = dm_uniqueId.Split('+');
            // For an empty nested document node, the '+'-separated segment of the unique ID at
            // index GetLevel() is its nested ID. For example, with ID "A+B+P" and an empty node at
            // level 1, segment "B" is dropped from nestedMBAIDsMap and its data model node is
            // looked up.
            int potentialNodeLevel = dctvParentOfDeleted.GetLevel();
            var nestedMBAUniqueId = nestedMBAUniqueIdSplits[potentialNodeLevel];
            nestedMBAIDsMap.Remove(nestedMBAUniqueId);

            //Delete the data model node
            newlyRemovedNodes = dmDocument.GetTree().FindNode(n => n.DataModelUniqueId == nestedMBAUniqueId, dmDocument.GetTree());
          }
          dctvParentOfDeleted.ParentNode?.RemoveChild(dctvParentOfDeleted as DocumentTreeViewPanelItem);

          dctvParentOfDeleted = dctvParentOfDeleted.ParentNode;
        }

        // Item1 is the node found and Item2 its parent; the pair is recorded in deletedNodes so
        // the removal can be reversed.
        if (newlyRemovedNodes != null)
        {
          var nestedMBAParentNode = newlyRemovedNodes.Item1;
          newlyRemovedNodes.Item2.RemoveChild(nestedMBAParentNode);
          deletedNodes.Add(newlyRemovedNodes);
        }

        //Убирание модели из Viewer
        RemoveDesignDataFromViewer(part);

        //Убирание модели из DataModel
        dmDocument.RemoveSuperAssembly(superAssembly.GetECOProperties().GetSourceUniqueID());
      }
      // Selection is rebuilt once, after all related parts are gone, then the document is marked
      // modified and recompiled.
      UpdateSelectionFromTreeView();

      Document.SetModified(true);
      Document.CompileDocument();
    }

    public void RemoveMatingPair(MatingPair mate)
    {
      // Placements are captured before anything changes so an undo operation can restore
      // positions; for a component mate the capture uses ItemB's part, otherwise -1 is passed.
      var placementsBeforeMateHybridDpi = new PlacementsHybridCollection(this, mate.Environment == MatingPair.MateEnvironment.Components ? mate.ItemB.SuperassemblyUID : -1);
      
      cachedMates.Remove(mate);
      RemoveMatingPairFromTreeView(mate);
      // The mate leaves the cache and tree first, then the viewer, and the data model last, after
      // the selection has been resynchronised.
      ProcessCommand(new Command(Command.CommandType.Command_Mating_DeleteConstraint, mate.MateID, 0, null, null, null));
      if (!OperationsStack.PushingSuppressed)
      {
        var op = new OperationRemoveMate(OperationsStack, CurrentCameraState, mate, placementsBeforeMateHybridDpi);
        OperationsStack.Push(op);
      }
      UpdateSelectionFromTreeView();
      
      (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().RemoveMate(mate);
      Document.SetModified(true);
    }

    /// <summary>
    /// AddMateOrReplace returns the stored mate, which then replaces the argument. Only a new mate
    /// pushes an undo operation and ends the mating mode; a replaced one just has its tree node
    /// refreshed. In both cases the tree item is highlighted.
    /// </summary>
    public void OnReceiveMatingPairFromViewer(MatingPair mate, PlacementsHybridCollection placementsBeforeMate)
    {
      bool isNew;
      mate = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().AddMateOrReplace(mate, out isNew);
      if (isNew)
      {
        if (!OperationsStack.PushingSuppressed)
        {
          var op = new OperationAddMate(OperationsStack, CurrentCameraState, mate, placementsBeforeMate);
          OperationsStack.Push(op);
        }
        QuitMating();
      }

      ApplyMatingPairToTreeView(mate, true);
    }

    /// <summary>
    /// Mates of a nested document go under that document's tree node, others under the root. A
    /// "Mates" folder with item UID -1000 is created on demand; an existing mate item only gets its
    /// caption refreshed, otherwise a new item is added.
    /// </summary>
    public void ApplyMatingPairToTreeView(MatingPair mate, bool highlightInTreeView = false)
    {
      DocumentTreeItemBase parent = null;
      if (String.IsNullOrEmpty(mate.ParentMBAUniqueID))
      {
        parent = TreeViewPanelDataContext;
      }
      else
      {
        bool isNew;
        var nestedMBANode = FindOrAddNestedMBA(mate.ParentMBAUniqueID, out isNew);
        // FindOrAddNestedMBA maps the nested unique ID to its negative tree ID, which is then used
        // to find the MBA node.
        parent = TreeViewPanelDataContext.FindRecursiveChild(nestedMBANode, TreeViewPanelItem.Type.MBA) as DocumentTreeViewPanelItem;
      }
      var dmDocument = Document.GetState_DataModel() as MBA2DocumentDataModel;

      var dctvMatedList = parent.FindChild(TreeViewPanelItem.Type.MatesList);
      if (dctvMatedList == null)
      {
        var factoryItem_BoardPair = new TreeViewPanelItem(-1000, TreeViewPanelItem.Type.MatesList, true, false, false, false);
        factoryItem_BoardPair.Name = ("Mates");
        parent.AddChild(TreeViewPanelDataContext.RootTreeViewModel, factoryItem_BoardPair);
        dctvMatedList = parent.FindChild(TreeViewPanelItem.Type.MatesList);
      }
      if (highlightInTreeView)
      {
        // With highlighting on, everything in the folder is unselected first so only this mate
        // ends up selected.
        dctvMatedList.UnselectAll();
      }

      var existingItem = dctvMatedList.FindChild(mate.MateID);
      if (existingItem != null)
      {
        existingItem.Caption = mate.GetTreeViewCaption();
        if (highlightInTreeView)
        {
          existingItem.IsSelected = true;
          UpdateSelectionFromTreeView();
        }
        return;
      }


      // The new item is built from the data model and the mate, then added under the folder
      // through the root view model.
      var item = ExportToDocumentTreeViewPanel.GetExportedMate(dmDocument, mate);
      var dctvNav = dctvMatedList.AddChild(TreeViewPanelDataContext.RootTreeViewModel, item) as DocumentTreeViewPanelItem;
      if (highlightInTreeView)
      {
        dctvNav.IsSelected = true;
        UpdateSelectionFromTreeView();
      }
    }

    /// <summary>
    /// Finds the mates folder by its item UID -1000, removes the mate's item from it, and removes
    /// the folder once it has no items left. Only the first folder with that UID is handled.
    /// </summary>
    public void RemoveMatingPairFromTreeView(MatingPair mate)
    {
      DocumentTreeItemBase parent = null;
      if (String.IsNullOrEmpty(mate.ParentMBAUniqueID))
      {
        parent = TreeViewPanelDataContext;
      }
      else
      {
        bool isNew;
        // For a nested mate this may register a new negative ID if the nested document was not
        // known yet.
        var nestedMBANode = FindOrAddNestedMBA(mate.ParentMBAUniqueID, out isNew);
        parent = TreeViewPanelDataContext.FindRecursiveChild(nestedMBANode, TreeViewPanelItem.Type.MBA) as DocumentTreeViewPanelItem;
      }

      foreach (var child in parent.Children)
      {
        if (child.TreeDataModelItem.InternalItemUID != -1000)
          continue;

        foreach (var subchild in child.Children)
        {
          if (subchild.TreeDataModelItem.InternalItemUID != mate.MateID)
            continue;

          child.Children.Remove(subchild);
          break;
        }

        // A folder that still holds other mates is kept.
        if (child.Children.IsNotEmpty)
          break;

        parent.Children.Remove(child);
        break;
      }
    }

    /// <summary>
    /// Returns an ID from 0 to count-1 that no part uses, or count itself when all of them are
    /// taken. For example, parts with IDs 0, 2 and 5 give count 3 and candidates {0,1,2}; removing
    /// 0 and 2 leaves {1}, so 1 is returned, while IDs 0, 1 and 2 return 3.
    /// </summary>
    public int FindFreePartID()
    {
      var superassemblies = (Document.GetState_DataModel().GetSuperAssemblies() as MBA2ArrayList);
      var count = superassemblies.GetCount();
      var freeIDs = new HashSet<int>();
      for (int i = 0; i < count; ++i)
      {
        freeIDs.Add(i);
      }
      foreach (var dctv in superassemblies.Items)
      {
        var part = dctv as PCBLoad.PartDesignData;
        freeIDs.Remove(part.InternalUID);
      }
      if (freeIDs.Count == 0)
      {
        return count;
      }
      else
      {
        return freeIDs.First();
      }
    }

    #region Loading List of parts into document
    //Either SuperAssembly(DesignData) or an operation (OperationProgress)
    public bool AddPartDesignDataFromPCB(string dataModelUniqueId, string dataModelDesignator, 
                                          string dataModelTitle, string dataModelBoardFileName, 
                                          string dataModelSourceProjectFileName, 
                                          bool needCacheToOperationsStack, bool useComponentHeightLimit, out PCBLoad.PartDesignData partData)
    {
      // A free ID is reserved before loading so the new part's InternalUID does not clash. The
      // part is applied to the viewer, data model and tree, and auto-placed, only when loading
      // succeeded.
      var partID = FindFreePartID();
      var loadResult = PCBLoad.PridanorDesignLoader.LoadPCB(this, DXP.GlobalVars.Client, 
                                                        dataModelUniqueId, dataModelDesignator,
                                                        dataModelTitle, dataModelBoardFileName,
                                                        dataModelSourceProjectFileName,
                                                        partID, out partData);
      return loadResult == PCBLoad.PridanorDesignLoader.PartLoadingResultType.Success && ApplyPartDesignData(dataModelUniqueId, partData, needCacheToOperationsStack, true, useComponentHeightLimit);
    }

    public bool AddPartDesignDataFromSTEP(string fileName, bool needCacheToOperationsStack, out PCBLoad.PartDesignData stepData)
    {
      var partID = FindFreePartID();
      var loadResult = PCBLoad.PridanorDesignLoader.LoadStep(fileName, partID, out stepData);
      // STEP parts are registered under their own source unique ID and never use the component
      // height limit.
      return loadResult == PCBLoad.PridanorDesignLoader.PartLoadingResultType.Success && ApplyPartDesignData(stepData.GetECOProperties().GetSourceUniqueID(), stepData, needCacheToOperationsStack, true, false);
    }

    /// <summary>
    /// Top-level parts go under the tree root; parts with a parent nested document go under that
    /// document's node, found through its negative ID.
    /// </summary>
    private void AddPartToTreeView(PCBLoad.PartDesignData partData)
    {
      var dctv = ExportToDocumentTreeViewPanel.GetExported(partData);

      DocumentTreeItemBase parent = null;
      if (String.IsNullOrEmpty(partData.ParentMBAUniqueID))
      {
        parent = TreeViewPanelDataContext;
      }
      else
      {
        bool isNew;
        var nestedMBANode = FindOrAddNestedMBA(partData.ParentMBAUniqueID, out isNew);
        parent = TreeViewPanelDataContext.FindRecursiveChild(nestedMBANode, TreeViewPanelItem.Type.MBA) as DocumentTreeViewPanelItem;
      }

      parent.AddChild(TreeViewPanelDataContext.RootTreeViewModel, dctv);
    }

    /// <summary>
    /// Temporary export files are processed and deleted before the result check, so they are
    /// cleaned up whether the viewer accepted the part or not. On failure an error is shown and
    /// false returned; on success the part enters the data model and tree, is optionally
    /// auto-placed, the camera is reset and an add operation may be pushed.
    /// </summary>
    public bool ApplyPartDesignData(string dataModelUniqueId, PCBLoad.PartDesignData partData, bool needCacheToOperationsStack, bool needAutoplacePart, bool useComponentHeightLimit)
    {
      CameraState prevCameraState = null;
      if (needCacheToOperationsStack)
      {
        // The camera is copied before the viewer work and the camera reset below, so the pushed
        // operation keeps the view from before the add.
        prevCameraState = new CameraState(CurrentCameraState);
      }

      DXP.Utils.PercentBeginUndeterminedOperation("Visualizing...");
      var result = AddDesignDataToViewer(partData, useComponentHeightLimit);
      DXP.Utils.PercentEndUndeterminedOperation();

      DXP.Utils.PercentBeginUndeterminedOperation("Cleaning up...");
      Export.ExportTo3DViewer.PostProcessTemporaryFiles(partData);
      Export.ExportTo3DViewer.DeleteExportingTemporaryFiles(partData);
      DXP.Utils.PercentEndUndeterminedOperation();
      
      if (result != ViewerCallback.ResultCode.SUCCESS)
      {
        MessageBox.ShowError("Unable to load " + partData.DesignFileName + ": " + result.ToFriendlyString(), "Error");
        return false;
      }

      (Document.GetState_DataModel() as MBA2DocumentDataModel).AddSuperAssembly(dataModelUniqueId, partData);
      AddPartToTreeView(partData);

      if (needAutoplacePart)
      {
        // Auto-placement gets the new part's UID as a string argument.
        ProcessCommand(new Command(Command.CommandType.Command_AutoPlaceParts, 0, 0, partData.InternalUID.ToString(),  null, null));
      }
      ProcessCommand(Command.CommandType.Command_CameraReset);
      
      if (needCacheToOperationsStack && !OperationsStack.PushingSuppressed)
      {
        var op = new OperationAddPart(OperationsStack, prevCameraState, partData, dataModelUniqueId);
        OperationsStack.Push(op);
      }

      Document.CompileDocument();
      return true;
    }

    /// <summary>
    /// Only PCB boards can be updated; any other part type returns false at once. A failed reload
    /// shows the absolute path that was expected, and a failed viewer update shows the viewer's
    /// result code.
    /// </summary>
    public bool UpdatePartDesignDataFromPCB(PCBLoad.PartDesignData partData)
    {
      if (partData.GetPartType() != TMBAPartType.TMBAPT_PcbBoard)
        return false;

      DXP.Utils.PercentBeginUndeterminedOperation("Updating " + partData.DesignFileName + "...");
      var updateResult = PCBLoad.PridanorDesignLoader.UpdatePCB(this, DXP.GlobalVars.Client, partData);
      DXP.Utils.PercentEndUndeterminedOperation();
      if (updateResult != PCBLoad.PridanorDesignLoader.PartLoadingResultType.Success)
      {
        MessageBox.ShowError("Unable to update " + partData.DesignFileName + ". Please check that the file exists at the following location: " + this.Document.GetAbsolutePath(partData.DocumentPath), "Error");
        return false;
      }

      //Апдейт частей в 3D Части BoardPair, обновление данных о Матах и TreeViewPanel
      DXP.Utils.PercentBeginUndeterminedOperation("Visualizing...");
      var result = UpdateDesignDataInViewer(partData, true);
      DXP.Utils.PercentEndUndeterminedOperation();

      DXP.Utils.PercentBeginUndeterminedOperation("Cleaning up...");
      Export.ExportTo3DViewer.PostProcessTemporaryFiles(partData);
      Export.ExportTo3DViewer.DeleteExportingTemporaryFiles(partData);
      DXP.Utils.PercentEndUndeterminedOperation();
      if (result != ViewerCallback.ResultCode.SUCCESS)
      {
        MessageBox.ShowError("Unable to update " + partData.DesignFileName + ": " + result.ToFriendlyString(), "Error");
        return false;
      }
      // The part's tree node is rebuilt in place: the old node is removed and a fresh export is
      // added under the same parent.
      var oldDctv = TreeViewPanelDataContext.RootTreeViewModel.FindRecursiveChild(partData.InternalUID);
      var parentOfDeleted = oldDctv.ParentNode;
      parentOfDeleted.RemoveChild(oldDctv as DocumentTreeViewPanelItem);
      var item = ExportToDocumentTreeViewPanel.GetExported(partData);
      var addedDctv = parentOfDeleted.AddChild(TreeViewPanelDataContext.RootTreeViewModel, item) as DocumentTreeViewPanelItem;

      // Hidden and transparent component flags are read back from the viewer into both the new
      // tree node and the part data; a null CommonIntArray is treated as an empty list.
      foreach (int invisibleComponentUID in ProcessCommand(new Command(Command.CommandType.Command_GetHiddenComponents, partData.InternalUID, 0, null, null, null)).CommonIntArray ?? Enumerable.Empty<int>())
      {
        addedDctv.FindRecursiveChild(invisibleComponentUID, TreeViewPanelItem.Type.Component).IsVisible = false;
        partData.GetComponent(invisibleComponentUID).IsVisible = false;
      }

      foreach (int transptComponentUID in ProcessCommand(new Command(Command.CommandType.Command_GetTransparentComponents, partData.InternalUID, 0, null, null, null)).CommonIntArray ?? Enumerable.Empty<int>())
      {
        addedDctv.FindRecursiveChild(transptComponentUID, TreeViewPanelItem.Type.Component).IsTransparent = true;
        partData.GetComponent(transptComponentUID).IsTransparent = true;
      }

      Document.CompileDocument();
      return true;
    }

    public bool AddPartDesignDataFromPCB(IDM_SystemDesignModule dataModelModule, bool needCacheToOperationsStack, bool useComponentHeightLimit, out PCBLoad.PartDesignData partData)
    {
      // Unpacks the module's fields and forwards to the string overload.
      return AddPartDesignDataFromPCB(dataModelModule.DM_UniqueId(), dataModelModule.DM_Designator(),
        dataModelModule.DM_Title(), dataModelModule.DM_BoardFileName(), dataModelModule.DM_SourceProjectFileName(),
        needCacheToOperationsStack, useComponentHeightLimit, out partData);
    }

    /// <summary>
    /// Legacy documents are refused with null results and a warning. Otherwise the file is
    /// deserialized, its tree merged, settings and view configuration applied only for a top-level
    /// load, and each PCB or STEP part given a fresh ID and added to the viewer, data model and
    /// tree. Mates are then remapped to the new IDs, sent to the viewer and pruned where the viewer
    /// drops them.
    /// </summary>
    public List<PCBLoad.PartDesignData> LoadDocumentFromFile(string fileName, out List<string> loadedPartsDMUniqueIDs, out List<int> loadedMatesIDs, bool nested, bool needAutoplaceParts = false, string dataModelUniqueId = "", string dataModelDesignator = "", string dataModelTitle = "")
    {
      var legacyLoader = new LegacyMBALoader(fileName);
      if (legacyLoader.IsLegacyDocument())
      {
        MessageBox.Show("The document that you're trying to load was created by the old version of MultiBoard Assembly.\nPlease open it and run \"Design -> Import\" to convert it to the current version", "Legacy document import", MessageBoxButton.OK, MessageBoxImage.Warning);

        loadedPartsDMUniqueIDs = null;
        loadedMatesIDs = null;

        return null;
      }

      if (nested)
        AnalyticsMonitor.TrackFeature("NestedMultiBoardProject");

      loadedPartsDMUniqueIDs = new List<string>();
      loadedMatesIDs = new List<int>();

      DXP.Utils.PercentBeginUndeterminedOperation("Loading MBA document...");
      List<PCBLoad.PartDesignData> partsData;
      MatesCollection mates;
      DocumentTreeNode tree;
      DocumentSettings settings;
      ViewConfiguration viewConfiguration;
      DataModelSerializer.Deserialize(this, Document.GetState_DataModel(), fileName,
        out partsData, out mates, out tree, out settings, out viewConfiguration);
      UpdateDocumentTree(fileName, nested, dataModelUniqueId, dataModelDesignator, dataModelTitle, tree);

      // A nested load keeps the host document's settings and display units.
      if (!nested && settings != null)
      {
        (Document.GetState_DataModel() as MBA2DocumentDataModel).SetDocumentSettings(settings);

        ProcessCommand(new Command(Command.CommandType.Command_SetDisplayUnits, (int)settings.MeasurementSystem, 0, null, null, null));
      }

      // Likewise, only a top-level load replaces this document's view configuration.
      if (!nested && viewConfiguration != null)
      {
        this.ViewConfig.CopyFrom(viewConfiguration);
        ConfigurationViewModel.Reload();
      }

      DXP.Utils.PercentEndUndeterminedOperation();
      // Progress is sized at 100 units per deserialized part.
      DXP.Utils.PercentInit("Loading MBA document...", partsData.Count * 100);

      var partIDsOldToNew = new Dictionary<int, int>();
      foreach (PCBLoad.PartDesignData partData in partsData)
      {
        var partType = partData.GetPartType();

        if (partType != TMBAPartType.TMBAPT_PcbBoard && partType != TMBAPartType.TMBAPT_Stepfile)
          continue;

        PCBLoad.PartDesignData boardData = partData;
        // For a nested load the source unique ID gets the nested document's ID and '+' in front,
        // so part "P" inside nested "N" becomes "N+P"; DeleteModule later splits on '+' to find
        // nested tree levels. The child path is resolved against the nested file's folder and
        // stored relative to this document.
        if (nested)
        {
          if (String.IsNullOrEmpty(boardData.ParentMBAUniqueID))
          {
            boardData.ParentMBAUniqueID = dataModelUniqueId;
          }
          boardData.EcoProps.SetSourceUniqueID(boardData.EcoProps.GetSourceUniqueID().Insert(0, dataModelUniqueId + "+"));
          boardData.EcoProps.SetDesignator(dataModelDesignator);
          boardData.SetTitle(dataModelTitle);

          boardData.SetParentDocumentPath(Document.GetRelativePath(fileName));
          var childPath = StringExtensions.GetAbsolutePath(System.IO.Path.GetDirectoryName(fileName), boardData.GetDocumentPath());
          boardData.SetDocumentPath(Document.GetRelativePath(childPath));
        }

        // The saved InternalUID is replaced with a free one, and the old-to-new pair is kept
        // because the saved mates refer to the old IDs.
        var newPartID = FindFreePartID();
        var oldInternalUID = boardData.InternalUID;
        boardData.InternalUID = newPartID;

        ViewerCallback.ResultCode res = ViewerCallback.ResultCode.UNKNOWN_ERROR;
        try
        {
          // Viewer loading and the temporary file cleanup run inside one action under the progress
          // display.
          new FakeProgressBar()
            .Start(() =>
              {
                res = AddDesignDataToViewer(boardData, false);

                Export.ExportTo3DViewer.PostProcessTemporaryFiles(boardData);
                Export.ExportTo3DViewer.DeleteExportingTemporaryFiles(boardData);
              }, 1000);
        }
        catch (Exception)
        {
          // res keeps its value, so a part whose loading throws is reported and skipped below.
        }

        if (res != ViewerCallback.ResultCode.SUCCESS)
        {
          MessageBox.Show("Unable to load " + boardData.DesignFileName + ": " + res.ToFriendlyString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, IntPtr.Zero);

          continue;
        }
        // Only parts that loaded are added to the map and to the returned unique ID list.
        partIDsOldToNew.Add(oldInternalUID, newPartID);

        loadedPartsDMUniqueIDs.Add(boardData.EcoProps.GetSourceUniqueID());
        (Document.GetState_DataModel() as MBA2DocumentDataModel).AddSuperAssembly(boardData.EcoProps.GetSourceUniqueID(), boardData);
        AddPartToTreeView(boardData);
      }

      //Mates tree view nodes are added for unique mate IDs
      (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().AddMatesWithCorrection(partIDsOldToNew, mates);
      // All mates are sent in one string; mates that the viewer rejects come back in DeletedMates
      // and are removed from both the loaded collection and the data model.
      var result = ProcessCommand(new Command(Command.CommandType.Command_AddMates, 0, 0, mates.ToStr(), null, null));
      if (result != null && result.DeletedMates != null)
      {
        foreach (int t in result.DeletedMates)
        {
          MatingPair mate = mates.FindMate(t);
          mates.RemoveMate(mate);
          (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().RemoveMate(mate);
        }
      }

      // After pruning, every mate in the data model, not only the loaded ones, is registered in
      // the cache and shown in the tree.
      var realsMates = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().GetMatesList();

      foreach (var mate in mates.MatingPairs)
      {
        loadedMatesIDs.Add(mate.MateID);
      }

      foreach (var mate in realsMates)
      {
        // For a nested load, only loaded mates without a parent are moved under the nested
        // document.
        if (nested && String.IsNullOrEmpty(mate.ParentMBAUniqueID) && mates.MatingPairs.Contains(mate))
        {
          mate.ParentMBAUniqueID = dataModelUniqueId;
        }

        RegistryMate(mate);
        ApplyMatingPairToTreeView(mate);
      }

      if (needAutoplaceParts)
      {
        // Auto-placement gets the InternalUIDs of all deserialized parts, joined with commas,
        // taken after renumbering.
        ProcessCommand(new Command(Command.CommandType.Command_AutoPlaceParts, 0, 0, String.Join(",", partsData.Select(p => p.InternalUID)),  null, null));
      }

      // A freshly loaded document starts unmodified even though the steps above changed it.
      Document.SetModified(false);

      DXP.Utils.PercentFinish();
      // The flag is set without the lock; the camera reset that follows runs under it.
      waitingForRender.NeedRender = true;
      ProcessCommand(Command.CommandType.Command_CameraReset);
      
      return partsData;
    }

    //This is for loading of MBA documents from MBA documents, not LoadDocument
    public void AddMissingMBATreeViewNodes()
    {
      (Document.GetState_DataModel() as MBA2DocumentDataModel).GetTree().Traverse( (node, parent) =>
      {
        // Each non-root node of the data model tree gets an MBA tree node under its parent's node,
        // or under the panel root when the parent is named "Root". A node is created only when its
        // unique ID first receives a negative ID, so repeated calls add nothing twice.
        if (parent != null)
        {
          DocumentTreeItemBase dctvParent = null; //parent in the tree
          if (parent.Name == "Root")
          {
            dctvParent = TreeViewPanelDataContext;
          }
          else
          {
            bool isNew;
            var nestedMBANode = FindOrAddNestedMBA(parent.DataModelUniqueId, out isNew);
            dctvParent = TreeViewPanelDataContext.FindRecursiveChild(nestedMBANode, TreeViewPanelItem.Type.MBA);
          }

          bool isNewMETV;
          var nestedMETVNode = FindOrAddNestedMBA(node.DataModelUniqueId, out isNewMETV);
          if (isNewMETV)
          {
            var item = ExportToDocumentTreeViewPanel.CreateMBANode(node.GetName(), nestedMETVNode);
            dctvParent.AddChild(TreeViewPanelDataContext.RootTreeViewModel, item);
          }
        }
      });
    }
    #endregion

    /// <summary>
    /// A top-level load replaces the data model tree. A nested load wraps the loaded tree's
    /// children in a new node named after the file and adds it under the current tree; then tree
    /// view nodes are created for any new nested documents.
    /// </summary>
    private void UpdateDocumentTree(string fileName, bool nested,
                                      string dataModelUniqueId, string dataModelDesignator, string dataModelTitle,
                                      DocumentTreeNode tree)
    {
      var dmDocument = (Document.GetState_DataModel() as MBA2DocumentDataModel);
      if (!nested)
      {
        dmDocument.SetTree(tree);
      }
      else
      {
        DocumentTreeNode nestedMBARootNode = new DocumentTreeNode(dataModelUniqueId, System.IO.Path.GetFileName(fileName), dataModelDesignator, dataModelTitle);
        nestedMBARootNode.Children = tree.Children;
        dmDocument.GetTree().AddChild(nestedMBARootNode);
      }
      AddMissingMBATreeViewNodes();
    }

    //NOTE: Numbering of nested MBA ids goes to negatives
    public int FindOrAddNestedMBA(string nestedMBAUniqueID, out bool isNew)
    {
      isNew = false;
      if (!nestedMBAIDsMap.ContainsKey(nestedMBAUniqueID))
      {
        //Finding smallest id
        int minimum = -1000;
        foreach (int nestedMBAID in nestedMBAIDsMap.Values)
        {
          minimum = Math.Min(minimum, nestedMBAID);
        }

        nestedMBAIDsMap.Add(nestedMBAUniqueID, minimum - 1);
        isNew = true;
      }
      return nestedMBAIDsMap[nestedMBAUniqueID];
    }

    /// <summary>
    /// Null is ignored. The removal and the render request sit under one lock, and re-entering the
    /// same lock inside ProcessCommand is allowed.
    /// </summary>
    private void RemoveDesignDataFromViewer(PCBLoad.PartDesignData removedBoardDesignData)
    {
      if (removedBoardDesignData == null)
        return;
      lock (waitingForRender)
      {
        ProcessCommand(new Command(Command.CommandType.Command_RemoveSuperassembly, removedBoardDesignData.InternalUID, 0, null, null, null));
        waitingForRender.NeedRender = true;
      }
    }

    /// <summary>
    /// Exports the part into native structures, adds it to the scene, frees the exported
    /// allocations and optionally removes low components, all under one lock so the render loop
    /// never sees a half-added part.
    /// </summary>
    private ViewerCallback.ResultCode AddDesignDataToViewer(PCBLoad.PartDesignData boardData, bool useComponentHeightLimit)
    {
      lock (waitingForRender)
      {
        PCBLoad.ExportToCpp.ExportedPCBBoard exportedPCBBoard;
        Export.ExportTo3DViewer.ExportedAllocatedObjects exportedAllocatedObjects;
        Export.ExportTo3DViewer.GetExported(boardData, out exportedPCBBoard, out exportedAllocatedObjects);

        int result = CppBridge.AddBoardSuperassembly(SceneViewer, exportedPCBBoard);
        // The allocations are freed right after the native call returns, whatever its result.
        exportedAllocatedObjects.FreeAllocatedObjects();

        if (useComponentHeightLimit)
          ApplyComponentHeightLimit_underLockedRendering(boardData);

        waitingForRender.NeedRender = true;
        return (ViewerCallback.ResultCode)result;
      }
    }

    //Применяется, когда нажата галочка "ограничение высоты компонента в грани", а также при апдейте уже загруженной детали(см. UpdatePartDesignDataFromPCB)
    private void ApplyComponentHeightLimit_underLockedRendering(PCBLoad.PartDesignData part)
    {
      // Runs with waitingForRender already held by the caller, so it uses only the non-locking
      // command path. It does nothing unless the global import option is on.
      IMBA_PCBImportOptions import = ServerModule.GetState_GlobalGeneralConfiguration().GetState_PCBImportOptions();
      if (!import.GetState_ImportUseComponentHeightLimit())
      {
        return;
      }
      var heightLimit = import.GetState_ImportComponentHeightLimit();
      ViewerCallback.ViewerCallback viewerCallback = ProcessCommand_internalWithoutLocking(new Command(Command.CommandType.Command_GetComponentHeightsFromBoardface, part.InternalUID, 0, null, null, null));

      if (viewerCallback.CommonIntArraySize > 0)
      {
        string requestString = "";

        var heightsDict = viewerCallback.GetCommonIntArrayFormattedAsDict();
        foreach (var key in heightsDict.Keys)
        {
          // Heights from the viewer are scaled by 0.0001 before comparison, and a component is
          // kept when the scaled height reaches the limit. For example, a raw 5000 becomes 0.5, so
          // with a limit of 1.0 that component and its mates are removed.
          if (0.0001f * heightsDict[key] >= heightLimit)
            continue;

          foreach (var mate in (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().FindMates(part.InternalUID, key))
          {
            cachedMates.Remove(mate);
            RemoveMatingPairFromTreeView(mate);
            (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().RemoveMate(mate);

            // A removed mate that was current is cleared and the views are notified.
            if (mate == CurrentMate)
            {
              CurrentMate = null;
              Document.NotifyViews(new UpdateIPPMessage());
            }
          }
          part.Components.Remove(part.GetComponent(key));
          requestString += ";" + key;
        }

        // Keys are collected with a leading ';' which is then dropped, so keys 3 and 7 produce
        // "3;7".
        if (requestString.Length > 0)
        {
          //В каждом доке удаляем с доски компоненты, находящиеся дальше высоты - идентификаторы компонентов разделены ";"
          requestString = requestString.Remove(0, 1);
          ProcessCommand_internalWithoutLocking(new Command(Command.CommandType.Command_RemoveComponents, part.InternalUID, 0, requestString, null, null));
        }
      }

      // Unused models are removed even when no component was cut.
      part.RemoveUnusedModels();
    }

    /// <summary>
    /// Same export-and-free pattern as adding, but the viewer may delete mates and report new
    /// component UIDs. Deleted mates go through RemoveMatingPair, which can push undo operations,
    /// and the new UIDs are applied to the part before the height limit runs.
    /// </summary>
    private ViewerCallback.ResultCode UpdateDesignDataInViewer(PCBLoad.PartDesignData boardData, bool useComponentHeightLimit)
    {
      lock (waitingForRender)
      {
        PCBLoad.ExportToCpp.ExportedPCBBoard exportedPCBBoard;
        Export.ExportTo3DViewer.ExportedAllocatedObjects exportedAllocatedObjects;
        Export.ExportTo3DViewer.GetExported(boardData, out exportedPCBBoard, out exportedAllocatedObjects);
        IntPtr callbackPointer;
        ViewerCallback.ResultCode result = (ViewerCallback.ResultCode)CppBridge.UpdateBoardSuperassembly(SceneViewer, exportedPCBBoard, out callbackPointer);
        // The callback is parsed without a command, and cached callbacks are released under the
        // lock after it has been read.
        ViewerCallback.ViewerCallback viewerCallback = ViewerCallback.ViewerCallback.FromPtr(this, null, callbackPointer);

        if ((viewerCallback != null) && (viewerCallback.DeletedMates != null))
        {
          foreach (int t in viewerCallback.DeletedMates)
          {
            MatingPair mate = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().FindMate(t);
            RemoveMatingPair(mate);
          }
        }

        if ((viewerCallback != null) && (viewerCallback.CommonIntArraySize > 0))
        {
          boardData.UpdateComponentUIDs(viewerCallback.GetCommonIntArrayFormattedAsDict());
        }

        CppBridge.DeleteCachedCallbacks(SceneViewer);
        exportedAllocatedObjects.FreeAllocatedObjects();

        if (useComponentHeightLimit)
          ApplyComponentHeightLimit_underLockedRendering(boardData);

        waitingForRender.NeedRender = true;
        return result;
      }
    }

    /// <summary>
    /// Counts selected parts and selected components separately, so a selected part with two
    /// selected components counts as 3.
    /// </summary>
    public int GetSelectedCount()
    {
      var count = 0;
      var parts = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssembliesList();
      foreach(PCBLoad.PartDesignData part in parts)
      {
        if (part.IsSelected)
          count++;
        foreach (PCBLoad.MBoardComponent component in part.Components)
        {
          if (component.IsSelected)
            count++;
        }
      }
      return count;
    }

    /// <summary>
    /// Returns true when nothing is selected.
    /// </summary>
    public bool AllSelectedVisible()
    {
      var parts = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssembliesList();
      foreach (PCBLoad.PartDesignData part in parts)
      {
        if (part.IsSelected && !part.IsVisible)
          return false;
        foreach (PCBLoad.MBoardComponent component in part.Components)
        {
          if (component.IsSelected && !component.IsVisible)
            return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Changes only the data model; the tree view and viewer follow through the UpdateVisibility
    /// methods.
    /// </summary>
    public void SetSelectedItemsVisibility(bool visible)
    {
      var parts = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssembliesList();
      foreach (PCBLoad.PartDesignData part in parts)
      {
        if (part.IsSelected)
          part.IsVisible = visible;
        foreach (PCBLoad.MBoardComponent component in part.Components)
        {
          if (component.IsSelected)
            component.IsVisible = visible;
        }
      }
    }

    //Returns string for highlighting in 3D Viewer(NOT selection, NOT TreeView selection)
    public string SelectionsToStr(List<Selection> selections)
    {
      // After a leading '|', each selection adds "type,part,component,face,glyph|", with the type
      // as its enum number; an empty list gives just "|".
      string result = "|";
      foreach (var selection in selections)
      {
        result += ((int)selection.TypeOfSelection).ToString() + ",";
        result += selection.SuperassemblyUID + ",";
        result += selection.ComponentUID + ",";
        result += selection.FaceNum + ","; 
        result += selection.FaceGlyphIndex + "|"; 
      }
      return result;
    }

    /// <summary>
    /// Resets tree visibility, then hides the nodes of hidden parts and components; a hidden
    /// component is looked up under its part's PCB board node.
    /// </summary>
    public void UpdateVisibilityFromDataToTreeView()
    {
      TreeViewPanelDataContext.FullResetVisibility();
      var parts = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssembliesList();
      foreach (PCBLoad.PartDesignData part in parts)
      {
        if (!part.IsVisible)
        {
          DocumentTreeItemBase partItem = TreeViewPanelDataContext.FindRecursiveChild(part.InternalUID, TreeViewPanelItem.Type.PCBBoard);
          if (partItem == null)
          {
            partItem = TreeViewPanelDataContext.FindRecursiveChild(part.InternalUID, TreeViewPanelItem.Type.Stepfile);
          }
          partItem.IsVisible = false;
        }
        foreach (PCBLoad.MBoardComponent component in part.Components)
        {
          if (!component.IsVisible)
          {
            TreeViewPanelDataContext.FindRecursiveChild(part.InternalUID, TreeViewPanelItem.Type.PCBBoard).
                                     FindRecursiveChild(component.InternalUID, TreeViewPanelItem.Type.Component).
                                     IsVisible = false;
          }
        }
      }
    }

    /// <summary>
    /// Works the other way: resets data visibility, then hides each part whose own tree node is
    /// invisible and each component the tree marks invisible, matching parts by the tree item's
    /// InternalItemUID.
    /// </summary>
    public void UpdateVisibilityFromTreeViewToData()
    {
      Document.FullResetVisibility();
      //Items to traverse
      List<DocumentTreeViewPanelItem> parts = TreeViewPanelDataContext.FindRecursiveChildren(TreeViewPanelItem.Type.PCBBoard);
      parts.AddRange(TreeViewPanelDataContext.FindRecursiveChildren(TreeViewPanelItem.Type.Stepfile));

      foreach(DocumentTreeViewPanelItem dctvpi in parts)
      {
        PCBLoad.PartDesignData part = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssembly(dctvpi.TreeDataModelItem.InternalItemUID);
        var invisibleItems = dctvpi.CollectInvisible();
        if (invisibleItems.ContainsKey(TreeViewPanelItem.Type.PCBBoard))
        {
          part.IsVisible = false;
        }else if (invisibleItems.ContainsKey(TreeViewPanelItem.Type.Stepfile))
        {
          part.IsVisible = false;
        }
        if (invisibleItems.ContainsKey(TreeViewPanelItem.Type.Component))
        {
          foreach (DocumentTreeItemBase component in invisibleItems[TreeViewPanelItem.Type.Component])
          {
            part.GetComponent(component.TreeDataModelItem.InternalItemUID).IsVisible = false;
          }
        }
      }
    }

    /// <summary>
    /// Builds "S,part|" for each hidden part and "C,part,component|" for each hidden component and
    /// sends them in one command; with nothing hidden the request is just "|".
    /// </summary>
    public void UpdateVisibilityFromDataTo3DViewer()
    {
      string requestString = "|";//Загрузка нескольких деталей, отображение которых отсутствует

      var parts = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetSuperAssembliesList();
      foreach (PCBLoad.PartDesignData part in parts)
      {
        if (!part.IsVisible)
        {
          requestString += "S," + part.InternalUID.ToString() + "|";
        }
        foreach (PCBLoad.MBoardComponent comp in part.Components)
        {
          if (!comp.IsVisible)
            requestString += "C," +part.InternalUID.ToString() + "," + comp.InternalUID.ToString() + "|";
        }
      }
      ProcessCommand(new Command(Command.CommandType.Update_Visibility, 0, 0, requestString, null, null));
    }

    // Добавление матинга в кэш
    public void RegistryMate(MatingPair mate)
    {
      if (!cachedMates.Contains(mate))
      {
        cachedMates.Add(mate);
      }
    }
    /// <summary>
    /// Leaves a mating or measuring mode for its matching move mode: component modes go back to
    /// MoveComponents on the same part, assembly modes to MoveAssemblies. MoveComponents and modes
    /// not listed are left as they are.
    /// </summary>
    private void StopIntermediateActions()
    {
      switch (OperationMode)
      {
        case OperationMode.MoveComponents: break;
        case OperationMode.MateComponents: SwitchMode(OperationMode.MoveComponents, EditingPartUID); break;
        case OperationMode.MateAssemblies: SwitchMode(OperationMode.MoveAssemblies); break;
        case OperationMode.MeasureDistance: SwitchMode(OperationMode.MoveAssemblies); break;
        case OperationMode.MeasureDistanceMoveComponents: SwitchMode(OperationMode.MoveComponents, EditingPartUID); break;
        default: return;
      }
    }

    //notifies the Document that a View or some other object changed the selection
    public void UpdateSelectionFromTreeView(bool highlightOnly = false)
    {
      //Отрисовка в 3D
      var dict = TreeViewPanelDataContext.CollectSelected();

      // Only the first selected mate becomes CurrentMate. With no current mate the
      // null-conditional gives null, which differs from any ID, so a first selection counts as a
      // change. A change hides the distance setter, resets the restorer for a cached mate or
      // caches a new one, and ends any mating or measuring step.
      if (dict.ContainsKey(TreeViewPanelItem.Type.MatingPair))
      {
        var mateId = dict[TreeViewPanelItem.Type.MatingPair].First().TreeDataModelItem.InternalItemUID;

        var newCurrentMate = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().GetMate(mateId);

        if (CurrentMate?.MateID != newCurrentMate.MateID)
        {
          CurrentMate = newCurrentMate;
          MatingDistanceSetter.Hide();
          if (cachedMates.Contains(newCurrentMate))
          {
            ResetViewersMatingPlaceRestorer();
          }
          else
          {
            cachedMates.Add(newCurrentMate);
          }
          StopIntermediateActions();
        }
        DXP.GlobalVars.Client.ShowDocument(Document);
      }
      else
      {
        // With no mate selected, the current mate is cleared and the restorer reset on every call.
        CurrentMate = null;
        MatingDistanceSetter.Hide();
        ResetViewersMatingPlaceRestorer();
      }

      //The first request line refers to highlighted items, the second - to selected items
      //Selected items have highlighted  versions of themselves, therefore duplicate records
      string highlightRequest = "|";
      // Both requests start with '|' and each entry ends with '|', so an empty request is just
      // "|".
      string selectionRequest = "|";

      if (dict.ContainsKey(TreeViewPanelItem.Type.NetClass))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.NetClass])
        {
          // Net and layer entries name the PCB board that holds the item, so they need its board
          // ancestor.
          DocumentTreeItemBase parent = item.FindParentByType(TreeViewPanelItem.Type.PCBBoard);
          foreach (DocumentTreeViewPanelItem child in item.FindChildren(TreeViewPanelItem.Type.Net))
          {
            highlightRequest += "Net," + parent.TreeDataModelItem.InternalItemUID + "," + child.TreeDataModelItem.InternalItemUID + "|";
          }
        }
      }
      if (dict.ContainsKey(TreeViewPanelItem.Type.Net))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.Net])
        {
          DocumentTreeItemBase parent = item.FindParentByType(TreeViewPanelItem.Type.PCBBoard);
          highlightRequest += "Net," + parent.TreeDataModelItem.InternalItemUID + "," + item.TreeDataModelItem.InternalItemUID + "|";
        }
      }
      if (dict.ContainsKey(TreeViewPanelItem.Type.Layer))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.Layer])
        {
          DocumentTreeItemBase parent = item.FindParentByType(TreeViewPanelItem.Type.PCBBoard);
          highlightRequest += "Layer," + parent.TreeDataModelItem.InternalItemUID + "," + item.TreeDataModelItem.InternalItemUID + "|";
        }
      }
      if (dict.ContainsKey(TreeViewPanelItem.Type.PCBBoard))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.PCBBoard])
        {
          selectionRequest += "Board,"+item.TreeDataModelItem.InternalItemUID + "|";
        }
      }
      if (dict.ContainsKey(TreeViewPanelItem.Type.Stepfile))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.Stepfile])
        {
          //NOTE: Board is not a mistake. Since board and stepfile do not cooperate with each other, Board = Part in 3D Viewer
          selectionRequest += "Board," + item.TreeDataModelItem.InternalItemUID + "|";
        }
      }
      if (dict.ContainsKey(TreeViewPanelItem.Type.Component))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.Component])
        {
          DocumentTreeItemBase parent = item.FindParentByType(TreeViewPanelItem.Type.PCBBoard);

          string componentSelection = "Component," + parent.TreeDataModelItem.InternalItemUID + "," + item.TreeDataModelItem.InternalItemUID + "|";

          // While a part is in edit, meaning EditingPartUID is not -1, components of other parts
          // are only highlighted; components of the edited part, or any component when no part is
          // in edit, are selected.
          if ((EditingPartUID != -1)&&(EditingPartUID != parent.TreeDataModelItem.InternalItemUID))
          {
            highlightRequest += componentSelection;
          }
          else
          {
            selectionRequest += componentSelection;
          }
        }
      }

      if (dict.ContainsKey(TreeViewPanelItem.Type.MatingPair))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.MatingPair])
        {
          int itemId = item.TreeDataModelItem.InternalItemUID;
          var mate = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().GetMate(itemId);

          // Each selected mate highlights both of its glyphs, tagged 1 for item A and 2 for item
          // B.
          highlightRequest += "Glyph," + mate.ItemA.SuperassemblyUID + "," + mate.ItemA.ComponentUID + "," + mate.ItemA.FaceNum + "," + mate.ItemA.FaceGlyphIndex + ",1|";
          highlightRequest += "Glyph," + mate.ItemB.SuperassemblyUID + "," + mate.ItemB.ComponentUID + "," + mate.ItemB.FaceNum + "," + mate.ItemB.FaceGlyphIndex + ",2|";
        }
      }

      if (dict.ContainsKey(TreeViewPanelItem.Type.MatedItemA))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.MatedItemA])
        {
          string newRequest = GetSelectionStringForMatedTreeItem(item, TreeViewPanelItem.Type.MatedItemA);
          // Same rule as for components, but compared with the mated item's own UID.
          if ((EditingPartUID != -1) && (EditingPartUID != item.TreeDataModelItem.InternalItemUID))
          {
            highlightRequest += newRequest;
          }
          else
          {
            selectionRequest += newRequest;
          }
        }
      }

      if (dict.ContainsKey(TreeViewPanelItem.Type.MatedItemB))
      {
        foreach (DocumentTreeItemBase item in dict[TreeViewPanelItem.Type.MatedItemB])
        {
          string newRequest = GetSelectionStringForMatedTreeItem(item, TreeViewPanelItem.Type.MatedItemB);
          if ((EditingPartUID != -1) && (EditingPartUID != item.TreeDataModelItem.InternalItemUID))
          {
            highlightRequest += newRequest;
          }
          else
          {
            selectionRequest += newRequest;
          }
        }
      }

      // Highlighting is sent before selection, and selection is skipped when highlightOnly is set.
      ProcessCommand(new Command(Command.CommandType.Update_Highlighting, 0, 0, highlightRequest, null, null));
      if (!highlightOnly)
      {
        ProcessCommand(new Command(Command.CommandType.Update_Selection, 0, 0, selectionRequest, null, null));
      }



      //Отрисовка в FormDocumentsInfo
      Document.NotifyViews(new UpdateIPPMessage());
    }

    /// <summary>
    /// For an assembly mate the tree item's own UID names the board; for a component mate the part
    /// and component come from the mate's item A or B. Any other environment yields an empty
    /// string, which adds nothing to the request.
    /// </summary>
    public string GetSelectionStringForMatedTreeItem(DocumentTreeItemBase matedTreeItem, TreeViewPanelItem.Type matedTreeItemType)
    {
      string itemSelection = string.Empty;
      int matedItemId = matedTreeItem.FindParentByType(TreeViewPanelItem.Type.MatingPair).TreeDataModelItem.InternalItemUID;

      var mate = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().GetMate(matedItemId);
      switch (mate.Environment)
      {
        case MatingPair.MateEnvironment.Assembly:
          {
            itemSelection = String.Format("Board,{0}|", matedTreeItem.TreeDataModelItem.InternalItemUID);
            break;
          }
        case MatingPair.MateEnvironment.Components:
          {
            if (matedTreeItemType == TreeViewPanelItem.Type.MatedItemA)
            {
              itemSelection = String.Format("Component,{0},{1}|", mate.ItemA.SuperassemblyUID, mate.ItemA.ComponentUID);
            }
            else if (matedTreeItemType == TreeViewPanelItem.Type.MatedItemB)
            {
              itemSelection = String.Format("Component,{0},{1}|", mate.ItemB.SuperassemblyUID, mate.ItemB.ComponentUID);
            }
            break;
          }
        default:
          {
            break;
          }
      }

      return itemSelection;
    }

    /// <summary>
    /// Only the root-level mates folder is checked; clearing its selection and resyncing clears
    /// CurrentMate when no mate remains selected.
    /// </summary>
    public void OnMatingToolbarClosed()
    {
      var existingFolder = TreeViewPanelDataContext.FindChild(TreeViewPanelItem.Type.MatesList);
      if (existingFolder == null)
        return;

      existingFolder.UnselectAll();
      UpdateSelectionFromTreeView();
    }

    /// <summary>
    /// The default branch sends MateAssemblies, MeasureDistance, MoveAssemblies and every other
    /// unlisted mode to MoveAssemblies.
    /// </summary>
    public void EscapeCurrentMode()
    {
      switch (OperationMode)
      {
        case OperationMode.MateComponents:
          SwitchMode(OperationMode.MoveComponents, EditingPartUID); 
          break;
        case OperationMode.MeasureDistanceMoveComponents:
          SwitchMode(OperationMode.MoveComponents, EditingPartUID); 
          break;
        case OperationMode.MoveComponents: 
          break;
        default: 
          SwitchMode(OperationMode.MoveAssemblies); 
          break;
      }
    }

    /// <summary>
    /// EditingPartUID is cleared first and set again only by the component modes. Mating or
    /// measuring asked for from a component mode is redirected to its component variant with the
    /// previous part, and the recursive call finishes the switch. OperationMode is updated last, so
    /// checks inside still see the old mode.
    /// </summary>
    public void SwitchMode(OperationMode mode, int paramIntA = 0, int paramIntB = 0, string paramStrA = null)
    {
      // A plain measure request while already measuring inside a component mode is ignored.
      if (OperationMode == OperationMode.MeasureDistanceMoveComponents && mode == OperationMode.MeasureDistance)
        return;

      var prevEditingPartUID = EditingPartUID;
      EditingPartUID = -1;

      switch (mode)
      {
        case OperationMode.MoveAssemblies:
          ProcessCommand(new Command(Command.CommandType.SwitchModeTo_MoveAssemblies, paramIntA, paramIntB, paramStrA, null, null));
          break;

        case OperationMode.MateComponents:
          EditingPartUID = paramIntA;
          TreeViewPanelDataContext.FullResetSelect(null);
          ProcessCommand(new Command(Command.CommandType.SwitchModeTo_MateComponents, paramIntA, paramIntB, paramStrA, null, null));
          break;

        case OperationMode.MoveComponents:
          EditingPartUID = paramIntA;
          ProcessCommand(new Command(Command.CommandType.SwitchModeTo_MoveComponents, paramIntA, paramIntB, paramStrA, null, null));
          // An undo step is pushed only when entering component editing from a non-component mode,
          // not when moving between component modes.
          if (!IsAboutComponentsMode(OperationMode) && !OperationsStack.PushingSuppressed)
          {
            var op = new OperationStartMoveComponents(OperationsStack, CurrentCameraState, EditingPartUID, OperationMode);
            OperationsStack.Push(op);
          }
          break;

        case OperationMode.MateAssemblies:
          if (IsAboutComponentsMode(OperationMode))
          {
            SwitchMode(OperationMode.MateComponents, prevEditingPartUID);
            return;
          }
          TreeViewPanelDataContext.FullResetSelect(null);
          ProcessCommand(new Command(Command.CommandType.SwitchModeTo_MateAssemblies, paramIntA, paramIntB, paramStrA, null, null));
          break;

        case OperationMode.MeasureDistance:
          if (IsAboutComponentsMode(OperationMode))
          {
            SwitchMode(OperationMode.MeasureDistanceMoveComponents, prevEditingPartUID);
            return;
          }
          ProcessCommand(new Command(Command.CommandType.SwitchModeTo_MeasureDistance, paramIntA, paramIntB, paramStrA, null, null));
          break;

        case OperationMode.MeasureDistanceMoveComponents:
          EditingPartUID = paramIntA;
          ProcessCommand(new Command(Command.CommandType.SwitchModeTo_MeasureDistance, paramIntA, paramIntB, paramStrA, null, null));
          break;
      }
      // Leaving the component modes for any other mode drops the temporary component mates.
      if (IsAboutComponentsMode(OperationMode) && (!IsAboutComponentsMode(mode)))
      {
        ClearTemporaryComponentMates();
      }

      this.OperationMode = mode;
      MessagesManager.ClearDistancesInfo(this);
    }

    private bool IsAboutComponentsMode(OperationMode mode)
    {
      if (
          (mode == OperationMode.MateComponents) ||
          (mode == OperationMode.MoveComponents) ||
          (mode == OperationMode.MeasureDistanceMoveComponents)
         )
      {
        return true;
      }

      return false;
    }

    public bool IsAboutMatesMode(OperationMode mode)
    {
      if ((mode == OperationMode.MateAssemblies) || (mode == OperationMode.MateComponents))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Removes every component mate from the cache, tree and data model without calling
    /// RemoveMatingPair, so no viewer command or undo operation is issued.
    /// </summary>
    private void ClearTemporaryComponentMates()
    {
      foreach (MatingPair mate in (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().GetComponentMates())
      {
        //NOTE Not ClearPartMates, since can be complex mates
        cachedMates.Remove(mate);
        RemoveMatingPairFromTreeView(mate);
        UpdateSelectionFromTreeView();
        (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().RemoveMate(mate);
      }
    }

    /// <summary>
    /// Undo and redo both leave any mating mode first.
    /// </summary>
    public void BeforeUpdo()
    {
      QuitMating();
    }

    public void BeforeRedo()
    {
      QuitMating();
    }

    /// <summary>
    /// Mating modes fall back to their move mode; any other mode is left unchanged.
    /// </summary>
    public void QuitMating()
    {
      if (OperationMode == OperationMode.MateComponents)
      {
        SwitchMode(OperationMode.MoveComponents, EditingPartUID);
        return;
      }

      if (OperationMode == OperationMode.MateAssemblies)
      {
        SwitchMode(OperationMode.MoveAssemblies);
        return;
      }
    }

    public void ResetViewersMatingPlaceRestorer()
    {
      ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);
    }

    /// <summary>
    /// Switches between metric and imperial, tells the viewer, and rebuilds each mate's tree
    /// caption with GetTreeViewCaption under the new system, then marks the document modified.
    /// </summary>
    public void ToggleUnits()
    {
      var dmDoc = Document.GetState_DataModel();
      var newMeasurementSystem = dmDoc.GetMeasurementSystem() == TMBAMeasurementSystem.TMBAMS_Metric ? TMBAMeasurementSystem.TMBAMS_Imperial : TMBAMeasurementSystem.TMBAMS_Metric;
      dmDoc.SetMeasurementSystem(newMeasurementSystem);

      ProcessCommand(new Command(Command.CommandType.Command_SetDisplayUnits, (int)newMeasurementSystem, 0, null, null, null));

      var mates = (dmDoc as MBA2DocumentDataModel).GetMates().MatingPairs;
      foreach (var mate in mates)
      {
        //NOTE: restored matings does not change units, and viewers matings do not contain treeview info
        TreeViewPanelDataContext.FindRecursiveChild(mate.MateID, TreeViewPanelItem.Type.MatingPair).Caption = mate.GetTreeViewCaption();
      }

      Document.NotifyViews(new UpdateIPPMessage());
      Document.SetModified(true);
    }

    public double GetMateOffsetStep()
    {
      // Any non-metric system uses the 0.127 step.
      if ((Document.GetState_DataModel() as MBA2DocumentDataModel).GetMeasurementSystem() == TMBAMeasurementSystem.TMBAMS_Metric)
        return 0.1;
      else
        return 0.127;
    }

    public void DisplayPropertiesPanel()
    {
        DXP.Utils.MessageRouterSendCommandToModule("InteractiveProperties:DisplayInteractivePropertiesPanel",
        "Action=Show|SetFocus=True", DocumentView);
    }

    //Update of view configuration
    public void SetProjectionType(TMBAProjectionType projectionType)
    {
      // The projection goes straight to the viewer; subscribers are then notified and the document
      // marked modified.
      ProcessCommand(new Command(Command.CommandType.Command_CameraSetProjectionType, (int)projectionType, 0, null, null, null));

      Broadcast(new UpdateViewConfigurationMessage());
      Document.SetModified(true);
    }

    /// <summary>
    /// Section state is only stored and broadcast; no viewer command is sent here and the document
    /// is not marked modified.
    /// </summary>
    public void SetSectionViewState(TMBASectionViewState sectionViewState)
    {
      ((IMBA_SectionViewConfiguration)ViewConfig.SectionViewConfiguration).SetState_SectionViewState(sectionViewState);

      Broadcast(new UpdateSectionViewMessage());
    }

    #region MessageRouter commands
    /// <summary>
    /// A subscriber with an empty kind set gets every notification; otherwise it gets only kinds in
    /// its set.
    /// </summary>
    public void Broadcast(IMBA_Notification notification)
    {
      foreach (var subscriberAndInterests in subscribers)
      {
        var subscriber = subscriberAndInterests.Key;
        var interests = subscriberAndInterests.Value;

        if (interests.GetValues().Length == 0 || interests.ContainsValue(notification.GetKind()))
        {
          subscriber.ReceiveNotification(notification);
        }
      }
    }

    //Imports the snapshot of the destination stepfile part geometry and mate reference points, so they don't shift. Removes mates for non-existing faces.
    public void UpdateStepPartFromFile(PCBLoad.PartDesignData destStepPart, string fileName)
    {
      // Non-STEP targets are ignored. The new file is loaded as a temporary part, the viewer is
      // asked to replace the target with it, and the target then imports the temporary part's
      // geometry before the temporary part is removed. Rendering is paused and operation pushing
      // suppressed throughout, and each early exit undoes both.
      if (TMBAPartType.TMBAPT_Stepfile != destStepPart.GetPartType()) { return; }

      //Loading
      var partID = FindFreePartID();
      if (PCBLoad.PridanorDesignLoader.LoadStep(fileName, partID, out PCBLoad.PartDesignData tempStepData) != PCBLoad.PridanorDesignLoader.PartLoadingResultType.Success)
      {
        return;
      }

      RenderingStateSetPause();
      OperationsStack.StartPushingSuppressing();

      //Adding the element to 3D
      DXP.Utils.PercentBeginUndeterminedOperation("Visualizing...");
      ViewerCallback.ResultCode result = AddDesignDataToViewer(tempStepData, false);
      DXP.Utils.PercentEndUndeterminedOperation();

      DXP.Utils.PercentBeginUndeterminedOperation("Cleaning up...");
      Export.ExportTo3DViewer.PostProcessTemporaryFiles(tempStepData);
      Export.ExportTo3DViewer.DeleteExportingTemporaryFiles(tempStepData);
      DXP.Utils.PercentEndUndeterminedOperation();

      // A temporary part without C3D data counts as a failure and is taken out of the viewer
      // again.
      if (!tempStepData.HasC3DData())
      {
        result = ViewerCallback.ResultCode.UNKNOWN_ERROR;
        RemoveDesignDataFromViewer(tempStepData);
      }

      if (result != ViewerCallback.ResultCode.SUCCESS)
      {
        MessageBox.ShowError("Unable to load " + tempStepData.DesignFileName + ": " + result.ToFriendlyString(), "Error");
        
        RenderingStateContinue();
        OperationsStack.StopPushingSuppressing();
        
        return;
      }
      
      var viewerCallback = ProcessCommand(new Command(Command.CommandType.Command_ReplaceSTEPPart, destStepPart.InternalUID, tempStepData.InternalUID, null, null, null));

      if (viewerCallback == null)
      {
        RenderingStateContinue();
        OperationsStack.StopPushingSuppressing();

        return;
      }

      var mates = (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates();
      // A CommonIntResultA of 1 marks a successful replacement; any other value removes the
      // temporary part and reports the earlier result code.
      if (viewerCallback.CommonIntResultA != 1)
      {
        RemoveDesignDataFromViewer(tempStepData);
        MessageBox.ShowError("Unable to load " + tempStepData.DesignFileName + ": " + result.ToFriendlyString(), "Error");

        RenderingStateContinue();
        OperationsStack.StopPushingSuppressing();

        return;
      }

      //Tree view mate nodes are updated for modified mates
      if (viewerCallback.DeletedMates != null)
      {
        foreach (int t in viewerCallback.DeletedMates)
        {
          MatingPair mate = mates.FindMate(t);
          cachedMates.Remove(mate);
          RemoveMatingPairFromTreeView(mate);
          UpdateSelectionFromTreeView();
          (Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().RemoveMate(mate);
        }
      }

      if (viewerCallback.CommonIntArraySize > 0)
      {
        // The int array is read as triples of mate ID, side flag (0 for item A, any other value
        // for item B) and new face number; for example (12, 0, 5) moves mate 12's item A to face 5
        // and sets its tree child caption to the new file name.
        foreach (int[] t in viewerCallback.GetCommonIntArrayFormatted(3))
        {
          var mateId = t[0];
          var isItemA = t[1] == 0;
          var newFaceId = t[2];
          var mate = mates.FindMate(mateId);

          if (isItemA)
          {
            mate.ItemA.FaceNum = newFaceId;
          }
          else
          {
            mate.ItemB.FaceNum = newFaceId;
          }

          TreeViewPanelDataContext.FindRecursiveChild(mate.MateID, TreeViewPanelItem.Type.MatingPair).FindChild(isItemA ? TreeViewPanelItem.Type.MatedItemA : TreeViewPanelItem.Type.MatedItemB).Caption = tempStepData.DesignFileName;
        }
      }

      // Geometry is imported into the existing target part, so its InternalUID and tree node stay
      // in place and only the node's name changes.
      destStepPart.ImportGeometryFromStepPart(tempStepData);
      //Updating the tree node name
      DocumentTreeItemBase dctvPButton = TreeViewPanelDataContext.FindRecursiveChild(destStepPart.InternalUID, TreeViewPanelItem.Type.Stepfile);
      dctvPButton.TreeDataModelItem.Name = destStepPart.DesignFileName;
      dctvPButton.Caption = dctvPButton.TreeDataModelItem.Name;
      //Delete temp board
      RemoveDesignDataFromViewer(tempStepData);

      Document.SetModified(true);
      waitingForRender.NeedRender = true;

      RenderingStateContinue();
      // Unlike the early exits, success ends with StopSuppressingAndReset instead of
      // StopPushingSuppressing.
      OperationsStack.StopSuppressingAndReset();
    }
    #endregion

    #region IMBA_NotificationPublisher
    /// <summary>
    /// Registers an empty kind set, which Broadcast treats as all kinds; subscribing the same
    /// subscriber twice throws, because Dictionary.Add rejects duplicate keys.
    /// </summary>
    void IMBA_NotificationPublisher.Subscribe(IMBA_NotificationSubscriber argNotificationSubscriber)
    {
      subscribers.Add(argNotificationSubscriber, new TMBA_NotificationKindSet());
    }

    void IMBA_NotificationPublisher.SubscribeFiltered(TMBA_NotificationKindSet argKindSet, IMBA_NotificationSubscriber argNotificationSubscriber)
    {
      subscribers.Add(argNotificationSubscriber, argKindSet);
    }

    void IMBA_NotificationPublisher.Unsubscribe(IMBA_NotificationSubscriber argNotificationSubscriber)
    {
      subscribers.Remove(argNotificationSubscriber);
    }
    #endregion
  }
}
