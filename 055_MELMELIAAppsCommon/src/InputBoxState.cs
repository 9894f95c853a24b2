using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The state of the OnInputBox command
    /// </summary>
    public class InputBoxState : UiDialogBoxState<InputBoxEventArgs, string>
    {
        #region  Constructors

        /// <summary>
        /// Create an instance of the InputBoxState class
        /// </summary>
        public InputBoxState(InputBoxEventArgs e) : base(e){}

        #endregion
    }
}
