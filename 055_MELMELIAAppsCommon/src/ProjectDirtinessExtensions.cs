namespace MELMELIA.AppsCommon
{
    public static class ProjectDirtinessExtensions
    {
        /// <summary>
        /// True if any bit of flag is set; a zero flag always gives false.
        /// </summary>
        public static bool IsSet(this ProjectDirtiness flags, ProjectDirtiness flag)
        {
            return (flags & flag) != 0;
        }
    }
}
