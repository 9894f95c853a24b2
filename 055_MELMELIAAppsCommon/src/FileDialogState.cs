using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon
{

  /// <summary>
  /// File dialog state object that gets passed into UiWaitEventArgs .
  /// The primary reason to have this class is to be able to differentiate
  /// the 'unexpected',  see script XJEase/Test/Input/CommandProcessor.inp, where FileDialog
  /// may be activated while script is processing the event.
  /// </summary>
  public class FileDialogState : UiDialogBoxState<FileDialogEventArgs, string>
  {
    /// <summary>
    /// Initialises a new instance of the <see cref="FileDialogState"/> class.
    /// </summary>
    /// <param name="e">The e.</param>
    public FileDialogState(FileDialogEventArgs e) : base(e)
    {
    }
  }
}
