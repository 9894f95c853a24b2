using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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
        /// <summary>A test implementation of an interface: the answers given by member name, defaults otherwise.</summary>
        private sealed class Answers<T> : RealProxy where T : class
        {
            private readonly Dictionary<string, Func<object[], object>> m_answers;

            private Answers(Dictionary<string, Func<object[], object>> answers) : base(typeof(T))
            {
                m_answers = answers;
            }

            public static T Create(params (string Member, Func<object[], object> Answer)[] answers) =>
                (T)new Answers<T>(answers.ToDictionary(a => a.Member, a => a.Answer)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                object result = m_answers.TryGetValue(call.MethodName, out var answer) ? answer(call.Args)
                    : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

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
