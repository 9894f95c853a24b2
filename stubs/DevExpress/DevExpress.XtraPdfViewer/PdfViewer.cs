// Stand-in for DevExpress.XtraPdfViewer: a plain control that holds the loaded file and renders nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public class PdfViewer : Control
    {
        private string documentFilePath;

        public void LoadDocument(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("PDF document not found.", path);
            documentFilePath = path;
        }

        /// <summary>The stand-in has no PDF renderer: it hands the loaded file to the system's print command.</summary>
        public void Print()
        {
            if (documentFilePath == null) throw new InvalidOperationException("No document is loaded.");
            using (Process.Start(new ProcessStartInfo(documentFilePath) { Verb = "print", UseShellExecute = true })) { }
        }
    }
}
