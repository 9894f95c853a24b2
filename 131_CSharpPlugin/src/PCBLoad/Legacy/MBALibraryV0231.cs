/*
 * Declares two enumerations: colour slots for the view's gizmo axes, section planes, selection,
 * dimensions, highlighting and workspace gradient, and an internal set of serialization data
 * kinds.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using ProtoBuf;
using System.Shapes3D;
using VectorMath;

using CSharpPlugin.PCBLoad.Board.Items;

namespace CSharpPlugin.PCBLoad.Legacy
{
    /// <summary>
    /// Members take the default values 0 to 19 in order, so inserting one shifts every later value.
    /// </summary>
    public enum MBAColorID
    {
        clidGizmoAxisX,
        clidGizmoAxisY,
        clidGizmoAxisZ,
        clidSectionPlaneX,
        clidSectionPlaneY,
        clidSectionPlaneZ,
        clidConnectionLines,
        clidSelection,
        clidViolation,
        clidWorkspaceGradientFrom,
        clidWorkspaceGradientTo,
        clidDimensionLine,
        clidDimensionText,
        clidDimensionTextBackground,
        clidRectAreaSelection,
        clidRectTouchSelection,
        clidSnapAxis,
        clidHighlight,
        clidHotPart,
        clidUnknown
    };

    /// <summary>
    /// Internal to this assembly. Its five members take the values 0 to 4.
    /// </summary>
    internal enum MBASerializationDataType
    {
        sdtSerializable,
        sdtRefObject,
        sdtValue,
        sdtArray,
        sdtString
    };
}
