using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;
using Xunit;

namespace MelUi.Tests
{
    public class SuggestCategorisationTests
    {
        /// <summary>
        /// The suggestion grid's row for a device with no restriction: the passive match decides the row
        /// (the logic suggester is not asked), and with two matches the first one is preselected.
        /// </summary>
        [Fact]
        public void PassiveMatchDecidesTheRowAndTwoMatchesPreselectTheFirst()
        {
            var device = new DeviceDescriptor("Board", "R1");
            var files = new[]
            {
                new MandatoryLibraryFile("resistor.pdd", "Resistor", "", new Version(1, 0), FileType.Pdd, new byte[0], ""),
                new MandatoryLibraryFile("pull-resistor.pdd", "Pull Resistor", "", new Version(1, 0), FileType.Pdd, new byte[0], ""),
            };
            var library = Answers<IXJEaseLibrary>.Create(("get_Name", _ => "MELMELIA"));
            var controller = new SuggestCategorisationControlController(
                Answers<IQueryDeviceController>.Create(("DisplayName", a => ((DeviceDescriptor)a[0]).Reference)),
                Answers<ILogicDeviceCategorisationSuggester>.Create(("GetLogicDeviceSuggestions", _ => throw new InvalidOperationException("logic asked"))),
                Answers<ITestDeviceCategorisationSuggester>.Create(),
                Answers<IPassiveDeviceCategorisationSuggester>.Create(("GetPassiveSuggestions", _ => files)),
                Answers<IDeviceConfigurationController>.Create(),
                Answers<IAutoTestListController>.Create(),
                Answers<IDeviceFiltersController>.Create(),
                Answers<ILibraryQueryService>.Create(("GetLibraryById", _ => library)));

            var row = controller.CreateDeviceSuggestions(device, SuggestedDeviceType.None).ToList();

            Assert.Equal(5, row.Count);
            Assert.Same(device, row[0].Tag);
            Assert.Equal(AssignAsType.Passive, row[1].Tag);
            var definitions = Assert.IsType<GridCellComboBox<TypedControlItem<LibraryFile>>>(row[2]);
            Assert.Equal(0, definitions.SelectedIndex);
            Assert.Equal(new[] { "Resistor (MELMELIA)", "Pull Resistor (MELMELIA)" }, definitions.Entries.Select(e => e.DisplayName));
            Assert.Null(row[3]);
            Assert.True(Assert.IsType<GridCellCheckBox>(row[4]).Checked);
        }
    }
}
