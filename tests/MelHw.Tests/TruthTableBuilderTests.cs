using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Runtime.Circuit;
using Xunit;

namespace MelHw.Tests
{
    public class TruthTableBuilderTests
    {
        [Fact]
        public void RemovedRowCanBeAddedAgain()
        {
            var type = typeof(RTTruthTable).Assembly.GetType("MELMELIA.Runtime.Circuit.TruthTableBuilder");
            var table = (TruthTable)Activator.CreateInstance(type, "AND");
            table.AddPin("A");
            table.AddPin("Y");
            Assert.Equal(0, table.AddTruthTableRow(new[] { new TruthTableValue(TTPinVal.Lo), new TruthTableValue(TTPinVal.Hi) }));
            type.GetProperty("AvailableRows").SetValue(table, new List<bool> { true });

            table.RemoveTruthTableRow(0);

            Assert.Equal(0, table.AddTruthTableRow(new[] { new TruthTableValue(TTPinVal.Lo), new TruthTableValue(TTPinVal.Hi) }));
            Assert.Equal(1, table.NumRows);
        }
    }
}
