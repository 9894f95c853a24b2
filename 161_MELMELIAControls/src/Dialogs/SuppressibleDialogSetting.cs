/*
 * Serializable record of one dialog's suppression: its type name, whether the box was ticked, and
 * the last non-cancel result, which stays null until one is saved.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls.Dialogs
{
    [Serializable]
    public class SuppressibleDialogSetting
    {
        public string DialogType { get; set; } // Type is not serializable, so make it a string

        [DefaultValue( false )]
        public bool Checked { get; set; }

        public DialogResult? PreviousResult { get; set; }

        public SuppressibleDialogSetting()
        { }

        public SuppressibleDialogSetting( string dialogType )
            : this()
        {
            // The type name is stored as a string so the record can be serialized.
            DialogType = dialogType.ToString();
        }
    }
}
