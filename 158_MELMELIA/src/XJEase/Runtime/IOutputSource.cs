using MELMELIA.Runtime.Output;


namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// An interface which supports attaching and detaching output handlers
    /// </summary>
    public interface IOutputSource
    {
        /// <summary>
        /// Add an output handler. This must have been created by the output context of this runtime and will be
        /// disposed of when the context is released; error if it is already attached.
        /// </summary>
        /// <param name="handler"></param>
        void AddOutputHandler(IOutputHandler handler);
        /// <summary>
        /// Remove an output handler; error if it is not attached
        /// </summary>
        /// <param name="handler"></param>
        void RemoveOutputHandler(IOutputHandler handler);
        /// <summary>
        /// Remove all attached output handlers except the main display
        /// </summary>
        void ClearOutputHandlers();
    }
}
