using PCB;
using RT_PCB;
using Xunit;

namespace HostParts.Tests
{
    /// <summary>
    /// Layer names of 123 (EDP.Utils.LayerToString): a legacy layer id is named by the V6 layer set it
    /// falls in (signal, internal plane, other).
    /// </summary>
    public class PcbLayerTests
    {
        private static V7_Layer Legacy(TV6_Layer layer)
        {
            return new V7_Layer(new Basic.TV7_Layer { ID = (uint)layer });
        }

        [Fact]
        public void LayerToString_NamesLegacyLayersByTheirLayerSet()
        {
            Assert.Equal("Mid Layer30", EDP.Utils.LayerToString(Legacy(TV6_Layer.eMidLayer30)));
            Assert.Equal("Internal Plane16", EDP.Utils.LayerToString(Legacy(TV6_Layer.eInternalPlane16)));
            // The first layer after the signal range is not a mid layer.
            Assert.Equal("Top Overlay", EDP.Utils.LayerToString(Legacy(TV6_Layer.eTopOverlay)));
            Assert.Equal("Any Layer", EDP.Utils.LayerToString(new V7_Layer()));
        }
    }
}
