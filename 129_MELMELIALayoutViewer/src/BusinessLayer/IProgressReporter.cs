using Autofac;
using Autofac.Core;
using System.Windows.Forms;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by ProgressReporter.</summary>
    internal interface IProgressReporter
    {
        void UpdateProgressMessage(string message);
        void UpdateProgress(ProgressReport report);
    }
}
