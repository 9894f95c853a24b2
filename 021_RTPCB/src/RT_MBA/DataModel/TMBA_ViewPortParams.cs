/*
 * Plain value struct of optional view-port parameters passed by value across the native boundary.
 */
using F3Dutils;
using System.Runtime.InteropServices;

namespace RT_MBA.DataModel;

/// <summary>
/// Sequential layout with Pack 8 makes field order and types the native layout, so reordering or
/// retyping a field moves every offset after it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct TMBA_ViewPortParams
{
    public TMat4 OptionalTransformMatrix;
    public TVec3 OptionalVecParam;
    public float OptionalDblParam;
    public int OptionalIntParam;
    public float OptionalColorParam1;
    public float OptionalColorParam2;
    public float OptionalColorParam3;
}
