using System.Collections.Generic;
using System.ComponentModel;
using Melnotro.Designer.SystemDesign.UI.Extensions;
using Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager;
using Xunit;

namespace SysDesign.Tests
{
    public class SystemDesignUiTests
    {
        [Fact]
        public void SwapWire_PointsTargetAtDestinationNet_AndRollbackRestoresIt()
        {
            var conflict = new ModuleNetConflict(1);
            var target = new ModuleNetModel { PinName = "A1", NetName = "GND", Conflict = conflict };
            var destination = new ModuleNetModel { PinName = "B7", NetName = "VCC" };
            var action = new SwapWireAction(new ConnectionAddressModel(), target, destination);

            action.ExecuteAction();
            Assert.Equal(new[] { "B7", "VCC" }, new[] { target.PinName, target.NetName });
            Assert.True(conflict.IsResolved);
            Assert.Equal(ResolveType.SwapWire, conflict.ResolveType);

            action.RollbackAction();
            Assert.Equal(new[] { "A1", "GND" }, new[] { target.PinName, target.NetName });
            Assert.False(conflict.IsResolved);
        }

        [Fact]
        public void RangeCollection_AddRange_ReportsTheNewCount()
        {
            var nets = new ObservableRangeCollection<string>();
            var changed = new List<string>();
            ((INotifyPropertyChanged)nets).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            nets.AddRange(new[] { "GND", "VCC" });

            Assert.Contains("Count", changed);
        }
    }
}
