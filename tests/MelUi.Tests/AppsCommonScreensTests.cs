using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.PresentationLayer.Controls;
using MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap;
using MELMELIA.AppsCommon.PresentationLayer.Selectors;
using MELMELIA.AppsCommon.Screens;
using MELMELIA.Controls.TreeList;
using MELMELIA.Controls.Util;
using MELMELIA.PinMap.Sequences;
using MELMELIA.ProjectClasses;
using Xunit;

namespace MelUi.Tests.Screens
{
    [ScreenId(ScreenId.PinMapping, ScreenCategory.Setup)]
    public class ListedScreen : ScreenBase
    {
        public ListedScreen(IStatusStripController statusStrip) : base(statusStrip) { }
    }

    [ScreenId(ScreenId.Connections, ScreenCategory.Setup)]
    public abstract class AbstractScreen : ScreenBase
    {
        protected AbstractScreen(IStatusStripController statusStrip) : base(statusStrip) { }
    }

    public class UnmarkedScreen : ScreenBase
    {
        public UnmarkedScreen(IStatusStripController statusStrip) : base(statusStrip) { }
    }

    public class AppsCommonScreensTests
    {
        /// <summary>
        /// The framework (055) finds an application's screens by ScreenTypeList: only concrete screens marked with
        /// ScreenIdAttribute in the given namespace are listed.
        /// </summary>
        [Fact]
        public void ScreenTypeListListsOnlyConcreteMarkedScreensOfTheNamespace()
        {
            var screens = new ScreenTypeList(typeof(ListedScreen).Assembly, typeof(ListedScreen).Namespace).ToList();

            Assert.Equal(new[] { typeof(ListedScreen) }, screens);
            Assert.Empty(new ScreenTypeList(typeof(ListedScreen).Assembly, "MelUi.Tests.Other"));
        }

        /// <summary>
        /// The Select Subchain step dialog of the pin map (055) takes OK for a sequence that is no subchain's
        /// reset sequence, the usual case, without reporting a project error.
        /// </summary>
        [Fact]
        public void SelectSubchainDialogTakesOkForASequenceThatIsNoReset()
        {
            var subchains = new[] { new Subchain { Name = "A" }, new Subchain { Name = "B" } };
            var resets = new Dictionary<string, Sequence> { ["A"] = new Sequence("Reset A") };
            PopupWindowType suppressed = DialogBoxHelper.SetSuppression(PopupWindowType.MessageBox);
            try
            {
                using (var dialog = new PinmapSelectSubchain(subchains, resets, new Sequence("Main")))
                {
                    dialog.SetSubchain("B");
                    dialog.DialogResult = DialogResult.OK;
                    typeof(PinmapSelectSubchain).GetMethod("buttonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialog, new object[] { dialog, EventArgs.Empty });

                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
            }
            finally
            {
                DialogBoxHelper.SetSuppression(suppressed);
            }
        }

        /// <summary>
        /// A tree list of a combo group (055) whose last row is removed is left empty, with no height.
        /// </summary>
        [Fact]
        public void GroupMemberTreeListTakesTheRemovalOfItsLastRow()
        {
            using (var tree = new TreeListComboGroupMember())
            {
                tree.Columns.Add("Reference", 120);
                var item = new TreeListItem("U1");
                tree.Items.Add(item);

                tree.Items.Remove(item);

                Assert.Equal(0, tree.Items.Count);
                Assert.Equal(0, tree.Height);
            }
        }

        /// <summary>
        /// The variant selector (055), filled again after a variant was found to have errors, leaves that variant
        /// unticked even when all variants are to be ticked.
        /// </summary>
        [Fact]
        public void VariantSelectorLeavesAVariantWithErrorsUnticked()
        {
            using (var selector = new VariantPackFileSelector())
            {
                selector.Populate(new[] { "A", "B" }, new RunnerConfig(), true);
                selector.SetVariantsWithErrors(new Dictionary<string, bool> { ["A"] = false, ["B"] = true });

                selector.Populate(new[] { "A", "B" }, new RunnerConfig(), true);

                Assert.Equal(new[] { "A" }, selector.CheckedVariantNames);
            }
        }
    }
}
