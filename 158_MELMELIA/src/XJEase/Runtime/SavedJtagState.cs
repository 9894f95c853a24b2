/*
 * Immutable snapshot of a first-access flag, a raw JTAG state and a raw depth, all set once by the
 * constructor.
 */
using MELMELIA.Runtime.Jtag;

namespace MELMELIA.XJEase.Runtime
{
  internal class SavedJtagState
  {
    public readonly bool FirstAccess;
    public readonly RawJtagState RawState;
    public readonly int RawDepth;

    public SavedJtagState(bool firstAccess, RawJtagState rawState, int rawDepth)
    {
      FirstAccess = firstAccess;
      RawState = rawState;
      RawDepth = rawDepth;
    }
  }
}
