/*
 * Supplies no answers: every GetDialogResult variant returns false and leaves the ref value as it
 * was, and no popup type is suppressed.
 */
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Test.Ui
{
  internal class DefaultDialogResultProvider : IDialogResultProvider
  {
    public PopupWindowType Suppress => PopupWindowType.None;

    public bool GetDialogResult( ref DialogResult result )
    {
      return false;
    }

    public bool GetDialogResult( ref string result )
    {
      return false;
    }

    public bool GetFileDialogResult( IFileDialog dialog, ref DialogResult result )
    {
      return false;
    }

    public bool GetColourDialogResult( ColorDialog dialog, ref DialogResult dialogResult )
    {
      return false;
    }
  }
}
