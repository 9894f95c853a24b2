using System.Linq;
using MELMELIA.Common;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.Parser.DocTags;
using Xunit;

namespace MelXjease.Tests
{
    public class DocCommentTests
    {
        [Fact]
        public void AConfigurationVariableKeepsTheParagraphsOfItsDescription()
        {
            string[] lines =
            {
                "@configvariable MODE",
                "@type String list",
                "@displayname Mode",
                "@description First paragraph.",
                "",
                "Second paragraph.",
                "@listoption Fast @value F",
                "@listoption Slow @value S",
            };
            var doc = XJEaseDoc.Parse<XJEaseFileDocDescriptor>(lines.Select((l, i) => new FileSegment(l, (uint)i + 1)).ToList(), FileLocation.Empty);

            Assert.Empty(doc.Warnings);
            Assert.Equal("First paragraph.\r\nSecond paragraph.", doc.ConfigVariables.Single().Variable.Help);
        }
    }
}
