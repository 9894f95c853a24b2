/*
 * Looks up nets in a net container by a pin they contain or by name, in item order.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class NetContainerHelper
    {
        internal static Net FindNetByPin(this IContainer<Net> netContainer, Pin pin)
        {
            // The first net containing the pin wins, and null means none.
            return netContainer.Items.Where(net => net.Contains(pin)).FirstOrDefault();
        }

        internal static Net GetNetByPin(this IContainer<Net> netContainer, Pin pin)
        {
            Net net = netContainer.FindNetByPin(pin);
            if (net == null)
            {
                // The throwing variant for callers that need the pin to belong to a net.
                throw new ArgumentOutOfRangeException();
            }

            return net;
        }

        internal static Net FindNetByName(this IContainer<Net> netContainer, string netName)
        {
            // string.Equals compares ordinally and case-sensitively, and a null name matches a net
            // whose name is null.
            return netContainer.Items.Where(net => string.Equals(net.Name, netName)).FirstOrDefault();
        }
    }
}
