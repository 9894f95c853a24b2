using MELMELIA.Common;
using MELMELIA.Controls.Tck;
using MELMELIA.Hwif;
using Xunit;

namespace MelUi.Tests
{
    public class TckFrequencyTests
    {
        [Fact]
        public void TheTckFrequencyEnteredIsReadAndCheckedAgainstTheXJLinksRange()
        {
            // The selector's parser: whole numbers are MHz, decimals are read in kHz.
            var parser = new TckParser { XJLinkType = XJLinkType.XJLink2_2pt0 };
            Assert.True(parser.Parse("25"));
            Assert.Equal(Frequency.FromMHz(25), parser.Value);
            Assert.True(parser.Parse("2.5"));
            Assert.Equal(Frequency.FromKHz(2500), parser.Value);
            Assert.False(parser.Parse("150"));
            Assert.Equal("Cannot have a TCK frequency above 100 MHz", parser.ErrorMessage);
            Assert.False(parser.Parse("fast"));

            // An XJ3 JX2 runs from 100 kHz to 60 MHz only.
            var jx2 = new TckParser { XJLinkType = XJLinkType.Xj3Jx2 };
            Assert.False(jx2.Parse("70"));
            Assert.False(jx2.Parse("0.05"));
            Assert.True(jx2.Parse("60"));
        }
    }
}
