using System;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    // Overridden for a dotnet PDFViewCtrl router.
    class PdfViewCtrlPlusRouter : KeyboardRouter
    {
        /// <summary>
        /// Window class name given to the base router in place of its default.
        /// </summary>
        protected override String WindowClass => "wxWindowClass";
    }
}
