using System;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>The board sides a DFT colouring applies to.</summary>
    [Flags]
    public enum DFTView
    {
        Top = 1,
        Bottom = 2,
        All = Top | Bottom,
    }

    /// <summary>A tool that adds its own selection and view drop-downs and a legend to a layout form.</summary>
    public interface ILayoutViewerPlugin
    {
        ToolStripItem SelectionDropDown { get; }
        /// <summary>Optional: null when the plug-in has no view choices.</summary>
        ToolStripItem ViewDropDown { get; }
        PinLegend Legend { get; }
        void Clear();
    }
}
