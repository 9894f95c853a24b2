using System.Collections.Generic;
using Melnotro.Edp.Classes.Utils;
using Xunit;

namespace HostParts.Tests
{
    /// <summary>
    /// SDK helpers of 123: engineering-notation values and the list the host reads through COM.
    /// </summary>
    public class PcbHelpersTests
    {
        [Fact]
        public void AdvSimUtils_FormatsAndParsesEngineeringValues()
        {
            Assert.Equal("4.700k", AdvSimUtils.ExtendedToEng(4700));
            Assert.Equal("-12.00u", AdvSimUtils.ExtendedToEng(-12e-6));
            // Just below the next unit rounds up into it rather than showing 1000k.
            Assert.Equal("1.000meg", AdvSimUtils.ExtendedToEng(999600));

            Assert.True(AdvSimUtils.EngToExtended("4,7k", out var value));
            Assert.Equal(4700, value, 9);
        }

        [Fact]
        public void AdvSimUtils_MeansMilliForMAndMegaOnlyForMeg()
        {
            Assert.True(AdvSimUtils.EngToExtended("3m", out var milli));
            Assert.Equal(0.003, milli, 12);
            Assert.True(AdvSimUtils.EngToExtended("3meg", out var mega));
            Assert.Equal(3e6, mega, 6);
            Assert.False(AdvSimUtils.EngToExtended("3x", out _));
        }

        [Fact]
        public void SafeInterfaceList_SetCountPadsWithNullsAndRemoveReportsTheFormerIndex()
        {
            var items = new List<object> { "a", "b" };
            var list = new SafeInterfaceList(items);

            list.SetCount_ISafeInterfaceList(4);
            Assert.Equal(new object[] { "a", "b", null, null }, items);
            list.SetCount_ISafeInterfaceList(1);
            Assert.Equal(new object[] { "a" }, items);

            Assert.Equal(-1, list.Remove_ISafeInterfaceList("b"));
            Assert.Equal(0, list.Remove_ISafeInterfaceList("a"));
            Assert.Empty(items);
        }
    }
}
