namespace MELMELIA.AppsCommon
{
    /// <summary>
    ///     Used by the UI controller to retrieve the OK/Cancel state of a dialog box
    /// </summary>
    public interface IUiDialogBoxState<TResult>
    {
        /// <summary>
        /// The dialog's final result.
        /// </summary>
        TResult Result { get; }

        void SetResult(TResult result);
    }
}
