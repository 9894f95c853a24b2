/*
 * Run state of a test, marked for UI scripts as TestStatus, each value tagged with a CSS class;
 * Running maps to "testing".
 */
using MELMELIA.Test.Ui;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    [UiScriptType("TestStatus")]
    public enum TestStatus
    {
        [CssClass("stopped")]
        Stopped = 0,
        [CssClass("starting")]
        Starting = 1,
        [CssClass("testing")]
        Running = 2,
        [CssClass("debugging")]
        Debugging = 3,
        [CssClass("passed")]
        Passed = 4,
        [CssClass("failed")]
        Failed = 5,
        [CssClass("skipped")]
        Skipped = 6,
    }
}
