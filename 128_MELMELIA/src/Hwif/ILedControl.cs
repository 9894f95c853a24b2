/*
 * Exposes the red, yellow and green indicators, each readable and settable as a LedState.
 */
using Microsoft.Win32.SafeHandles;
using MELMELIA.Common;

namespace MELMELIA.Hwif
{
  public interface ILedControl
  {
    LedState Red { set; get; }
    LedState Yellow { set; get; }
    LedState Green { set; get; }
  }
}
