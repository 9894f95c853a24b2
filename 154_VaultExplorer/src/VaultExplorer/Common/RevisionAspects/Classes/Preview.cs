/*
 * Defines a preview contract that exposes a WinForms UserControl, and an enum of preview kinds.
 */
using System.Windows.Forms;

namespace VaultExplorer.Common.RevisionAspects.Classes
{
    public interface IPreview
    {
        /// <summary>
        /// componentName defaults to an empty string, so callers may pass only the model path.
        /// </summary>
        void UpdateView(string modelPath, string componentName = "");
        UserControl GetControl();
        void ClearView();
        void SetParameters(string args);
    }

    public enum PreviewType
    {
        SchLib,
        SimModel,
        PcbLib,
        SchDoc,
        Image,
        Html,
        Rtf,
        Model3D,
        LayerStack,
        Other
    }
}
