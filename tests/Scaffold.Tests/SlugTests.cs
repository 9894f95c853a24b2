using Alnevio.Cloud.Utilities;
using Xunit;

namespace Scaffold.Tests
{
    public class SlugTests
    {
        [Fact]
        public void Create_JoinsWordsIntoLowerCaseSlug()
        {
            Assert.Equal("texas-instruments-lm358", SlugUtil.Create("Texas Instruments", "LM358"));
        }
    }
}
