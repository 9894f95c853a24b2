/*
 * Holds one pad's cached plane connection, relief, mask expansion, tenting and via height values
 * for native interop, with TCacheState fields named after the values they track.
 */
using System.Runtime.InteropServices;
namespace RT_PCB
{
    /// <summary>
    /// Sequential layout with Pack = 8 keeps declaration order and aligns each field to its own
    /// size, up to 8 bytes. Reordering or resizing any field shifts every later offset the native
    /// side reads; the short ReliefEntries, for one, is padded up to the next int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TV7_PadCache
    {
        public TPlaneConnectionStyle PlaneConnectionStyle;
        public int ReliefConductorWidth;
        public short ReliefEntries;
        public int ReliefAirGap;
        public int PowerPlaneReliefExpansion;
        public int PowerPlaneClearance;
        public int PasteMaskExpansion;
        public int SolderMaskExpansion;
        public int SolderMaskBottomExpansion;
        [MarshalAs(UnmanagedType.I1)]
        public bool UseSeparateExpansions;
        [MarshalAs(UnmanagedType.Interface)]
        public IPCB_LayerSet Planes;
        public int ViaHeight;
        public TCacheState PlaneConnectionStyleValid;
        public TCacheState ReliefConductorWidthValid;
        public TCacheState ReliefEntriesValid;
        public TCacheState ReliefAirGapValid;
        public TCacheState PowerPlaneReliefExpansionValid;
        public TCacheState PasteMaskExpansionValid;
        public TCacheState SolderMaskExpansionValid;
        public TCacheState PowerPlaneClearanceValid;
        public TCacheState PlanesValid;
        public TCacheState ViaHeightValid;
        [MarshalAs(UnmanagedType.I1)]
        public bool IsTentingTop;
        [MarshalAs(UnmanagedType.I1)]
        public bool IsTentingBottom;
        public TCacheState IsTentingTopValid;
        public TCacheState IsTentingBottomValid;
    }
}
