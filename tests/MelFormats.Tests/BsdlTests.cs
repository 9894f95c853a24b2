using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Bsdl;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Bsdl.Validation;
using MELMELIA.NetClasses;
using Xunit;

namespace MelFormats.Tests
{
    public class BsdlTests
    {
        private const string Package =
@"-- A user cell package
package MY_CELLS is
  use STD_1149_1_2001.all;
  constant BC_X : CELL_INFO;
end MY_CELLS;

package body MY_CELLS is
  use STD_1149_1_2001.all;
  constant BC_X : CELL_INFO :=
    ((INPUT,   EXTEST, PI),
     (INPUT,   SAMPLE, PI),
     (OUTPUT2, EXTEST, PI),
     (OUTPUT2, SAMPLE, PI));
end MY_CELLS;
";

        private static PackageParseResult Parse(string text, bool strict)
        {
            using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(text)))
            using (var parser = new PackageParser(stream, "my_cells.bsd", strict))
            {
                return parser.Parse();
            }
        }

        [Fact]
        public void ParsesAndChecksAUserCellPackage()
        {
            var result = Parse(Package, strict: true);

            Assert.Empty(result.Errors);
            var cell = result.CellTypes.Single();
            Assert.Equal("BC_X", cell.Name);
        }

        [Fact]
        public void CellWithAForbiddenDataSourceIsReported()
        {
            var result = Parse(Package.Replace("(OUTPUT2, SAMPLE, PI)", "(OUTPUT2, SAMPLE, ONE)"), strict: true);

            Assert.Empty(result.CellTypes);
            Assert.Contains(result.Errors, e => e.Location.LineNumber == 9);
        }

        [Fact]
        public void ParseResultCarriesTheDisplayFileName()
        {
            Assert.Equal("my_cells.bsd", Parse(Package, strict: true).Filename);
        }

        [Fact]
        public void PortInPiecesIsAcceptedInAn1149_6_2015File()
        {
            // 1149.6-2015 stacks on 1149.1-2013, which lets a bit_vector port be declared in pieces.
            var data = new ParsedData { Spec = SpecVersion.Std_1149_6_2015 };
            data.PortSpecs.AddRange(new[]
            {
                new PortSpec("D", PinType.InOut, new IntegerRange(0, 3), 10),
                new PortSpec("D", PinType.InOut, new IntegerRange(4, 7), 11),
            });
            var errors = new ErrorCollection(true, null);

            new PortSpecValidator(new State(data, errors, true, null)).Validate();

            Assert.Empty(errors.Errors.Select(e => e.ToString()));
        }
    }
}
