/*
 * Shows a project's constant pins in an editable grid, with toolbar, keyboard and context-menu
 * ways to add, edit, remove and view them. Adding or editing goes through a PinStateDialog whose
 * results are passed to IConstantPinController. Edits made directly in a row's cells are pushed to
 * the controller through a per-row ValueChangedController. The controller's ConstantPinsChanged
 * event triggers a reload. Across reloads, the row order from the user's last sort is kept by
 * recording pin names in _lastSort and handing a comparer over that map to the controller's
 * GetModel. A banner above the grid offers a link whose action depends on whether the chain is
 * complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using SourceGrid;
using SourceGrid.Cells;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.GridModel;
using MELMELIA.Controls.SGrid.Controllers;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
  public class ConstantPinsScreenControl : UserControl
  {
    private const int ConstantPinColumn = 0;
    private const int PinNameColumn = 1;
    private const int DriveValueColumn = 2;
    private const int NoteColumn = 4;

    /// <summary>
    /// Re-entrancy guard: while a load is running, any nested LoadConstantPins call returns at once
    /// instead of replacing the model a second time.
    /// </summary>
    private bool _loadingConstantPins;
    /// <summary>
    /// Built once, but it reads _lastSort each time it compares, so it always reflects the most
    /// recent sort.
    /// </summary>
    private readonly IComparer<string> _lastSortComparer;
    private readonly IViewToolStripItems _viewItems;
    private readonly Func<Owned<PinStateDialog>> _pinStateDialogFactory;
    private readonly IConstantPinController _constantPinsController;
    private readonly IQueryPinController _queryPinController;
    private readonly Func<Owned<ConvertAnalyserPinsDialog>> _convertAnalyserPinsDialogFactory;
    private readonly IStatusStripController _statusStripController;
    private readonly IChainDescription _chain;
    private readonly AnalyserProjectInfo _projectInfo;
    private readonly IConvertAnalyserPinsController _convertAnalyserPins;
    private Func<IDisposable> _getFileWatchLocker;
    /// <summary>
    /// Maps a pin name's display text to the grid row it held after the last sort. Row 0 is the
    /// header, so recorded rows start at 1.
    /// </summary>
    private readonly Dictionary<string, int> _lastSort = new Dictionary<string, int>();

    private IContainer components;
    private XJPanel developerPanel1;
    private ContextMenuStrip _contextMenuStrip;
    private ClickThruToolStrip _toolStrip;
    private ToolStripButton _buttonAdd;
    private ToolStripButton _buttonEdit;
    private ToolStripButton _buttonRemove;
    private ViewToolStripDropDownButton _viewButton;
    private Panel m_informationPanel;
    private LinkLabel m_informationPanelLink;
    private ModelGrid _constantPins;
    private ColumnHeader columnHeader5;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ColumnHeader columnHeader4;

    public bool ViewButtonVisible
    {
      get { return _viewButton.Visible; }
      set { _viewButton.Visible = value; }
    }

    public Func<IDisposable> GetFileWatchLocker
    {
      // When no locker has been supplied, returns a function yielding null, so callers can always
      // wrap work in a using block (using on null is legal in C#).
      get { return _getFileWatchLocker ?? (() => null); }
      set { _getFileWatchLocker = value; }
    }
    
    public ToolStrip ToolStripToMerge { get; set; }

    public ConstantPinsScreenControl(
      IStatusStripController statusStripController,
      IViewToolStripItems contextMenuItems,
      IViewToolStripItems dropDownButtonItems,
      IChainDescription chain,
      AnalyserProjectInfo projectInfo,
      IConvertAnalyserPinsController convertAnalyserPins,
      Func<Owned<ConvertAnalyserPinsDialog>> convertAnalyserPinsDialogFactory,
      Func<Owned<PinStateDialog>> pinStateDialogFactory,
      IQueryPinController queryPinController,
      IConstantPinController constantPins
    )
    {
      InitializeComponent();

      _statusStripController = statusStripController;
      _constantPinsController = constantPins;
      _queryPinController = queryPinController;
      _pinStateDialogFactory = pinStateDialogFactory;
      _convertAnalyserPins = convertAnalyserPins;
      _convertAnalyserPinsDialogFactory = convertAnalyserPinsDialogFactory;
      _projectInfo = projectInfo;
      _chain = chain;
      _viewItems = contextMenuItems;
      
			// The context menu uses the first IViewToolStripItems, and the View drop-down button
			// uses the second.
			_viewItems.Install(_contextMenuStrip, ViewItemsOptions.CopyHyperlink | ViewItemsOptions.CopyPinName | ViewItemsOptions.CopyNetName | ViewItemsOptions.ClipboardSeparator);
			_viewButton.ViewItems = dropDownButtonItems;

      // These two subscriptions are removed again in Dispose.
      _constantPinsController.ShowErrors += ShowErrors;
      _constantPinsController.ConstantPinsChanged += ConstantPinsChanged;            
      _constantPins.Selection.SelectionChanged += SelectionChanged;
      _lastSortComparer = CreateLastSortComparer();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (_constantPins.Selection != null)
      {
        var cell = _constantPins.GetCell(_constantPins.Selection.ActivePosition);
        var editor = cell?.Editor;
        var editing = editor?.IsEditing ?? false;
        // Return is always consumed. Outside editing it opens the edit dialog, and inside editing
        // it ends the in-place edit with false passed to EndEdit. Delete is consumed only outside
        // editing, so an active cell editor still receives it.
        switch (keyData)
        {
          case Keys.Return:
            if (!editing)
            {
              EditSelectedRows();
            }
            else
            {
              editor.EditCellContext.EndEdit(false);
            }

            return true;

          case Keys.Delete:
            if (!editing)
            {
              RemoveSelectedRows();
              return true;
            }
            break;
        }
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      // Runs whether or not disposing is true, so the controller no longer holds handlers on this
      // control.
      _constantPinsController.ShowErrors -= ShowErrors;
      _constantPinsController.ConstantPinsChanged -= ConstantPinsChanged;

      // Undoes any merge done by MergeToolStrip.
      ToolStripManager.RevertMerge(_toolStrip);

      base.Dispose(disposing);
    }

    public virtual void Populate()
    {
      // Rows must be loaded before button states and the banner are worked out.
      LoadConstantPins();
      SetButtonStates();
      ShowInformationPanel();
    }

    public void MergeToolStrip() 
    {
      if (ToolStripToMerge != null)
      {
        ToolStripManager.Merge(ToolStripToMerge, _toolStrip);
      }
    }

    private void EditSelectedRows()
    {
      // Keyboard actions check the same Enabled state as the toolbar buttons, so keys obey the
      // same selection rules.
      if (_buttonEdit.Enabled)
      {
        EditRows();
      }
    }

    private void RemoveSelectedRows()
    {
      if (_buttonRemove.Enabled)
      {
        DeleteRows();
      }
    }

    private void DeleteRows()
    {
      var selectedRows = _constantPins.GetSelectedRowIndexes();

      // With no rows selected, the controller is not called.
      if (selectedRows.Length == 0) return;

      var removePins =
        selectedRows
          .Select(GetPinDescriptor)
          .Where(pin => pin != null).ToList();
      
      _constantPinsController.RemoveConstantPins(removePins);
    }

    private ConstantPinDescriptor GetPinDescriptor(int row)
    {
      return _constantPins.GetCellTag<ConstantPinDescriptor>(row, ConstantPinColumn);
    }

    /// <summary>
    /// Edit is enabled only when something is selected and every selected pin exists in the
    /// circuit. Rows without a descriptor are skipped. Remove only needs a selection. View needs
    /// exactly one selected row whose pin exists. Example: with three rows selected and the second
    /// pin missing, the loop stops there, Edit is disabled, Remove is enabled and View is disabled.
    /// </summary>
    private void SetButtonStates()
    {
      var rows = _constantPins.GetSelectedRowIndexes();
      var numSelected = rows.Length;
      var allPinsExist = true;

      foreach (var row in rows)
      {
        var pin = GetPinDescriptor(row)?.Pin;
        if (pin == null)
        {
          continue;
        }

        allPinsExist &= _queryPinController.PinExistsInCircuit(pin);
        if (!allPinsExist)
        {
          break;
        }
      }

      if (numSelected == 1)
      {
        var row = rows[0];
        var constPin = GetPinDescriptor(row);

        _viewButton.ViewItems.SetPin(constPin.Pin);
        _viewButton.Enabled = _queryPinController.PinExistsInCircuit(constPin.Pin);
      }
      else
      {
        _viewButton.Enabled = false;
      }
      _buttonEdit.Enabled = numSelected != 0 && allPinsExist;
      _buttonRemove.Enabled = numSelected != 0;
    }

    private void ConstantPinsChanged(object sender, ConstantPinsChangedEventArgs e)
    {
      // Changes that do not need a repopulate leave the grid as it is.
      if (e.RepopulateRequired)
      {
        LoadConstantPins();
      }
    }

    private void LoadConstantPins()
    {
      if (_loadingConstantPins) return;
      try
      {
        _loadingConstantPins = true;
        // The last-sort comparer lets the new model arrive in the order the user last sorted.
        var model = _constantPinsController.GetModel(_lastSortComparer);
        // Sorting is turned off while the model is replaced and its cells are wired, then turned
        // back on once the comparers are set.
        _constantPins.EnableSort = false;
        _constantPins.SetModel(model);

        // Starts at 1 to skip the header row. All three editable cells of a row share one
        // controller, so an edit in any of them raises a single ValueChanged for that row.
        for (var i = 1; i < _constantPins.Rows.Count; i++)
        {
          var controller = new ValueChangedController();
          _constantPins[i, ConstantPinColumn].AddController(controller);
          _constantPins[i, DriveValueColumn].AddController(controller);
          _constantPins[i, NoteColumn].AddController(controller);
          controller.ValueChanged += controller_ValueChanged;
        }

        _constantPins.SetCellComparers(
          new Dictionary<int, IComparer>
          {
            [PinNameColumn] = new PinCellComparer(),
            [DriveValueColumn] = new DriveValueComparer()
          });
        _constantPins.EnableSort = true;
        // _lastSort is seeded only while it is empty, in practice on the first load. After that it
        // is updated only when the user sorts.
        if (!_lastSort.Any())
        {
          ResetLastSort();
        }
      }
      finally
      {
        _loadingConstantPins = false;
      }
    }

    private void ShowErrors(object sender, ErrorMessageEventArgs e)
    {
      ErrorHelper.ShowErrorMessages(this, e.Title, e.MainMessage, e.Errors);
    }

    private void m_buttonAdd_Click(object sender, EventArgs e)
    {
      // The file-watch lock is held while the dialog is open and while the new pin is applied.
      using (GetFileWatchLocker())
      {
        var pinDescriptors = UsePinStateDialog(_pinStateDialogFactory().Value);

        // The list is empty when the dialog was not confirmed. Otherwise this path holds one
        // descriptor.
        if (pinDescriptors.Count != 0)
        {
          _constantPinsController.AddConstantPins(pinDescriptors);
          if (pinDescriptors.Count == 1)
          {
            _statusStripController.SetStatusText(
              string.Format(Resources.Status_ConstantPins_Added_Singular, pinDescriptors[0].Pin));
          }
          else
          {
            _statusStripController.SetStatusText(
              string.Format(Resources.Status_ConstantPins_Added_Plural, pinDescriptors.Count));
          }
        }
      }
    }

    private void m_buttonEdit_Click(object sender, EventArgs e)
    {
      EditRows();
    }

    /// <summary>
    /// selectedCPs and the edited list have the same length and order, so EditConstantPins receives
    /// matching original/edited pairs.
    /// </summary>
    private void EditRows()
    {
      using (GetFileWatchLocker())
      {
        var selectedCPs = new List<ConstantPinDescriptor>();

        foreach (var row in _constantPins.GetSelectedRowIndexes())
        {
          var constantPinDescriptor = GetPinDescriptor(row);
          if (constantPinDescriptor != null)
          {
            selectedCPs.Add(constantPinDescriptor);
          }
        }

        if (selectedCPs.Count != 0)
        {
          var editedCPs = UsePinStateDialog(_pinStateDialogFactory().Value, selectedCPs);

          if (editedCPs.Count != 0)
            _constantPinsController.EditConstantPins(selectedCPs, editedCPs);
        }
      }
    }

    /// <summary>
    /// Requires a non-empty list, which EditRows ensures. A field is passed to the dialog only when
    /// every selected pin shares it; otherwise it is passed as null. Example: states High, High,
    /// Low give a null state. The pin itself is passed only for a single selection.
    /// </summary>
    private void PreparePinStateDialog(PinStateDialog diag,
      List<ConstantPinDescriptor> selectedConstantPins)
    {
      var first = selectedConstantPins[0];

      bool? pinEnabled = first.Enabled;
      DriveValue? state = first.State;
      var note = first.Note;

      // Clear any value that the other pins do not share
      foreach (var constantPinDescriptor in selectedConstantPins.Skip(1))
      {
        if (constantPinDescriptor.Enabled != pinEnabled)
        {
          pinEnabled = null;
        }

        if (constantPinDescriptor.State != state)
        {
          state = null;
        }

        if (constantPinDescriptor.Note != note)
        {
          note = null;
        }
      }

      diag.SetPin(selectedConstantPins.Count == 1 ? first.Pin : null, pinEnabled, state, note);
    }

    /// <summary>
    /// The dialog is disposed here. Without originals, a confirmed dialog yields one new
    /// descriptor. With originals, it yields one descriptor per original, keeping the original
    /// value wherever the dialog reports multiple or differing values. A cancelled dialog yields an
    /// empty list.
    /// </summary>
    private List<ConstantPinDescriptor> UsePinStateDialog(PinStateDialog dialog,
      List<ConstantPinDescriptor> originalCpDescriptors = null)
    {
      var pinDescriptors = new List<ConstantPinDescriptor>();

      using (dialog)
      {
        if (originalCpDescriptors != null)
          PreparePinStateDialog(dialog, originalCpDescriptors);

        var diagResult = dialog.ShowDialog(this);

        if (diagResult == DialogResult.OK)
        {
          if (originalCpDescriptors == null)
          {
            pinDescriptors.Add(new ConstantPinDescriptor(
              dialog.SelectedPin,
              dialog.SelectedState,
              dialog.Note,
              dialog.PinEnabled));
          }
          else
          {
            foreach (var originalDesc in originalCpDescriptors)
            {
              pinDescriptors.Add(new ConstantPinDescriptor(
                originalDesc.Pin,
                dialog.SelectedState == DriveValue.MultipleValues 
                  ? originalDesc.State 
                  : dialog.SelectedState,
                dialog.NoteHasDifferingValues ? originalDesc.Note : dialog.Note,
                dialog.PinEnabledHasDifferingValues ? originalDesc.Enabled : dialog.PinEnabled)
              );
            }
          }
        }
      }

      return pinDescriptors;
    }

    private void m_buttonRemove_Click(object sender, EventArgs e)
    {
      DeleteRows();
    }

    private void controller_ValueChanged(CellContext cellContext)
    {
      // All three editable cells of the row are read, not just the one that changed, so the
      // controller gets the row's full current state.
      var row = cellContext.CellRange.Start.Row;
      var constPinsDescriptor = GetPinDescriptor(row);
      var newEnabledState = (bool) _constantPins[row, ConstantPinColumn].Value;
      var newDriveLevel = _constantPins.GetTypedControlItemTag<DriveValue>(row, DriveValueColumn);
      var newNote = (string) _constantPins[row, NoteColumn].Value;

      _constantPinsController.EditConstantPin(
        constPinsDescriptor,
        newDriveLevel,
        newNote,
        newEnabledState,
        true);

      // After the controller is updated, cell sizes are recomputed and the row is selected again.
      _constantPins.AutoSizeCells();
      _constantPins.Selection.SelectRow(row, true);
    }

    private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      // The mouse position is turned into grid coordinates. The menu is cancelled over empty space
      // or the header row, so view items are set only for a real pin row.
      var pointOnScreen = _constantPins.PointToClient(Control.MousePosition);
      var pos = _constantPins.PositionAtPoint(pointOnScreen);

      if (!pos.IsEmpty() && pos.Row > 0)
      {
        var pinDescriptor = GetPinDescriptor(pos.Row);
        _viewItems.SetPin(pinDescriptor.Pin);
      }
      else
      {
        e.Cancel = true;
      }
    }

    private void m_constantPins_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
    {
      ResetLastSort();
    }

    private void ResetLastSort()
    {
      _lastSort.Clear();
      // Records each data row's pin-name text against its row index. If two rows share a name, the
      // later row wins.
      foreach (var i in Enumerable.Range(1, _constantPins.Rows.Count - 1))
      {
        _lastSort[(_constantPins[i, PinNameColumn] as Cell).DisplayText] = i;
      }
    }

    /// <summary>
    /// Names found in _lastSort sort by their recorded row, and come before names not found. Two
    /// unknown names fall back to PinComparer. Example: with {"B":1,"A":2}, comparing "A" to "B"
    /// returns positive, so B stays first; a new "C" compared to "A" returns 1 and goes after it.
    /// </summary>
    private IComparer<String> CreateLastSortComparer()
    {
      return Comparer<String>.Create((x, y) =>
      {
        int rowX;
        bool foundX = _lastSort.TryGetValue(x, out rowX);
        int rowY;
        bool foundY = _lastSort.TryGetValue(y, out rowY);

        int ret;
        if (foundX)
        {
          ret = foundY ? rowX.CompareTo(rowY) : -1;
        }
        else
        {
          ret = foundY ? 1 : PinComparer.Instance.Compare(x, y);
        }

        return ret;
      });
    }

    private void InformationPanelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The Tag is the Action stored by SetUpInformationPanel.
      var action = (Action) (sender as LinkLabel).Tag;
      action();
    }

    private void SelectionChanged(object sender, RangeRegionChangedEventArgs e)
    {
      SetButtonStates();
    }

    private void ShowInformationPanel()
    {
      // The banner is shown only when the project has constant pins. A complete chain with at
      // least one entry offers conversion; any other case uses the InfoPanelLinkIncompleteChain
      // handler.
      if (_projectInfo.ConstantPins.Any())
      {
        if (_chain.IsChainComplete && _chain.ChainOrder.Count > 0)
        {
          SetUpInformationPanel(Resources.ConstantPinScreen_CompleteChain, InfoPanelLinkCompleteChain);
        }
        else
        {
          SetUpInformationPanel(Resources.ConstantPinScreen_IncompleteChain, InfoPanelLinkIncompleteChain);
        }
      }
      else
      {
        m_informationPanel.Visible = false;
      }
    }

    /// <summary>
    /// Square brackets are stripped from the text, and the last bracketed part becomes the link.
    /// Example: "Click [here] now" becomes "Click here now", with the link at index 6 and length 4.
    /// Empty brackets give length 0, so no link area is set.
    /// </summary>
    private void SetUpInformationPanel(string text, Action onClick)
    {
      var start = -1;
      var length = 0;
      text = System.Text.RegularExpressions.Regex.Replace(text, @"\[(.*?)\]", m =>
      {
        start = m.Index;
        length = m.Length - 2;
        return m.Groups[1].Value;
      });

      m_informationPanelLink.Text = text;
      if (length > 0)
      {
        // start is the match's index in the input text, and length excludes the two brackets.
        m_informationPanelLink.LinkArea = new LinkArea(start, length);
        m_informationPanelLink.Tag = onClick;
      }
      else
      {
        m_informationPanelLink.LinkArea = new LinkArea();
      }

      m_informationPanel.Visible = true;
    }

    public void InfoPanelLinkCompleteChain()
    {
      using (var dialog = _convertAnalyserPinsDialogFactory())
      {
        // Yes converts all and No discards all. Any other result changes nothing. The banner is
        // refreshed afterwards in every case.
        switch (dialog.Value.ShowDialog(this))
        {
          case DialogResult.Yes:
            _convertAnalyserPins.ConvertAll();
            break;

          case DialogResult.No:
            _convertAnalyserPins.DiscardAll();
            break;
        }

        ShowInformationPanel();
      }
    }

    /// <summary>
    /// Public field that outside code assigns. It is stored as the banner link's action when the
    /// chain is incomplete.
    /// </summary>
    public Action InfoPanelLinkIncompleteChain;

    /// <summary>
    /// Designer layout. The context-menu Opening handler and the grid's SortedRangeRows handler are
    /// wired here. Edit, Remove and View start disabled until SetButtonStates runs, and the banner
    /// starts hidden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConstantPinsScreenControl));
      this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.developerPanel1 = new MELMELIA.Controls.XJPanel();
      this._constantPins = new MELMELIA.Controls.ModelGrid();
      this._toolStrip = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
      this._buttonAdd = new System.Windows.Forms.ToolStripButton();
      this._buttonEdit = new System.Windows.Forms.ToolStripButton();
      this._buttonRemove = new System.Windows.Forms.ToolStripButton();
      this._viewButton = new ViewToolStripDropDownButton();
      this.m_informationPanel = new System.Windows.Forms.Panel();
      this.m_informationPanelLink = new System.Windows.Forms.LinkLabel();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.developerPanel1.ContentPanel.SuspendLayout();
      this.developerPanel1.SuspendLayout();
      this._toolStrip.SuspendLayout();
      this.m_informationPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _contextMenuStrip
      // 
      this._contextMenuStrip.Name = "m_contextMenuStrip";
      this._contextMenuStrip.Size = new System.Drawing.Size(61, 4);
      this._contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
      // 
      // developerPanel1
      // 
      // 
      // developerPanel1.ContentPanel
      // 
      this.developerPanel1.ContentPanel.Controls.Add(this._constantPins);
      this.developerPanel1.ContentPanel.Controls.Add(this._toolStrip);
      this.developerPanel1.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.developerPanel1.ContentPanel.Location = new System.Drawing.Point(0, 26);
      this.developerPanel1.ContentPanel.Name = "ContentPanel";
      this.developerPanel1.ContentPanel.Size = new System.Drawing.Size(809, 479);
      this.developerPanel1.ContentPanel.TabIndex = 1;
      this.developerPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.developerPanel1.HeaderText = "Constant Pins";
      this.developerPanel1.Location = new System.Drawing.Point(0, 36);
      this.developerPanel1.Name = "developerPanel1";
      this.developerPanel1.Size = new System.Drawing.Size(809, 505);
      this.developerPanel1.TabIndex = 0;
      // 
      // _constantPins
      // 
      this._constantPins.AutoStretchColumnsToFitWidth = true;
      this._constantPins.ContextMenuStrip = this._contextMenuStrip;
      this._constantPins.Dock = System.Windows.Forms.DockStyle.Fill;
      this._constantPins.EnableSort = true;
      this._constantPins.Location = new System.Drawing.Point(0, 0);
      this._constantPins.Name = "m_constantPins";
      this._constantPins.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
      this._constantPins.SelectionMode = SourceGrid.GridSelectionMode.Row;
      this._constantPins.Size = new System.Drawing.Size(809, 454);
      this._constantPins.TabIndex = 0;
      this._constantPins.TabStop = true;
      this._constantPins.ToolTipText = "";
      this._constantPins.SortedRangeRows += new SourceGrid.SortRangeRowsEventHandler(this.m_constantPins_SortedRangeRows);
      // 
      // _toolStrip
      // 
      this._toolStrip.ClickThrough = true;
      this._toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this._buttonAdd,
        this._buttonEdit,
        this._buttonRemove,
        this._viewButton});
      this._toolStrip.Location = new System.Drawing.Point(0, 454);
      this._toolStrip.Name = "m_toolStrip";
      this._toolStrip.Size = new System.Drawing.Size(809, 25);
      this._toolStrip.TabIndex = 2;
      this._toolStrip.Text = "toolStrip1";
      // 
      // _buttonAdd
      // 
      this._buttonAdd.Image = MELMELIA.AppsCommon.Properties.Resources.new_pin_or_bus;
      this._buttonAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this._buttonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._buttonAdd.Name = "m_buttonAdd";
      this._buttonAdd.Size = new System.Drawing.Size(56, 22);
      this._buttonAdd.Text = "Add...";
      this._buttonAdd.Click += new System.EventHandler(this.m_buttonAdd_Click);
      // 
      // _buttonEdit
      // 
      this._buttonEdit.Enabled = false;
      this._buttonEdit.Image = MELMELIA.AppsCommon.Properties.Resources.edit;
      this._buttonEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this._buttonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._buttonEdit.Name = "m_buttonEdit";
      this._buttonEdit.Size = new System.Drawing.Size(56, 22);
      this._buttonEdit.Text = "Edit...";
      this._buttonEdit.Click += new System.EventHandler(this.m_buttonEdit_Click);
      // 
      // _buttonRemove
      // 
      this._buttonRemove.Enabled = false;
      this._buttonRemove.Image = MELMELIA.AppsCommon.Properties.Resources.delete_remove;
      this._buttonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this._buttonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._buttonRemove.Name = "m_buttonRemove";
      this._buttonRemove.Size = new System.Drawing.Size(69, 22);
      this._buttonRemove.Text = "Remove";
      this._buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
      // 
      // _viewButton
      // 
      this._viewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._viewButton.Enabled = false;
      this._viewButton.Image = ((System.Drawing.Image)(resources.GetObject("m_viewButton.Image")));
      this._viewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._viewButton.Name = "m_viewButton";
      this._viewButton.Size = new System.Drawing.Size(45, 22);
      this._viewButton.Text = "View";
      // 
      // m_informationPanel
      // 
      this.m_informationPanel.AutoSize = true;
      this.m_informationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.m_informationPanel.BackColor = System.Drawing.SystemColors.Info;
      this.m_informationPanel.Controls.Add(this.m_informationPanelLink);
      this.m_informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_informationPanel.Location = new System.Drawing.Point(0, 0);
      this.m_informationPanel.Name = "m_informationPanel";
      this.m_informationPanel.Size = new System.Drawing.Size(809, 36);
      this.m_informationPanel.TabIndex = 2;
      this.m_informationPanel.Visible = false;
      // 
      // m_informationPanelLink
      // 
      this.m_informationPanelLink.AutoSize = true;
      this.m_informationPanelLink.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_informationPanelLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_informationPanelLink.Location = new System.Drawing.Point(0, 0);
      this.m_informationPanelLink.Name = "m_informationPanelLink";
      this.m_informationPanelLink.Padding = new System.Windows.Forms.Padding(3, 10, 30, 10);
      this.m_informationPanelLink.Size = new System.Drawing.Size(101, 36);
      this.m_informationPanelLink.TabIndex = 1;
      this.m_informationPanelLink.TabStop = true;
      this.m_informationPanelLink.Text = "linkLabel1";
      this.m_informationPanelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.InformationPanelLinkClicked);
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Enabled";
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Constant Pin";
      this.columnHeader1.Width = 114;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "State";
      this.columnHeader2.Width = 78;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Net";
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Note";
      this.columnHeader4.Width = 320;
      // 
      // ConstantPinsScreenControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.developerPanel1);
      this.Controls.Add(this.m_informationPanel);
      this.Name = "ConstantPinsScreenControl";
      this.Size = new System.Drawing.Size(809, 541);
      this.developerPanel1.ContentPanel.ResumeLayout(false);
      this.developerPanel1.ContentPanel.PerformLayout();
      this.developerPanel1.ResumeLayout(false);
      this._toolStrip.ResumeLayout(false);
      this._toolStrip.PerformLayout();
      this.m_informationPanel.ResumeLayout(false);
      this.m_informationPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Orders drive-value cells by the Tag of the TypedControlItem held as each cell's value, using
    /// that Tag's CompareTo.
    /// </summary>
    public class DriveValueComparer : IComparer
    {
      int IComparer.Compare(object x, object y)
      {
        var xStateString = ((x as Cell).Value as TypedControlItem<DriveValue>).Tag;
        var yStateString = ((y as Cell).Value as TypedControlItem<DriveValue>).Tag;

        return xStateString.CompareTo(yStateString);
      }
    }

    /// <summary>
    /// Orders pin-name cells by display text with the shared PinComparer. This is the same ordering
    /// the last-sort comparer uses for names it has not recorded.
    /// </summary>
    public class PinCellComparer : IComparer
    {
      private readonly PinComparer _pinComparer;

      public PinCellComparer()
      {
        _pinComparer = PinComparer.Instance;
      }

      int IComparer.Compare(object x, object y)
      {
        return _pinComparer.Compare((x as Cell).DisplayText, (y as Cell).DisplayText);
      }
    }
  }
}
