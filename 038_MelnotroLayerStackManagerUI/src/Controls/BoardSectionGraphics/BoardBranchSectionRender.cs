/*
 * Draws one board branch as layered canvases: a fixed-width info column of row labels on the left,
 * then one LayerStackRender per branch section side by side, with validation, selection and icon
 * overlays stacked above. Setting BoardSection, or the view model raising BranchSectionChanged,
 * clears and rebuilds all renders and then restores the current selection. The BranchSection and
 * StackSection properties and mouse clicks all drive a single selection overlay. The
 * isStackSelecting and isSectionSelecting flags stop the property callbacks that fire while one
 * kind of selection is being applied from redrawing the other kind's overlay. A double click on a
 * hit item raises NavigateToSelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;
using Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels;
using Melnotro.LayerStackManager.UI.Properties;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class BoardBranchSectionRender : Grid
    {
        /// <summary>
        /// Changing this unhooks the old view model, hooks the new one and rebuilds every render; a
        /// null value only unhooks, leaving the current drawing in place.
        /// </summary>
        public static readonly DependencyProperty BoardSectionProperty =
            DependencyProperty.Register("BoardSection", typeof(BoardBranchViewModel), typeof(BoardBranchSectionRender),
                new PropertyMetadata(null, OnBoardSectionChanged));

        /// <summary>
        /// Selects a sub-stack; its callback also sets BranchSection to the owning section and
        /// draws the sub-stack outline instead of the section outline.
        /// </summary>
        public static readonly DependencyProperty StackSectionProperty =
            DependencyProperty.Register("StackSection", typeof(BranchSectionStackViewModel), typeof(BoardBranchSectionRender),
                new PropertyMetadata(null, OnStackSelectionChanged));

        /// <summary>
        /// Selects a whole section; a non-null value draws that section's outline unless a stack
        /// selection is being applied, and null clears the overlay under the same condition.
        /// </summary>
        public static readonly DependencyProperty BranchSectionProperty =
            DependencyProperty.Register("BranchSection", typeof(BranchSectionViewModel), typeof(BoardBranchSectionRender),
                new PropertyMetadata(null, OnSectionChanged));

        /// <summary>
        /// The default Style is one instance held in the metadata, so every control without its own
        /// value shares it; the style is read only when overlays are built, so a change shows only
        /// after the next rebuild.
        /// </summary>
        public static readonly DependencyProperty ValidationTooltipStyleProperty = DependencyProperty.Register("ValidationTooltipStyle", typeof(Style), typeof(BoardBranchSectionRender),
           new PropertyMetadata(new Style(typeof(ToolTip))));

        /// <summary>
        /// Direct routing: only handlers attached to this control itself receive the event.
        /// </summary>
        public static readonly RoutedEvent NavigateToSelectedItemEvent =
            EventManager.RegisterRoutedEvent("NavigateToSelectedItem", RoutingStrategy.Direct,
                typeof(RoutedEventHandler), typeof(BoardBranchSectionRender));

        /// <summary>
        /// Four canvases layered by the ZIndex values set in the constructor: main content at the
        /// bottom, then the validation, selection and icon overlays.
        /// </summary>
        private readonly Canvas mainArea;
        private readonly Canvas validationOverlayArea;
        private readonly Canvas selectionOverlayArea;
        private readonly Canvas iconsOverlayArea;
        /// <summary>
        /// Re-entrancy flags raised while one kind of selection is applied; TrySelectStack returns
        /// early while isSectionSelecting is set, and section outlines are skipped while
        /// isStackSelecting is set.
        /// </summary>
        private bool isStackSelecting;
        private bool isSectionSelecting;

        #region Constants
        /// <summary>
        /// Width of the left info column; the first stack starts 8 units further right, at
        /// StackInfoColumnWidthWithMargin.
        /// </summary>
        public const double StackInfoColumnWidth = 180;
        public const double StackInfoColumnWidthWithMargin = 188;
        #endregion

        /// <summary>
        /// Cells and stack renders now on the main canvas, kept so cells can be stacked vertically
        /// and stacks found by section id; ClearRenders empties both.
        /// </summary>
        private readonly List<InfoCellRender> infoColumnRenders = new List<InfoCellRender>();
        private readonly List<LayerStackRender> layerStackRenders = new List<LayerStackRender>();

        #region Ctors

        /// <summary>
        /// c'tor
        /// </summary>
        public BoardBranchSectionRender()
        {
            Background = DynamicResource.PanelPropertiesBackground;
            VerticalAlignment = VerticalAlignment.Stretch;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            Focusable = false;

            // Creation order does not set drawing order; the ZIndex values below put icons above
            // selection above validation, all above the main canvas, which keeps the default
            // ZIndex of zero.
            mainArea = ConstructArea();
            selectionOverlayArea = ConstructArea();
            validationOverlayArea = ConstructArea();
            iconsOverlayArea = ConstructArea();

            Children.Add(mainArea);
            Children.Add(validationOverlayArea);
            Children.Add(selectionOverlayArea);
            Children.Add(iconsOverlayArea);

            SetZIndex(validationOverlayArea, Int32.MaxValue - 2);
            SetZIndex(selectionOverlayArea, Int32.MaxValue - 1);
            SetZIndex(iconsOverlayArea, Int32.MaxValue);

            // Hooked to the preview (tunnelling) event, so clicks are seen here before any child
            // render; e.Handled is never set, so children still receive them.
            PreviewMouseLeftButtonDown += OnPreviewMouseDown;

        }

        #endregion

        #region DependencyProperty Callbacks
        private static void OnBoardSectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = d as BoardBranchSectionRender;
            if (owner == null) return;

            BoardBranchViewModel newBoardBranch = e.NewValue as BoardBranchViewModel;
            // The old model is unhooked before the new one is hooked, so only the current model's
            // BranchSectionChanged triggers a rebuild.
            owner.UnsubscribeEvents(e.OldValue as BoardBranchViewModel);
            owner.SubscribeEvents(newBoardBranch);
            owner.InitializeRenders(newBoardBranch);
        }

        private static void OnSectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = d as BoardBranchSectionRender;


            if (owner == null) return;
            // Cleared in finally, so an exception during selection cannot leave TrySelectStack
            // disabled.
            owner.BeginSectionSelecting();
            try
            {
                owner.TrySelectSection(e.NewValue as BranchSectionViewModel);
            }
            finally
            {
                owner.EndSectionSelecting();
            }
        }

        private static void OnStackSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = d as BoardBranchSectionRender;


            if (owner == null) return;
            // Cleared in finally, so a failing selection cannot leave section outlines suppressed.
            owner.BeginStackSelecting();
            try
            {
                owner.TrySelectStack(e.NewValue as BranchSectionStackViewModel);
            }
            finally
            {
                owner.EndStackSelecting();
            }
        }

        private void BeginStackSelecting()
        {
            isStackSelecting = true;
        }

        private void EndStackSelecting()
        {
            isStackSelecting = false;
        }
        private void BeginSectionSelecting()
        {
            isSectionSelecting = true;
        }

        private void EndSectionSelecting()
        {
            isSectionSelecting = false;
        }

        private void TrySelectStack(BranchSectionStackViewModel stack)
        {
            // A StackSection change that arrives while a section selection is applied is ignored,
            // keeping the section outline; otherwise the old overlay is cleared first, so null
            // simply deselects.
            if (isSectionSelecting) return;
            selectionOverlayArea.Children.Clear();
            if (stack == null) return;
            // The stack is found by the id of the section it belongs to; with no match the overlay
            // stays cleared and BranchSection is left as it is.
            LayerStackRender stackRender = layerStackRenders.FirstOrDefault(x => x.Model.Id == stack.BranchSectionStackId.BranchSectionId);
            if (stackRender != null)
            {
                // Setting BranchSection can fire OnSectionChanged; while isStackSelecting is set,
                // that callback leaves the sub-stack overlay alone.
                BranchSection = stackRender.Model;
                // The render supplies the sub-stack's outline and position; a null result leaves
                // no overlay.
                var config = stackRender.GetSelectedSubStackOverlaySettings(stack);
                if (config == null) return;
                var overlay = new SelectionOverlayRender(config);
                Canvas.SetLeft(overlay, config.Left);
                Canvas.SetTop(overlay, config.Top);
                selectionOverlayArea.Children.Add(overlay);
            }
        }
        #endregion Callbacks
        public Style ValidationTooltipStyle
        {
            get { return (Style)GetValue(ValidationTooltipStyleProperty); }
            set { SetValue(ValidationTooltipStyleProperty, value); }
        }

        public BoardBranchViewModel BoardSection
        {
            get { return (BoardBranchViewModel)GetValue(BoardSectionProperty); }
            set { SetValue(BoardSectionProperty, value); }
        }
        public BranchSectionViewModel BranchSection
        {
            get { return (BranchSectionViewModel)GetValue(BranchSectionProperty); }
            set { SetValue(BranchSectionProperty, value); }
        }

        public BranchSectionStackViewModel StackSection
        {
            get { return (BranchSectionStackViewModel)GetValue(StackSectionProperty); }
            set { SetValue(StackSectionProperty, value); }
        }

        public event RoutedEventHandler NavigateToSelectedItem
        {
            add { AddHandler(NavigateToSelectedItemEvent, value); }
            remove { RemoveHandler(NavigateToSelectedItemEvent, value); }
        }

        #region Initialization

        /// <summary>
        /// Each layer is a stretched Canvas that clips its children to its own bounds, so overlays
        /// cannot draw outside the control.
        /// </summary>
        private Canvas ConstructArea()
            => new Canvas
            {
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ClipToBounds = true,
            };

        private void SubscribeEvents(BoardBranchViewModel model)
        {
            if (model == null) return;
            // A weak subscription, so the view model does not keep this control alive; every
            // BranchSectionChanged triggers a full rebuild through OnLayerStacksChanged.
            WeakEventManager<BoardBranchViewModel, EventArgs>.AddHandler(model, nameof(model.BranchSectionChanged), OnLayerStacksChanged);
        }

        private void UnsubscribeEvents(BoardBranchViewModel model)
        {
            if (model == null) return;
            WeakEventManager<BoardBranchViewModel, EventArgs>.RemoveHandler(model, nameof(model.BranchSectionChanged), OnLayerStacksChanged);
        }

        private void OnLayerStacksChanged(object sender, EventArgs e)
            => InitializeRenders(sender as BoardBranchViewModel);

        private void InitializeRenders(BoardBranchViewModel model)
        {
            // Null leaves the existing renders untouched rather than clearing them.
            if (model == null) return;
            ClearRenders();
            // The info column is drawn only when there is at least one section; with none, the
            // canvases are just cleared and Width and Height keep their previous values.
            if (model.BranchSections.Count > 0)
            {
                AddBoardInformation(model);
            }
            for (var i = 0; i < model.BranchSections.Count; ++i)
            {
                var boardStack = model.BranchSections[i];
                var render = new LayerStackRender(boardStack, model.BranchSections);
                // Sections with an intrusion are raised to the top of the main canvas, so they
                // draw over the neighbouring stacks.
                if (boardStack.HasIntrusion)
                {
                    SetZIndex(render, Int32.MaxValue);
                }
                // Stacks are placed left to right after the info column by the count already
                // added, so the section at index 2 starts at 188 + 2 × its render width.
                Canvas.SetLeft(render, StackInfoColumnWidthWithMargin + layerStackRenders.Count * render.Width);
                Canvas.SetTop(render, Consts.DefaultSectionOffsetY);
                AddLayerStackRender(render);
                AddValidationOverlayIfRequired(render);
            }
            // The rebuild cleared the selection canvas, so the overlay is redrawn from the current
            // property values.
            SelectIfRequired();
        }
        private void SelectIfRequired()
        {
            // A sub-stack selection takes precedence, and a section outline is drawn only when
            // StackSection is null; raising isStackSelecting stops the BranchSection assignment
            // inside TrySelectStack from drawing the section outline.
            if (this.StackSection != null)
            {
                BeginStackSelecting();
                try
                {
                    TrySelectStack(this.StackSection);

                }
                finally
                {
                    EndStackSelecting();
                }
            }
            else if (this.BranchSection != null)
            {
                BeginSectionSelecting();
                try
                {
                    TrySelectSection(this.BranchSection);

                }
                finally
                {
                    EndSectionSelecting();
                }
            }
        }

        private void TrySelectSection(BranchSectionViewModel selectedSection)
        {
            // Clearing the section deselects, except while a stack selection is being applied,
            // when the sub-stack overlay must stay.
            if (selectedSection == null)
            {
                if (isStackSelecting) return;
                selectionOverlayArea.Children.Clear();
                return;
            }
            // Renders are matched by section id; with no match the current overlay stays as it is.
            LayerStackRender stackRender = layerStackRenders.FirstOrDefault(x => x.Model?.Id == selectedSection?.Id);
            if (stackRender != null)
            {
                TrySelectSectionImpl(stackRender);
            }
        }


        private void AddValidationOverlayIfRequired(LayerStackRender render)
        {
            // Stack errors take precedence: a section that has both stack errors and material
            // mismatches shows only the error overlays.
            if (render.Model.HasStackErrors)
            {
                var settings = render.GetInvalidStacksOverlaySettings();
                foreach (var conf in settings)
                {
                    var overlay = new ValidationOverlayRender(conf);
                    // Each overlay gets its own ToolTip showing the setting's reason, styled with
                    // the ValidationTooltipStyle in effect at build time.
                    overlay.ToolTip = new ToolTip()
                    {
                        Style = this.ValidationTooltipStyle,
                        Content = conf.Reason
                    };
                    Canvas.SetLeft(overlay, conf.Left);
                    Canvas.SetTop(overlay, conf.Top);
                    validationOverlayArea.Children.Add(overlay);
                }
            }
            else if (render.Model.HasMaterialsMismatchedLayers)
            {
                foreach (var conf in render.GetMaterialsMismatchedLayersSettings())
                {
                    // Each mismatch is drawn twice at the same spot with the same tooltip: this
                    // instance on the validation canvas, and one that differs only in its last two
                    // flags on the icons canvas, which sits above the selection overlay.
                    var overlay = new MaterialMismatchOverlayRender(conf, conf.IsCritical, false, true);
                    overlay.ToolTip = new ToolTip()
                    {
                        Style = this.ValidationTooltipStyle,
                        Content = conf.Reason,
                    };
                    Canvas.SetLeft(overlay, conf.Left);
                    Canvas.SetTop(overlay, conf.Top);
                    validationOverlayArea.Children.Add(overlay);
                    var iconOverlay = new MaterialMismatchOverlayRender(conf, conf.IsCritical, true, false);
                    iconOverlay.ToolTip = new ToolTip()
                    {
                        Style = this.ValidationTooltipStyle,
                        Content = conf.Reason,
                    };
                    Canvas.SetLeft(iconOverlay, conf.Left);
                    Canvas.SetTop(iconOverlay, conf.Top);
                    iconsOverlayArea.Children.Add(iconOverlay);
                }
            }
        }

        private void AddBoardInformation(BoardBranchViewModel model)
        {

            // Five fixed header cells, right-aligned, fill the top of the column before the
            // per-row cells.
            AddColumn(new InfoColumnViewModel(Properties.Resources.UIBoard_Substacks) {Alignment = HorizontalAlignment.Right});
            AddColumn(new InfoColumnViewModel(Properties.Resources.UIBoard_LayerCount) { Alignment = HorizontalAlignment.Right });
            AddColumn(new InfoColumnViewModel(Properties.Resources.UIBoard_ViaStructure) { Alignment = HorizontalAlignment.Right });
            AddColumn(new InfoColumnViewModel(Properties.Resources.UIBoard_SurfaceFinish) { Alignment = HorizontalAlignment.Right });
            AddColumn(new InfoColumnViewModel(Properties.Resources.UIBoard_TotalThickness) { Alignment = HorizontalAlignment.Right });
            // Frames for the two cell blocks: the header frame is 22 × 5 = 110 high from y = 1, so
            // the row frame starts at y = 111, just below it.
            var group = new InfoCellGroupRender(new Size(StackInfoColumnWidth, 22 * 5));
            SetZIndex(group, Int32.MaxValue);
            Canvas.SetTop(group, 1);
            mainArea.Children.Add(group);
            // Tracks layers already listed, so a layer object reached from more than one section
            // or row is named only once in the column.
            var uindex = new HashSet<LayerSectionViewModel>();

            // One cell per layer row; for each row index, the layer at that index in every section
            // is checked.
            for (int i = 0; i < model.LayerRowsCount; i++)
            {
                var hasLayers = false;
                List<string> strlist = new List<string>();
                for (int j = 0; j < model.BranchSections.Count; ++j)
                {
                    var layer = model.BranchSections[j].GetLayerByIndex(i);
                    // Only electric layers are named; a row with none gets an empty cell with
                    // default alignment.
                    if (layer != null && layer.IsElectric && !uindex.Contains(layer))
                    {
                        strlist.Add(layer.ShortDisplayName);
                        uindex.Add(layer);
                        hasLayers = true;
                    }
                }
                if (hasLayers)
                {
                    // Distinct removes repeated names that come from different layer objects, so
                    // names A, A, B become "A,B".
                    var stringSeparated = string.Join(",", strlist.Distinct());
                    var info = new InfoColumnViewModel(stringSeparated)
                    {
                        Alignment = HorizontalAlignment.Right
                    };
                    AddColumn(info);
                }
                else
                {
                    var info = new InfoColumnViewModel(string.Empty);
                    AddColumn(info);
                }
            };
            var group1 = new InfoCellGroupRender(new Size(StackInfoColumnWidth, 22 * model.LayerRowsCount));
            SetZIndex(group1, Int32.MaxValue);
            Canvas.SetTop(group1, 111);
            mainArea.Children.Add(group1);
            double offset = 1;
            // Cells are stacked top to bottom in creation order, headers first, each taking its
            // own height, starting at y = 1.
            foreach (InfoCellRender render in infoColumnRenders)
            {
                Canvas.SetTop(render, offset);
                offset += render.Height;
            }

            // With 5 header cells and 4 layer rows of 22 each, the height is 1 + 9 × 22 = 199.
            Height = offset;
            // Width is the info column plus 188 plus 340 per section, so 3 sections give 180 + 188
            // + 1020 = 1388; it uses fixed numbers, not the renders' own widths.
            Width = StackInfoColumnWidth + 188 + model.BranchSections.Count * 340;
        }
        #endregion Initialization

        private void AddColumn(InfoColumnViewModel model)
        {
            var columnRender = new InfoCellRender(model, StackInfoColumnWidth);
            infoColumnRenders.Add(columnRender);
            mainArea.Children.Add(columnRender);
        }

        /// <summary>
        /// Empties every canvas and both lists so a rebuild starts from nothing; the selection
        /// overlay is lost and must be redrawn.
        /// </summary>
        private void ClearRenders()
        {
            mainArea.Children.Clear();
            selectionOverlayArea.Children.Clear();
            validationOverlayArea.Children.Clear();
            iconsOverlayArea.Children.Clear();
            infoColumnRenders.Clear();
            layerStackRenders.Clear();
        }

        private void AddLayerStackRender(LayerStackRender render)
        {
            layerStackRenders.Add(render);
            mainArea.Children.Add(render);
        }

        /// <summary>
        /// Finds the topmost layer or stack under the pointer, sets BranchSection and StackSection
        /// to match, draws the overlay, and on a double click raises NavigateToSelectedItem.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Point position = e.GetPosition(sender as IInputElement);
            LayerRender selectedLayerRender = null;
            LayerStackRender stackRender = null;
            // Hit results arrive topmost first, and the callback stops at the first layer render
            // that has a model or the first stack render, so the visible element wins.
            VisualTreeHelper.HitTest(this, null,
                result =>
                {
                    var layerRender = result.VisualHit as LayerRender;
                    if (layerRender != null && layerRender.Model != null)
                    {
                        // Clicking an air gap selects the whole stack it belongs to rather than
                        // the layer.
                        if (layerRender.Model.IsAirGap)
                        {
                            stackRender = layerRender.LayerStackRender;
                        }
                        else
                        {
                            selectedLayerRender = layerRender;
                        }
                        return HitTestResultBehavior.Stop;
                    }

                    var layerStackRender = result.VisualHit as LayerStackRender;
                    if (layerStackRender != null)
                    {
                        stackRender = layerStackRender;
                        return HitTestResultBehavior.Stop;
                    }

                    return HitTestResultBehavior.Continue;
                },
                new PointHitTestParameters(position));

            // A layer hit selects its sub-stack, a stack or air-gap hit selects the whole section,
            // and a miss changes nothing.
            if (selectedLayerRender != null)
            {
                BeginStackSelecting();
                try
                {
                    this.BranchSection = selectedLayerRender.GetBranchSectionModel();
                    this.StackSection = selectedLayerRender.GetStackSectionModel();
                    // Called directly because property callbacks fire only when a value really
                    // changes, so the overlay is redrawn from the final StackSection even if the
                    // assignments above fired no callback.
                    TrySelectStack(this.StackSection);
                }
                finally
                {
                    EndStackSelecting();
                }
            }
            else if (stackRender != null)
            {
                BeginSectionSelecting();
                try
                {
                    this.BranchSection = stackRender.Model;
                    this.StackSection = null;
                    // Drawn last, after the callbacks from the two assignments above have run, so
                    // the section outline is what remains on the selection canvas.
                    TrySelectSectionImpl(stackRender);
                }
                finally
                {
                    EndSectionSelecting();
                }
            }
            // A double click still applies the selection above on its second click before the
            // navigation event is raised.
            if (e.ClickCount > 1)
            {
                if ((stackRender != null) || (selectedLayerRender != null))
                {
                    RoutedEventArgs newEventArgs = new RoutedEventArgs(BoardBranchSectionRender.NavigateToSelectedItemEvent, this);
                    this.RaiseEvent(newEventArgs);
                }
            }
        }

        private void TrySelectSectionImpl(LayerStackRender stackRender)
        {
            // While a stack selection is being applied, the sub-stack overlay is kept; otherwise
            // the overlay is replaced by an outline at the stack render's own canvas position.
            if (isStackSelecting) return;
            selectionOverlayArea.Children.Clear();
            if (stackRender == null) return;

            var overlay = new SelectionOverlayRender(stackRender.GetSectionOutline());
            Canvas.SetLeft(overlay, Canvas.GetLeft(stackRender));
            Canvas.SetTop(overlay, Canvas.GetTop(stackRender));
            selectionOverlayArea.Children.Add(overlay);
        }
    }
}
