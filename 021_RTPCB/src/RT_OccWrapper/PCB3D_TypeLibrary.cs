/*
 * Declares two COM list interfaces with the same shape, one holding uint values and one holding
 * double values, both indexed and counted with uint.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("661981BB-0FD2-40AC-B70A-B3974C4062CF")
    ]
    public interface ICardinalList : ViewWrapperLib_TLB.ICardinalList
    {
        void SetValue(uint argIndex, uint argvalue);
        uint GetValue(uint argIndex);
        void SetCount(uint argvalue);
        /// <summary>
        /// Counts and indices are unsigned, so the signature admits no negative index.
        /// </summary>
        uint GetCount();
        void Add(uint argvalue);
    }
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("6233D146-7E15-4fa5-A35A-F0F83F12DDB2")
    ]
    public interface IDoubleList : ViewWrapperLib_TLB.IDoubleList
    {
        void SetValue(uint argIndex, double argvalue);
        double GetValue(uint argIndex);
        void SetCount(uint argvalue);
        uint GetCount();
        void Add(double argvalue);
    }
}
