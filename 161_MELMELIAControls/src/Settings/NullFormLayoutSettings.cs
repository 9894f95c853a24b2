/*
 * Implements form layout settings that do nothing. It always reports itself disabled, saves
 * nothing, restores nothing, and ignores subscriptions to its cleared event. Callers can use it
 * where settings persistence is not wanted without checking for null.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Settings;

namespace MELMELIA.Controls.Settings
{
    public class NullFormLayoutSettings : IFormLayoutSettings
    {
        #region Constructor

        public NullFormLayoutSettings()
        {
            // Every category reads as collapsed (false), and writes are thrown away.
            ScreenCategoryExpanded =
                new IndexedProperty<ScreenCategory, bool>(
                    _ => false,
                    (_, _) => { });
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get => false;
            set { }
        }

        public IndexedProperty<ScreenCategory, bool> ScreenCategoryExpanded { get; }

        /// <summary>
        /// Handlers are never stored, so PropertiesCleared is never raised.
        /// </summary>
        public event EventHandler PropertiesCleared
        {
            add { }
            remove { }
        }

        #endregion

        #region Public methods

        public void ClearProperties()
        {
        }

        public void SaveControlProperty(Control control, string propertyName, object value)
        {
        }

        public void SaveFormBounds(Form ctrl)
        {
        }

        public void RestoreFormProperties(Form ctrl)
        {
        }

        public void RestoreControlProperties(Control topControl)
        {
        }

        /// <summary>
        /// Always reports that nothing was restored, so callers keep the control's current value.
        /// </summary>
        public bool RestoreControlProperty(Control control, string propertyName)
        {
            return false;
        }

        public void Read(ISettingsFile<FormProperties> file)
        {
        }

        public void Write(ISettingsFile<FormProperties> file)
        {
        }

        #endregion
    }
}
