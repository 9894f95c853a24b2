/*
 * Groups the first board's net names by the colour of their JTAG access class. GetAllNetColours
 * makes an empty list for each of the six colours from INetAccessColours. It then files each net's
 * name under the colour that GetNetColour picks for it.
 */
using Autofac;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.NetClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    [Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.NcBoardLifetime)]
    public class NetJtagAccessData
    {
        private readonly IProjectState m_projState;
        private readonly INetAccessColours m_colours;

        public NetJtagAccessData(IProjectState projState, INetAccessColours colours)
        {
            m_projState = projState;
            m_colours = colours;
        }

        /// <summary>
        /// The six colours must all differ, because Dictionary.Add throws on a duplicate key and
        /// every colour GetNetColour returns must already be a key here.
        /// </summary>
        public Dictionary<Color, List<string>> GetAllNetColours()
        {
            var colours = new Dictionary<Color, List<string>>();
            colours.Add(m_colours.NoAccess, new List<string>());
            colours.Add(m_colours.PowerGround, new List<string>());
            colours.Add(m_colours.Tap, new List<string>());
            colours.Add(m_colours.WriteOnly, new List<string>());
            colours.Add(m_colours.ReadOnly, new List<string>());
            colours.Add(m_colours.ReadWrite, new List<string>());

            var nets = m_projState.Preamble.FirstBoard.NCBoard.Nets;
            foreach (var net in nets)
            {
                var colour = GetNetColour(net);
                colours[colour].Add(net.Name);
            }

            return colours;
        }
        
        /// <summary>
        /// Checks run in priority order: power/ground comes before a TAP pin, which comes before
        /// direct access. A net that is both readable and writable is ReadWrite, and one with
        /// neither is NoAccess.
        /// </summary>
        private Color GetNetColour(NCNet net)
        {
            if (net.IsPowerGround)
                return m_colours.PowerGround;

            if (net.AllConnectedPins.Any(p => p.Type.IsTap()))
                return m_colours.Tap;

            if (net.IsReadableDirectlyFromJTAG)
            {
                if (net.IsWriteableDirectlyFromJTAG)
                    return m_colours.ReadWrite;

                return m_colours.ReadOnly;
            }

            if (net.IsWriteableDirectlyFromJTAG)
                return m_colours.WriteOnly;

            return m_colours.NoAccess;
        }
    }
}
