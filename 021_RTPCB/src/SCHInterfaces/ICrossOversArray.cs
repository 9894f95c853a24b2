/*
 * Declares a COM-visible, IUnknown-based interface over per-segment lists of crossover locations.
 * Each entry is addressed by a segment index and, within that segment, a crossover index. Counts
 * and points come in get/set pairs, and one segment's list can be fetched as an ILocationArray.
 */
namespace SCHInterfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("D4554831-69B7-400C-9965-31339DAFF39B")]
    public interface ICrossOversArray
    {
        /// <summary>
        /// Only a segment index is given, so any location for the new entry comes from the
        /// implementation.
        /// </summary>
        void CreateCrossOver(int argSegmentIndex);
        
        int GetState_SegmentCrossOverCount(int argSegmentIndex);
        
        rt_basic.TLocation GetState_SegmentCrossOverAt(int argSegmentIndex, int argCrossOverIndex);

        void SetState_SegmentCrossOverCount(int argSegmentIndex, int argValue);
        
        void SetState_SegmentCrossOverAt(int argSegmentIndex, int argCrossOverIndex, rt_basic.TLocation argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ILocationArray GetState_SegmentCrossOverArrayAt(int argSegmentIndex);

        void CopyTo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICrossOversArray argCrossOversArray);

        void ResetAll();
        
        void RemoveSegmentCrossOver(int argSegmentIndex, int argXOverIndex);

    }
}
