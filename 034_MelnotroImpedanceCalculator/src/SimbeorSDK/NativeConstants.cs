/*
 * Constants named after native SDK header symbols, including handle value 0 marked invalid.
 */
namespace Melnotro.ImpedanceCalculator.SimbeorSDK
{
    public class NativeConstants
    {
        public const string __SIMBEORSDK_TYPES_H = "";
        public const string SIMBEOR_EXTERN_C = "extern";
        public const int SSDK_INVALID_HANDLE = 0;
        public const string __SIMBEOR_SDK_H = "";
    }
}
