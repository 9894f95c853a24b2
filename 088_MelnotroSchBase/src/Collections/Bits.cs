/*
 * Stores flags in a BitArray that starts at 32 bits and grows to fit any index read or written
 * past its end.
 */
using System.Collections;
using SCHInterfaces;

namespace Melnotro.Sch.Base.Collections
{
  public class Bits : IBits
  {
    private readonly BitArray bitArray = new BitArray(32);

    public void SetSize(int argValue) => this.bitArray.Length = argValue;

    public void SetBit(int argIndex, bool argValue)
    {
      if (this.bitArray.Length <= argIndex)
        this.SetSize(argIndex + 1);
      this.bitArray[argIndex] = argValue;
    }

    public bool GetBit(int argIndex)
    {
      // Reading also grows the array, so GetBit(40) on a fresh instance leaves the size at 41.
      if (this.bitArray.Length <= argIndex)
        this.SetSize(argIndex + 1);
      return this.bitArray[argIndex];
    }

    public int GetSize() => this.bitArray.Length;

    public int OpenBit()
    {
      for (int index = 0; index < this.bitArray.Length; ++index)
      {
        if (!this.bitArray[index])
          return index;
      }
      // Reached when every bit is true, and also when the size has been set to zero.
      return -1;
    }
  }
}
