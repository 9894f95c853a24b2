using Autofac;
using SharpDX;
using SharpDX.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.NetlistElement;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Controls.Trees;
using MELMELIA.DI;
using MELMELIA.Help;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    /// <summary>Implemented by LayoutForm.</summary>
    internal interface ILayoutForm : IWin32Window
    {
        event EventHandler<bool> BottomViewEvent;
        event EventHandler UndoClicked;
        event EventHandler RedoClicked;
        event EventHandler ZoomInEvent;
        event EventHandler ZoomOutEvent;
        event EventHandler ZoomToSelectionButtonEvent;
        event EventHandler AllLayersOffEvent;
        event EventHandler ExportImageEvent;
        event EventHandler PrintEvent;
        event EventHandler PrintPreviewEvent;
        event EventHandler AddImageLayerEvent;
        event EventHandler DisplayWarnings;
        event EventHandler HomeButtonEvent;
        event EventHandler ClearSelectionEvent;
        event EventHandler NetFadeValueChangedEvent;
        event EventHandler RotateClockwise;
        event EventHandler RotateAnticlockwise;
        event EventHandler Rotate180;
        event EventHandler ResetRotation;
        event MouseEventHandler NetFadeMouseUpEvent;
        event EventHandler ComponentFadeValueChangedEvent;
        event MouseEventHandler ComponentFadeMouseUpEvent;
        event EventHandler<NetSelectionChangedEventArgs> NetSelectionChanged;
        event EventHandler<DeviceSelectionChangedEventArgs> DeviceSelectionChanged;
        event EventHandler LayoutFormClosing;
        event EventHandler<SelectorDoubleClickedEventArgs> NetSelectorDoubleClicked;
        event EventHandler<SelectorDoubleClickedEventArgs> DeviceSelectorDoubleClicked;
        float NetFaderValue { get; set; }
        float ComponentFaderValue { get; set; }
        LayoutViewerState State { get; }
        ILayoutViewerPlugin Plugin { get; }
        ToolStripProgressBar ToolStripProgressBar { get; }
        ToolStripStatusLabel ToolStripStatusLabel { get; }
        ToolStripMenuItem AddImageLayerToolStripItem { get; }
        bool ShowStandAloneMenuItems { get; }
        RenderControl RenderControl { get; }
        string Board { get; }
        LayerExplorer LayerExplorer { get; }
        IViewToolStripItems CircuitView { get; }
        int WarningCount { get; }
        void ShowControls(bool visible);
        void SetViewButtonsEnabled(bool enabled);
        void SetSplitterDistance();
        void DisplayXY(Vector2 position);
        void DisplayZoom(float zoom);
        void ShowToolTip(System.Drawing.Point p, string text);
        void ClearToolTip();
    }
}
