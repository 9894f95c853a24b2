using MELMELIA.Common;

namespace MELMELIA.Controls.ExtendedListBox
{
   	/// <summary>
   	/// This class is used to help with updating the work done when adding/removing items from the
   	/// list the ExtendedListBox when a batch of changes to the list is being made.
   	/// </summary>
    internal sealed class ExtendedListBoxUpdater<T> : ActionDisposable where T : class
    {
        /// <summary>
        /// Calls BeginUpdate on creation and EndUpdate on dispose, so a using block brackets a
        /// batch of list changes.
        /// </summary>
        public ExtendedListBoxUpdater(ExtendedListBox<T> listbox) : base(listbox.BeginUpdate, listbox.EndUpdate)
        {
        }
    }
}
