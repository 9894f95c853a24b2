/*
 * Holds the main window's size, location and state as serializable properties. Store copies them
 * from a form through WindowManagement.SaveWindowPosition, and Apply puts them back onto a form
 * through WindowManagement.RestoreWindowPosition.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using MELMELIA.WinForms;

namespace MELMELIA.AppsCommon.Settings
{
    [Serializable]
    public class ApplicationLayoutSettings
    {
        public Size MainFormSize { get; set; }
        public Point MainFormLocation { get; set; }
        public FormWindowState MainFormWindowState { get; set; }

        public void Apply(Form form)
        {
            // A zero width counts as no stored layout, as in a freshly built instance whose Size
            // is (0, 0), so the form keeps its own placement.
            if (MainFormSize.Width == 0)
            {
                // No main form settings
                return;
            }

            var settings = new SaveWindowSettings(MainFormWindowState, MainFormLocation, MainFormSize);

            WindowManagement.RestoreWindowPosition(form, settings);
        }
        
        public void Store(Form form)
        {
            var settings = WindowManagement.SaveWindowPosition(form);

            // An Empty result leaves the values stored earlier untouched instead of overwriting
            // them.
            if (settings != SaveWindowSettings.Empty)
            {
                MainFormSize = settings.Size;
                MainFormLocation = settings.Location;
                MainFormWindowState = settings.State;
            }
        }
    }
}
