/*
 * Keeps one process-wide list of saved control property values, each keyed by a dotted control
 * path and a property name, and applies them back to controls by reflection. Values come in
 * through UpdateFormProperty, which records only int, bool, FormWindowState and ListViewSortOrder
 * values and replaces any earlier entry for the same path and property. SetProperties walks every
 * entry, resolves its path under a top control and sets the matching public property inside a
 * ControlUpdater scope. Form position, size and window state are stored as separate entries keyed
 * by the form's name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.WinForms;

namespace MELMELIA.Controls.Settings
{
    public class CommonApplicationSettings
    {
        /// <summary>
        /// Shared by every form; assigning a new instance swaps out the whole store.
        /// </summary>
        public static FormProperties FormProperties { get; set; } = new FormProperties();

        /// <summary>
        /// False by default, so UpdateFormProperty records nothing until this is turned on.
        /// </summary>
        public static bool StoreFormSettings { get; set; }

        public static void UpdateFormProperty(string control, string property, object value)
        {
            // Entries created through this public overload get suppressAfterFirstSet false; only
            // SaveLayoutSettings passes true.
            UpdateFormProperty(control, property, value, false);
        }

        private static void UpdateFormProperty(string control, string property, object value, bool suppressAfterFirstSet)
        {
            // Nothing is recorded in design mode, while ControlUpdater.Updating is true, or while
            // StoreFormSettings is off.
            if (!Melmelia.InDesignMode && !ControlUpdater.Updating && StoreFormSettings)
            {
                FormProperty formProperty = GetFormProperty(control, property, value, suppressAfterFirstSet);

                if (formProperty != null)
                {
                    // Removing the old entry first keeps a single entry for the pair, with the new
                    // one at the end of the list.
                    FormProperty seek = FormProperties.Find(control, property);
                    if (seek != null)
                    {
                        FormProperties.StoredData.Remove(seek);
                    }
                    FormProperties.StoredData.Add(formProperty);
                }
            }
        }

        /// <summary>
        /// Picks the entry type from the value's runtime type. Any other type returns null, and the
        /// value is dropped. Only the int and window-state entries receive suppressAfterFirstSet.
        /// </summary>
        private static FormProperty GetFormProperty(string control, string property, object value, bool suppressAfterFirstSet)
        {
            if (value is Int32)
            {
                return new IntFormProperty(control, property, (int)value, suppressAfterFirstSet);
            }
            else if (value is bool)
            {
                return new BoolFormProperty(control, property, (bool)value);
            }
            else if (value is FormWindowState)
            {
                return new FormStateFormProperty(control, property, (FormWindowState)value, suppressAfterFirstSet);
            }
            else if (value is ListViewSortOrder)
            {
                return new ListViewSorterFormProperty(control, property, (ListViewSortOrder)value);
            }

            return null;
        }

        /// <summary>
        /// Builds the path from the control upward, child first and joined with dots. Controls with
        /// an empty Name are skipped, and the walk stops after the first Form. For example,
        /// okButton in panel buttonPanel on form MainForm gives okButton.buttonPanel.MainForm, and
        /// a form alone gives its own name.
        /// </summary>
        public static string GetControlString(Control ctrl, string topLevel)
        {
            StringBuilder sb = new StringBuilder();

            Control p = ctrl;

            while (p != null)
            {
                if (p.Name != "")
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(".");
                    }

                    sb.Append(p.Name);
                }

                if (p is Form) break;

                p = p.Parent;
            }

            return sb.ToString();
        }

        public static void SetProperties(Control topControl)
        {
            if (!Melmelia.InDesignMode)
            {
                using (ControlUpdater cu = new ControlUpdater())
                {
                    foreach (FormProperty fp in FormProperties.StoredData)
                    {
                        Control seek = SearchForControl(fp.Control, topControl);
                        if (seek != null)
                        {
                            // Every public property with the entry's name is set through that
                            // entry.
                            foreach (PropertyInfo pi in seek.GetType().GetProperties())
                            {
                                if (pi.Name == fp.Property)
                                {
                                    fp.SetProperty(pi, seek);
                                }
                            }
                        }
                    }

                    // Check for data that never got set (control no longer exists etc.) - this stops the FormProperties data from growing continuously
                    FormProperties.RemoveInvalidData();
                }
            }
        }

        /// <summary>
        /// Applies every entry whose path resolves to toSet, using the property named by the
        /// argument rather than the entry's own property name.
        /// </summary>
        public static void SetProperty(Control topControl, Control toSet, string property)
        {
            using (ControlUpdater cu = new ControlUpdater())
            {
                foreach (FormProperty fp in FormProperties.StoredData)
                {
                    Control seek = SearchForControl(fp.Control, topControl);
                    if (seek == toSet)
                    {
                        PropertyInfo pi = seek.GetType().GetProperties().Where(p => p.Name == property).FirstOrDefault();
                        if (pi != null)
                        {
                            fp.SetProperty(pi, toSet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns at the first entry that resolves to toSet: true if toSet's type has a public
        /// property with that name. The entry's own property name is not compared.
        /// </summary>
        public static bool PropertyExists(Control topControl, Control toSet, string property)
        {
            foreach (FormProperty fp in FormProperties.StoredData)
            {
                Control seek = SearchForControl(fp.Control, topControl);
                if (seek == toSet)
                {
                    PropertyInfo pi = seek.GetType().GetProperties().Where(p => p.Name == property).FirstOrDefault();
                    return (pi != null);
                }
            }

            return false;
        }

        public static void ResetLayout()
        {
            // Clears the entries of every form, not just one.
            FormProperties.StoredData.Clear();
        }

        private static Control SearchForControl(string fpControl, Control topControl)
        {
            // This substring test is only a prefilter: a path containing MainForm also passes for
            // a top control named Main.
            if (!fpControl.Contains(topControl.Name))
            {
                return null;
            }

            if (topControl.Name == fpControl)
            {
                return topControl;
            }

            foreach (Control c in topControl.Controls)
            {
                // Descendants are searched depth first, and the first control whose full path
                // equals the entry's path wins.
                Control result = SearchForControlRecursive(fpControl, c, topControl.Name);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        private static Control SearchForControlRecursive(string fpControl, Control ctrl, string topControl)
        {
            // The path is rebuilt for each visited control, walking up to its Form every time.
            if (GetControlString(ctrl, topControl) == fpControl)
            {
                return ctrl;
            }

            foreach (Control c in ctrl.Controls)
            {
                Control result = SearchForControlRecursive(fpControl, c, topControl);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Sizable, SizableToolWindow and None count as sizable; for the fixed styles, size is
        /// neither saved nor restored.
        /// </summary>
        private static bool IsSizable(Form ctrl)
        {
            return (ctrl.FormBorderStyle == FormBorderStyle.None ||
                    ctrl.FormBorderStyle == FormBorderStyle.Sizable ||
                    ctrl.FormBorderStyle == FormBorderStyle.SizableToolWindow);
        }

        /// <summary>
        /// A form's path from GetControlString is just its Name, so these keys match what
        /// SaveLayoutSettings writes. Nothing is restored unless every entry that the form's border
        /// style saves exists. The direct casts throw if an entry under these names holds another
        /// type.
        /// </summary>
        public static void LoadLayoutSettings(Form ctrl)
        {
            var heightProp = (IntFormProperty)FormProperties.Find(ctrl.Name, "Height");
            var widthProp = (IntFormProperty)FormProperties.Find(ctrl.Name, "Width");
            var topProp = (IntFormProperty)FormProperties.Find(ctrl.Name, "Top");
            var leftProp = (IntFormProperty)FormProperties.Find(ctrl.Name, "Left");
            var windowStateProp = (FormStateFormProperty)FormProperties.Find(ctrl.Name, "WindowState");

            if ((topProp != null) && (leftProp != null) && (windowStateProp != null) && (!IsSizable(ctrl) || ((heightProp != null) && (widthProp != null))))
            {
                // A fixed-border form keeps its current Size; a FixedDialog form, for example, has
                // only its location and window state restored.
                var size = IsSizable(ctrl) ? new Size(widthProp.Value, heightProp.Value) : ctrl.Size;
                var saveWindowSettings = new SaveWindowSettings(windowStateProp.Value, new Point(leftProp.Value, topProp.Value), size);
                WindowManagement.RestoreWindowPosition(ctrl, saveWindowSettings);
            }
        }

        public static void SaveLayoutSettings(Form ctrl)
        {
            // If the form's Name is empty, the key is empty as well.
            string name = GetControlString(ctrl, ctrl.Name);
            var saveSettings = WindowManagement.SaveWindowPosition(ctrl);

            // An Empty result records nothing and leaves any earlier entries in place.
            if (saveSettings != SaveWindowSettings.Empty)
            {
                if (IsSizable(ctrl))
                {
                    // These writes go through UpdateFormProperty, so nothing is saved while
                    // StoreFormSettings is false.
                    UpdateFormProperty(name, "Height", saveSettings.Size.Height, true);
                    UpdateFormProperty(name, "Width", saveSettings.Size.Width, true);
                }
                UpdateFormProperty(name, "Left", saveSettings.Location.X, true);
                UpdateFormProperty(name, "Top", saveSettings.Location.Y, true);
                UpdateFormProperty(name, "WindowState", saveSettings.State, true);
            }
        }
    }
}
