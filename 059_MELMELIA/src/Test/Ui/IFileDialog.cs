/*
 * Abstract file dialog type that OpenFileDialog and SaveFileDialog convert to implicitly, each
 * wrapped in its own adaptor. This lets code accept either dialog as one type. By default,
 * FileNames handles a single file only.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.Test.Ui
{
  public abstract class IFileDialog
  {
    public abstract string FileName           { get; set; }
    public abstract string InitialDirectory   { get; }
    public abstract string Title              { get; }
    public abstract string Filter             { get; }
    public abstract bool   Multiselect        { get; }

    public abstract DialogResult ShowDialog( IWin32Window owner );

    public virtual string[] FileNames
    {
      get { return new[] { FileName }; }
      set
      {
        // An array of any other length, including an empty one, is rejected; for example, two
        // names throw.
        if ( value.Length != 1)
        {
          throw new ArgumentException("Only a single filename is supported");
        }
        FileName = value[0];
      }
    }

    public static implicit operator IFileDialog( OpenFileDialog dialog ) => new OpenFileDialogAdaptor( dialog );
    public static implicit operator IFileDialog( SaveFileDialog dialog ) => new SaveFileDialogAdaptor( dialog );
  }
}
