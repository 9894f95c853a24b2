namespace MELMELIA.Common
{
    /// <summary>Set by test harnesses so that code can skip what needs a user (dialogs, message loops).</summary>
    public static class TestingConfig
    {
        public static bool RunningTests { get; set; }
    }
}
