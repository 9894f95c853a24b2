/*
 * A bus coverage provider for one device and bus, with coverage None unless a cover is given.
 * Clone builds an independent provider: it copies the logic validity into a new dictionary,
 * assigns the other settings directly and adds each pin again through AddPin, so changing pins or
 * validity on the clone leaves the original unchanged.
 */
using System.Linq;

namespace MELMELIA.NetClasses.TestCoverage
{
    public class BusTestCoverProvider : TestCoverProviderBase
    {
        internal int DependentsCount => m_dependents.Count;

        public BusTestCoverProvider(string deviceName, string busName) :
            base(deviceName, busName, NcTestCoverage.None)
        {
        }

        public BusTestCoverProvider(string deviceName, string busName, NcTestCoverage cover) :
            base(deviceName, busName, cover)
        {
        }
        
        public override string ToString()
        {
            return $"{DeviceName}, {Name}, {Cover}";
        }

        public BusTestCoverProvider Clone()
        {
            var busCover = new BusTestCoverProvider(DeviceName, Name, Cover)
            {
                LogicValidity = LogicValidity.ToDictionary(x => x.Key, x => x.Value),
                SourceType = SourceType,
                BusAccessOverrides = BusAccessOverrides,
                Profile = Profile,
                Enabled = Enabled
            };

            foreach (var pin in m_pins)
            {
                busCover.AddPin(pin);
            }

            return busCover;
        }
    }
}
