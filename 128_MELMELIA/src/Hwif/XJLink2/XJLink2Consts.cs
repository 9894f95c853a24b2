/*
 * Collects numeric identifiers for second-generation hardware. It holds version codes per hardware
 * family, revision codes within the USB and PXI families, a serial number range and PCB ids.
 */
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink2
{
  public static class XJLink2Consts
  {
    public const int HardwareVersion_Usb = 0x2;
    public const int HardwareVersion_Pxi = 0x3;
    public const int HardwareVersion_i3070 = 0x4;
    public const int HardwareVersion_Cfm = 0x5;
    public const int HardwareVersion_Prophet = 0x6;
    public const int HardwareVersion_PxiPlus = 0x7;
    public const int HardwareVersion_Pcie = 0x08;
    public const int HardwareVersion_3030 = 0x09;
    public const int HardwareVersion_Adf = 0x66;

    /// <summary>
    /// Revision numbers only count within a family. The USB and PXI revisions below both reuse 0x1
    /// and 0x2, so a revision means nothing without its HardwareVersion.
    /// </summary>
    public const int HardwareRevision_UsbPrototype = 0x1;
    public const int HardwareRevision_UsbInitialProduction = 0x2;
    public const int HardwareRevision_UsbHubRespin = 0x3;
    public const int HardwareRevision_UsbRobust = 0x4;
    public const int HardwareRevision_Usb2019R1 = 0x5;
    public const int HardwareRevision_Usb2019R2 = 0x6;

    public const int HardwareRevision_PxiPrototype = 0x1;
    public const int HardwareRevision_PxiProduction = 0x2;
    public const int HardwareRevision_PxiPlusProduction = 0x4;

    /// <summary>
    /// Read inclusively, these bounds cover 4000 serial numbers (21999 - 18000 + 1).
    /// </summary>
    public const int SerialNo_XJQuad_First = 18000;
    public const int SerialNo_XJQuad_Last = 21999;

    public const int PcbId_Usb_3_0 = 0x0;
    public const int PcbId_Usb_3_1 = 0x1;
    public const int PcbId_Usb_3_2 = 0x2;
    public const int PcbId_Usb_3_7 = 0x3;
    public const int PcbId_Usb_3_72 = 0x14;
    public const int PcbId_3070_3_4 = 0x4;
    public const int PcbId_CFM = 0x8;
    public const int PcbId_Prophet = 0xC;
    /// <summary>
    /// PcbId_Pxi and PcbId_Usb_3_0 are both 0x0, so a PCB id only identifies a board together with
    /// its hardware version.
    /// </summary>
    public const int PcbId_Pxi = 0x0;
    public const int PcbId_PxiPlus = 0x10;
  }
}
