/*
 * Fixed action-name strings for the debug recorder.
 */
namespace Melnotro.Sch.Core.Debug.Recorder;

public static class ActionNames
{
    public const string Move = "MOVE";
    public const string AlignToGrid = "ALIGNGRID";
    public const string Rotate = "ROTATE";
}
