/*
 * Serializable net entry for a connection-test error, holding a display name and the names of its
 * linked nets. The name-only constructor links the net to itself alone. The RTNetBase constructor
 * takes the net's DisplayName but each linked net's plain Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime
{
  [Serializable]
  public class SimpleConnTestErrorNet
  {
    public readonly string Name;

    public readonly List<string> LinkedNets;

    internal SimpleConnTestErrorNet(string name)
    {
      Name = name;
      LinkedNets = new List<string>(1) { name };
    }

    public SimpleConnTestErrorNet(string name, IEnumerable<string> linkedNets)
    {
      Name = name;
      LinkedNets = linkedNets.ToList();
    }

    public SimpleConnTestErrorNet(RTNetBase net)
    {
      Name = net.DisplayName;
      LinkedNets = net.RTNetLink.Nets.Select(n => n.Name).ToList();
    }

    public override string ToString()
    {
      return Name;
    }
  }
}
