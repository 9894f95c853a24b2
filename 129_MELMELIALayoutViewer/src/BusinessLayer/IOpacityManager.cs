using System;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Controls;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by OpacityManager.</summary>
    internal interface IOpacityManager
    {
        void RegisterEvents();
        void UnRegisterEvents();
        float ComponentOpacity { get; set; }
        float NetOpacity { get; set; }
    }
}
