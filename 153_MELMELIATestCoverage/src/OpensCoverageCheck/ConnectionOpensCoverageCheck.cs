/*
 * Abstract base that decides whether a connector between two nets has opens coverage.
 * HasOpensCover rejects connectors touching an emulation board, builds per-end pin information
 * through the subclass's CheckPin for From and then To, and stops with false if CheckPin flagged a
 * loop. Otherwise the subclass's DetermineOpensCover decides, usually from
 * ReadWriteAcrossConnection or BothOpensCover. Those properties read FromPin and ToPin, so they
 * are only meaningful after HasOpensCover has filled them. Providers that supply cover are kept
 * per pin in m_providersWithCover, and CoverSources flattens them for dependent providers.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage.OpensCoverageCheck
{
    internal abstract class ConnectionOpensCoverageCheck
    {
        protected readonly NCConnectorBase m_connection;
        protected readonly IQueryJtagProfile m_queryProfile;

        /// <summary>
        /// One pin can map to several providers; CoverSources yields all of them.
        /// </summary>
        protected readonly MultiValueDictionary<NCPin, ITestCoverProvider> m_providersWithCover =
            new MultiValueDictionary<NCPin, ITestCoverProvider>();

        protected readonly DirectAccessFinder m_directAccessFinder;

        protected ConnectionPinCoverageInfo FromPin { get; set; }
        protected ConnectionPinCoverageInfo ToPin { get; set; }
        protected bool m_pinsChecked;
        public string Profile { get; }
        public CoverageSourceType CoverageType { get; protected set; }
        protected bool ConnectionFormsLoop { get; set; }

        protected ConnectionOpensCoverageCheck(NCConnectorBase connection, IQueryJtagProfile queryProfile, string profile,
            DirectAccessFinder directAccessFinder)
        {
            m_connection = connection;
            m_queryProfile = queryProfile;
            Profile = profile;
            m_directAccessFinder = directAccessFinder;
        }

        public virtual bool HasOpensCover()
        {
            // This exit happens before any pin is checked, so FromPin, ToPin and m_pinsChecked
            // stay as they were.
            if (m_connection.ToNet.Board.Type == BoardType.Emulation || m_connection.FromNet.Board.Type == BoardType.Emulation)
            {
                return false;
            }

            FromPin = CheckPin(m_connection.From);
            ToPin = CheckPin(m_connection.To);
            m_pinsChecked = true;
            // CheckPin sets ConnectionFormsLoop while scanning either end, so a loop found on
            // either side yields false.
            if (ConnectionFormsLoop)
            {
                return false;
            }

            return DetermineOpensCover();
        }

        public IEnumerable<ITestCoverProvider> CoverSources =>
            m_providersWithCover.SelectMany(x => x);

        protected abstract bool DetermineOpensCover();

        /// <summary>
        /// Example: From readable and To writeable gives true, as does the reverse; both ends only
        /// readable gives false.
        /// </summary>
        protected bool ReadWriteAcrossConnection =>
            (FromPin.Readable && ToPin.Writeable) || (FromPin.Writeable && ToPin.Readable);

        protected virtual bool BothOpensCover => FromPin.HasOpen && ToPin.HasOpen;

        /// <summary>
        /// info is passed by ref because the struct is a value type; without ref the flags would be
        /// set on a copy and lost.
        /// </summary>
        protected void CheckForDeviceTypes(NCPin pin, ref ConnectionPinCoverageInfo info)
        {
            if (pin.Component.ComponentType == NCCompType.LogicDevice)
            {
                info.HasLogicDevice = true;
            }

            if (pin.Component.ComponentType == NCCompType.TestDevice)
            {
                info.HasTestDevice = true;
            }
        }

        protected abstract ConnectionPinCoverageInfo CheckPin(NCPin pin);
    }

    /// <summary>
    /// A value type whose flags all start false, so a fresh instance means no access and no cover.
    /// </summary>
    internal struct ConnectionPinCoverageInfo
    {
        public bool Writeable { get; set; }
        public bool Readable { get; set; }
        public bool HasOpen { get; set; }
        public bool HasStuckLow { get; set; }
        public bool HasStuckHigh { get; set; }
        public bool HasLogicDevice { get; set; }
        public bool HasTestDevice { get; set; }
        public bool ReadOrWrite => Writeable || Readable;
        public bool StuckHighAndLow => HasStuckHigh && HasStuckLow;
    }
}
