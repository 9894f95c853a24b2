using System.Linq;
using MELMELIA.Common;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Screens;
using MELMELIA.Controls.Util;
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
    }
}
