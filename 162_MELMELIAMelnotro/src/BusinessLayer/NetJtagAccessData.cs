using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.NetClasses;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// This class keeps a reference to the project state at the time an instance of the class
    /// was created.
    /// It can be used to read out the current JTAG accessiblity and connection tap data.
    /// This class should not be used when the project state has changed since the time it was
    /// instantiated.
    /// </summary>
    [Lifetime(Lifetime.Instance, LifetimeScope.ShortLived)]
    internal class NetJtagAccessData
    {
        private readonly IProjectState m_projState;

        public NetJtagAccessData(IProjectState projState)
        {
            m_projState = projState;
        }

        /// <summary>
        /// Return the Dictionary of net names against their MELMELIA colours
        /// </summary>
        /// <returns>Dictionary of net names against their MELMELIA colours</returns>
        public Dictionary<Color, List<string>> GetAllNetColours()
        {
            // All six colours are seeded, so every key exists even with no nets and the indexer
            // below never throws. Add throws on a duplicate key, so the six colours must stay
            // distinct.
            var netColours = new Dictionary<Color, List<string>>();
            netColours.Add(NetAccessColours.NoAccess, new List<string>());
            netColours.Add(NetAccessColours.PowerGround, new List<string>());
            netColours.Add(NetAccessColours.Tap, new List<string>());
            netColours.Add(NetAccessColours.WriteOnly, new List<string>());
            netColours.Add(NetAccessColours.ReadOnly, new List<string>());
            netColours.Add(NetAccessColours.ReadWrite, new List<string>());

            // Only the first board of the project is read.
            NCNetHash nets = m_projState.Preamble.FirstBoard.NCBoard.Nets;
            foreach (NCNet net in nets)
            {
                Color melmeliaColour = GetNetColour(net);
                netColours[melmeliaColour].Add(net.Name);
            }
            return netColours;
        }

        /// <summary>
        /// Return the NetColors of a specified MELMELIA NET
        /// </summary>
        /// <param name="net">The MELMELIA NET</param>
        /// <returns> The net's colour to be displayed</returns>
        private Color GetNetColour(NCNet net)
        {
            // The order sets precedence: power/ground first, then tap, then read/write access. A
            // power net with a tap pin still shows as PowerGround.
            if (net.IsPowerGround)
                return NetAccessColours.PowerGround;

            // A single connected pin of any of these five boundary-scan types marks the whole net
            // as Tap.
            if (net.AllConnectedPins.Any(p => p.Type.IsTap()))
                return NetAccessColours.Tap;

            if (net.IsReadableDirectlyFromJTAG)
            {
                if (net.IsWriteableDirectlyFromJTAG) return NetAccessColours.ReadWrite;
                else return NetAccessColours.ReadOnly;
            }
            else
            {
                if (net.IsWriteableDirectlyFromJTAG) return NetAccessColours.WriteOnly;
                else return NetAccessColours.NoAccess;
            }
        }
    }

    /// <summary>
    /// Colours depicting Net Access
    /// </summary>
    public static class NetAccessColours
    {
        /// <summary>
        /// Dictionary lookups rely on these exact instances, because a named Color never equals an
        /// ARGB value with the same channels.
        /// </summary>
        public static readonly Color ReadOnly = Color.Blue;
        public static readonly Color ReadWrite = Color.LightGreen;
        public static readonly Color WriteOnly = Color.FromArgb(255, 240, 0);
        public static readonly Color Tap = Color.Black;
        public static readonly Color PowerGround = Color.Red;
        public static readonly Color NoAccess = Color.FromArgb(192, 192, 192);
    }
}
