using Melnotro.DotNetSupport;
using Xunit;

namespace HostParts.Tests
{
    public class SupportTests
    {
        [Fact]
        public void DotNetTools_ReportsTheGuidsOfTheObjectsComVisibleIUnknownInterfaces()
        {
            var tools = new DotNetTools();

            Assert.Equal("8D1C3E2C-836D-44AC-800C-D9685B1CFA82", tools.GetComInterfaceGuids(tools));
        }
    }
}
