/*
 * Declares the I/O thread body delegate, which gets a die event and a ThreadSignal by reference.
 */
namespace MELMELIA.Hwif
{
  delegate void IoThreadFunction(ApcResetEvent die, ref ThreadSignal signal);
}
