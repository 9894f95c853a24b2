/*
 * Declares managed bindings to the native simbeor_zcalc.dll impedance calculator:
 * sequential-layout structs that mirror the native argument records, the result and
 * roughness-model enums, and cdecl entry points. A caller gets an integer handle from
 * simbeor_createCalculator and passes it to one of the stackup setters (microstrip, coated
 * microstrip or stripline). The same handle then goes to the single or differential Z, width or
 * spacing calculations, and is released with simbeor_destroyCalculator. Each stackup setter has a
 * public overload without roughness that forwards a null roughness pointer to a private entry
 * point.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;


namespace Melnotro.ImpedanceCalculator.Simbeor
{
    /// <summary>
    /// The native functions return these codes as a 32-bit integer, so the explicit values must
    /// match the native codes and must not be renumbered.
    /// </summary>
    internal enum eSimbeorResult
    {
        eSimbeorResult_OK = 0,
        eSimbeorResult_NoStackup = 1,
        eSimbeorResult_InvalidHandle = 2,
        eSimbeorResult_Failed = 3
    };

    /// <summary>
    /// Sent to native code as the int value inside simbeorRoughness, so each explicit number is
    /// what the native side receives; renumbering would select a different model.
    /// </summary>
    internal enum eSimbeorRoughnessModel
    {
        eSimbeorNoRoughness = 0, eSimbeorMHammerstad = 1, eSimbeorHuraySnowball = 2, eSimbeorMGroiss = 3, eSimbeorHemispherical = 4, eSimbeorHurayBracken = 5
    }

    // layers from the top down
    // the last dielectric layer is the one below the signal trace layer
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorLayer
    {
        /// <summary>
        /// The four doubles are marshalled in declaration order, so adding, removing or reordering
        /// fields changes what the native code reads.
        /// </summary>
        public double height;
        public double Er;
        public double tanD;
        public double frequency;
    }

    // surface roughness
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorRoughness
    {
        public double SR;
        public double RF;
        /// <summary>
        /// Marshalled as its underlying int value, placed after the two doubles.
        /// </summary>
        public eSimbeorRoughnessModel roughnessModel;
    }

    // solder mask above the signal trace layer
    // omit for simple stackup
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorCoating
    {
        // ignored for microstrip configuration
        public double thicknessBetweenStrips;
        public double thicknessOnStrip;
        public double Er;
        public double tanD;
        public double frequency;
    }

    // single transmission line calculation
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorSingleTLine
    {
        public double width;
        public double etchFactor;
        public double clearance;
        /// <summary>
        /// LPWStr makes the marshaller pass the layer name as a pointer to a null-terminated UTF-16
        /// string for the duration of the call; a null string goes across as a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public String pszLayerName;
    };

    /// <summary>
    /// Filled by simbeor_CalcSingleTLine_Z through an out parameter, so the managed field order
    /// must equal the native record's order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorSingleTLineZResult
    {
        public double Zo;
        public double Tp;
        public double L;
        public double C;
    };

    // differential transmission line pair calculation
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorDiffTLine
    {
        public double width;
        public double etchFactor;
        public double spacing;
        public double clearance;
        /// <summary>
        /// The width and spacing solvers take this struct by ref in both directions and have no
        /// other output, so their solution comes back in the struct's numeric fields.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public String pszLayerName;
    };

    /// <summary>
    /// Written by simbeor_CalcDiffTLine_Z through an out parameter, so these five doubles must stay
    /// in the native record's order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct simbeorDiffTLineZResult
    {
        public double Zdiff;
        public double Zcommon;

        public double Tp;
        public double Ldiff;
        public double Cdiff;
    };

    /// <summary>
    /// copied from SimbeorZCalc.h and .cs
    /// </summary>
    internal static class SimbeorZCalc
    {
        //==========================================================================
        // Function prototypes

        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int simbeor_createCalculator();

        /// <summary>
        /// Frees the native calculator behind a handle from simbeor_createCalculator; after this
        /// call that int no longer refers to a calculator.
        /// </summary>
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void simbeor_destroyCalculator(int hCalc);

        /// <summary>
        /// Writes the error text into unmanaged memory that the caller allocates as pBuffer with
        /// capacity nSize; the caller also frees that memory.
        /// </summary>
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int simbeor_getErrorMessage(int hCalc, IntPtr pBuffer, int nSize);

        // Microstrip stackup
        // There are only two layers, signal traces and dielectric below them
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern eSimbeorResult simbeor_setMicrostripStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric, IntPtr pRoughness, double dRelativeResistivity = 1.0);

        /// <summary>
        /// Passes IntPtr.Zero in the roughness slot, which the native function receives as a null
        /// pointer, so no roughness record is supplied; dRelativeResistivity defaults to 1.0.
        /// </summary>
        public static eSimbeorResult simbeor_setMicrostripStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric, double dRelativeResistivity = 1.0)
        {
            return simbeor_setMicrostripStackup(hCalc, tlineThickness, ref pDielectric, IntPtr.Zero, dRelativeResistivity);
        }

        /// <summary>
        /// Same native entry point with a roughness record passed by reference; overload resolution
        /// picks this one whenever a simbeorRoughness argument is given.
        /// </summary>
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_setMicrostripStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric, [In] ref simbeorRoughness pRoughness, double dRelativeResistivity = 1.0);

        /// <summary>
        /// Kept private so that callers use either the wrapper below or the roughness overload; the
        /// IntPtr parameter lets one native signature serve both.
        /// </summary>
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern eSimbeorResult simbeor_setCoatedMicrostripStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric, [In] ref simbeorCoating pCoating, IntPtr pRoughness, double dRelativeResistivity = 1.0);
        /// <summary>
        /// Adds the coating record to the microstrip call and forwards a null roughness pointer,
        /// like the plain microstrip wrapper.
        /// </summary>
        public static eSimbeorResult simbeor_setCoatedMicrostripStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric, [In] ref simbeorCoating pCoating, double dRelativeResistivity = 1.0)
        {
            return simbeor_setCoatedMicrostripStackup(hCalc, tlineThickness, ref pDielectric, ref pCoating, IntPtr.Zero, dRelativeResistivity);
        }

        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_setCoatedMicrostripStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric, [In] ref simbeorCoating pCoating, [In] ref simbeorRoughness pRoughness, double dRelativeResistivity = 1.0);

        /// <summary>
        /// Takes two dielectric records instead of one and passes them in the order given.
        /// </summary>
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern eSimbeorResult simbeor_setStriplineStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric1, [In] ref simbeorLayer pDielectric2, IntPtr pRoughness, double dRelativeResistivity = 1.0);
        /// <summary>
        /// Forwards IntPtr.Zero for roughness, so the stripline stackup is set without a roughness
        /// record.
        /// </summary>
        public static eSimbeorResult simbeor_setStriplineStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric1, [In] ref simbeorLayer pDielectric2, double dRelativeResistivity = 1.0)
        {
            return simbeor_setStriplineStackup(hCalc, tlineThickness, ref pDielectric1, ref pDielectric2, IntPtr.Zero, dRelativeResistivity);
        }

        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_setStriplineStackup(int hCalc, double tlineThickness, [In] ref simbeorLayer pDielectric1, [In] ref simbeorLayer pDielectric2, [In] ref simbeorRoughness pRoughness, double dRelativeResistivity = 1.0);

        //==========================================================================
        // simple prototypes calculates for a simple transmission line

        // calculate characteristic impedance, velocity of propagation etc. for a given transmission line
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_CalcSingleTLine_Z(int hCalc, [In] ref simbeorSingleTLine pTLine, out simbeorSingleTLineZResult pZResult);

        // calculate transmission line width that provides a given characteristic impedance
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_CalcSingleTLine_Width(int hCalc, double Zo, [In][Out] ref simbeorSingleTLine pTLine);

        //==========================================================================
        // differential prototypes calculates for a differential transmission line pair

        // calculate impedance, coupling etc. for a given differential transmission line pair
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_CalcDiffTLine_Z(int hCalc, [In] ref simbeorDiffTLine pTLine, out simbeorDiffTLineZResult pZResult);

        // calculate transmission line width that provides a given differential impedance at the trace gap specified
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_CalcDiffTLine_Width(int hCalc, double Zdiff, [In][Out] ref simbeorDiffTLine pTLine);

        // calculate trace gap that provides a given differential impedance with the trace width specified
        [DllImport("simbeor_zcalc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern eSimbeorResult simbeor_CalcDiffTLine_Spacing(int hCalc, double Zdiff, [In][Out] ref simbeorDiffTLine pTLine);
    }
}
