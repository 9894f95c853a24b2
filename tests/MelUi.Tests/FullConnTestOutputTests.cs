using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using Xunit;

namespace MelUi.Tests
{
    public class FullConnTestOutputTests
    {
        /// <summary>
        /// The test numbers a net filter of the full connection test output takes: single numbers and
        /// inclusive ranges, each once; anything else rejects the whole entry.
        /// </summary>
        [Fact]
        public void TestNumbersTakeSinglesAndRangesOnceAndRejectOtherEntries()
        {
            Assert.Equal(new[] { 2, 5, 6, 7 }, FullConnTestOutputController.ParseTestNumbers("2,5-7,6,"));
            Assert.Null(FullConnTestOutputController.ParseTestNumbers("2,x"));
        }
    }
}
