using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.LayoutViewer.BusinessLayer;
using System.Diagnostics.CodeAnalysis;

namespace MELMELIA.LayoutViewer.Controllers
{
    /// <summary>Implemented by ImageLayerEditController.</summary>
    internal interface IImageLayerEditController
    {
        bool IsFitting { get; }
        event EventHandler<ImageLayer> FormClosed;
        void EditLayer(ImageLayer layer, LayoutBoardController boardController, Form owner);
    }
}
