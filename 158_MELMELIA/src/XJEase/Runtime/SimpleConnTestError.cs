/*
 * Serializable record of one connection-test error, holding its type and the nets involved, either
 * built directly or converted from a CTErrorReport. ToString gives the type and then the net names
 * joined by '+', such as a type followed by "N1+N2".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.ConnectionTest;

namespace MELMELIA.XJEase.Runtime
{
  [Serializable]
  public class SimpleConnTestError
  {
    public readonly SimpleConnTestErrorType ErrorType;
    public readonly List<SimpleConnTestErrorNet> Nets;

    public SimpleConnTestError(
      SimpleConnTestErrorType type,
      IEnumerable<SimpleConnTestErrorNet> nets)
    {
      ErrorType = type;
      Nets = nets.ToList();
    }

    public SimpleConnTestError(CTErrorReport error)
    {
      ErrorType = (SimpleConnTestErrorType)error.ErrorType;
      Nets = error.Nets.Select(n => new SimpleConnTestErrorNet(n)).ToList();
    }

    public override string ToString()
    {
      return string.Format("{0} {1}", ErrorType, Nets.Select(n => n.Name).StringJoin("+"));
    }
  }
}
