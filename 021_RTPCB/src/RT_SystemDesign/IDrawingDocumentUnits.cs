using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
    /// <summary>
    ///ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
    /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
    /// </summary>
    [Guid("0C722C8D-0B81-4BCD-9967-7A1940CC8425")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDrawingDocumentUnits
    {
        /// <summary>
        /// The measurement system is a typed enum, whereas the precision and separator values below
        /// are VARIANTs.
        /// </summary>
        MeasurementSystem GetMeasurementSystem();                                 //returns current Measurement System
        void SetMeasurementSystem(MeasurementSystem measurementSystem);           // Sets current Measurement System


        /// <summary>
        /// Precision is a VARIANT whose valid values are listed by GetAvailablePrecision.
        /// </summary>
        object GetPrimaryNominalPrecision();                                      //returns current primary nominal precision                                
        void SetPrimaryNominalPrecision(object value);                            // Sets current primary nominal precision.
         
        object GetPrimaryTolerancePrecision();                                    //returns current primary tolerance precision
        void SetPrimaryTolerancePrecision(object value);                          // Sets current primary tolerance precision.
       
        /// <summary>
        /// The dual values are set independently of the primary ones.
        /// </summary>
        object GetDualNominalPrecision();
        void SetDualNominalPrecision(object value);
         
        object GetDualTolerancePrecision();
        void SetDualTolerancePrecision(object value);

        /// <summary>
        /// One list serves all four precision setters.
        /// </summary>
        KeyValuePair[] GetAvailablePrecision();
         
        /// <summary>
        /// Take the separator value from GetAvailableDecimalSeparators.
        /// </summary>
        object GetDecimalSeparator();
        void SetDecimalSeparator(object value);

        KeyValuePair[] GetAvailableDecimalSeparators();
    }
}
