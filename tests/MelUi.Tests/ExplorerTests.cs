using MELMELIA.AppsCommon.BusinessLayer.Explorer;
using Xunit;

namespace MelUi.Tests
{
    public class ExplorerTests
    {
        /// <summary>The explorer draws PDD and harness links apart from net-like links (connectors, nets).</summary>
        [Fact]
        public void PddAndHarnessLinksAreNotNetLike()
        {
            Assert.False(ChainLinkType.PDDConnectionLoop.IsNetLike());
            Assert.False(ChainLinkType.HarnessConnection.IsNetLike());
            Assert.True(ChainLinkType.Connector.IsNetLike());
        }
    }
}
