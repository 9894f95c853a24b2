namespace ComponentLib
{
    /// <summary>The SDK's entry to the host's component library server.</summary>
    public static class GlobalVars
    {
        public static Rt_ComponentLibrary.IComponentLibraryManager CmplibManager => EDP.Utils.GetComponentLibraryManager();
    }
}
