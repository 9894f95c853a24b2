using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using MELMELIA.Controls.Threading;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by RenderTaskManager.</summary>
    internal interface IRenderTaskManager
    {
        void Redraw(Func<Task> newDrawTask = null);
        void ReDrawFade();
    }
}
