/*
 * I/O provider that takes its serial number from the handle but starts no writes or reads.
 */
namespace MELMELIA.Hwif.XJLink2
{
  internal class PlaybackIoProvider : NullIoProvider
  {
    private XJLink2Handle m_hh;

    public override uint SerialNumber
    {
      get
      {
        return m_hh.SerialNumber;
      }
    }

    public override void StartWrite(PendingIoWrite write)
    {

    }

    public override void StartRead(PendingIoRead read)
    {

    }
  }
}
