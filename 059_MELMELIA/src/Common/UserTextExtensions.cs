/*
 * Writes warnings to an output source when the global warning setting allows it.
 */
using MELMELIA.Errors;

namespace MELMELIA.Common
{
    /// <summary>
    /// Static class used by MELMELIA tools to emit warnings and errors to the user
    /// </summary>
    public static class UserTextExtensions
    {
        #region Warning output functions
        public static void EmitWarning(this OutputSource source, Warning warning)
        {
            if (warning.ShouldDisplay())
            {
                // Id is zero-padded to three digits, so Id 7 prints as "Warning 007".
                source.Write("\nWarning {0:d3}: {1}\n", (int)warning.Id, warning.FullMessage);
            }
        }

        public static bool ShouldDisplay(this Warning warning)
        {
            switch (UserText.Warnings)
            {
                case WarningState.All:
                    return true;
                case WarningState.HideAll:
                    return false;
                // Any state other than All or HideAll defers to the warning's own Suppress flag.
                default:
                    return !warning.Suppress;
            }
        }
        #endregion
    }
}
