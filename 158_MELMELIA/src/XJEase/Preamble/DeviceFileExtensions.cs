using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Preamble
{
    /// <summary>
    /// Resets only compiler-filled state on an existing DeviceFile, so the same description can be
    /// compiled again without carrying over results from the previous run.
    /// </summary>
    internal static class DeviceFileExtensions
    {
        /// <summary>
        ///     Clears the contained memory that gets filled by the compiler.
        ///     When this is called the DeviceFile might still be in an invalid state
        ///     because it virtually lacks all the code that needs to set it up correctly.
        ///     The state of the object after this call is more like the one after createdevicefile()
        ///     has been called.
        /// </summary>
        public static void ClearState(this DeviceFile df)
        {
            df.ClearErrors();
            // Code errors are held apart from the errors cleared above, so both must be emptied
            // for a recompile to start clean.
            df.CodeErrors.Clear();
            df.ClearBusses();
            df.ClearIncludeFiles();
            df.ClearConfigVariables();
        }
    }
}
