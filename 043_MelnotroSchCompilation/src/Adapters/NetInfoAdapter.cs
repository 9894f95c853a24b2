/*
 * Holds a net's name, which is fixed at construction, and a colour that SetNetColor can replace at
 * any time, and returns both through the INetInfo members.
 */
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
  internal class NetInfoAdapter : INetInfo
  {
    private readonly string netName;

    private uint netColor;

    public NetInfoAdapter(string netName, uint netColor)
    {
      this.netName = netName;
      this.netColor = netColor;
    }

    public string NetName()
    {
      return this.netName;
    }

    public uint GetNetColor()
    {
      return this.netColor;
    }

    public void SetNetColor(uint argValue)
    {
      this.netColor = argValue;
    }
  }
}
