namespace VCS
{
    /// <summary>
    /// The host's version control objects for plug-ins.
    /// </summary>
    public static class GlobalVars
    {
        /// <summary>The version control manager (the VersionControl server), null when it does not run.</summary>
        public static RT_VcsInterfaces.IVcsManager VcsManager
        {
            get { return DXP.GlobalVars.Client?.GetServerModuleByName("VersionControl") as RT_VcsInterfaces.IVcsManager; }
        }
    }
}
