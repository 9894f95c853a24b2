/*
 * Wraps a WinForms FileDialog behind IFileDialog and forwards the file name, title, filter,
 * initial directory and ShowDialog to it. Only FileName can be written. Multiselect stays abstract
 * for the derived open and save adaptors.
 */
using System.Windows.Forms;

namespace MELMELIA.Test.Ui
{
  abstract class FileDialogAdaptor : IFileDialog
  {
    readonly FileDialog m_dialog;

    public override string FileName
    {
      get { return m_dialog.FileName; }
      set { m_dialog.FileName = value; }
    }

    public override string Title
    {
      get { return m_dialog.Title; }
    }
    
    public override string Filter
    {
      get { return m_dialog.Filter; }
    }

    public override string InitialDirectory
    {
      get { return m_dialog.InitialDirectory; }
    }

    protected FileDialogAdaptor( FileDialog dialog )
    {
      m_dialog = dialog;
    }

    public override DialogResult ShowDialog( IWin32Window owner )
    {
      return m_dialog.ShowDialog( owner );
    }

    public override string ToString()
    {
      return m_dialog.ToString();
    }
  }
}
