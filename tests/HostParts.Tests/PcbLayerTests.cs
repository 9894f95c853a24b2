using System.Globalization;
using System.Threading;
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

        [Fact]
        public void LayerToString_NamesACoverlayOutlineByItsSubstack()
        {
            // Sub-stack index 3 is the fourth sub-stack.
            Assert.Equal("TopCoverlayOutlineLayer4", V7_Layer.CoverlayOutlineLayer(3, true).ToString());
        }

        [Fact]
        public void SafeV6Layer_GivesTheLegacyIdOfTheSameNumberedLayer()
        {
            Assert.Equal(TV6_Layer.eInternalPlane1, V7_Layer.InternalPlaneLayer(1).SafeV6Layer());
            Assert.Equal(TV6_Layer.eMechanical1, V7_Layer.MechanicalLayer(1).SafeV6Layer());
            Assert.Equal(TV6_Layer.eInternalPlane16, V7_Layer.InternalPlaneLayer(16).SafeV6Layer());
        }

        [Fact]
        public void StringToCoordUnit_ReadsTheTextCoordUnitToStringWritesOnACommaDecimalLocale()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var text = EDP.Utils.CoordUnitToString(EDP.Utils.MMsToCoord(1.5), TUnit.Metric);
                var unit = TUnit.Imperial;
                EDP.Utils.StringToCoordUnit(text, out var coord, ref unit);
                Assert.Equal(EDP.Utils.MMsToCoord(1.5), coord);
                Assert.Equal(TUnit.Metric, unit);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
