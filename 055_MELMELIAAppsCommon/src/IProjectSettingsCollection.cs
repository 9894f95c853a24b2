namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// A group of project settings added to the project settings in one go (IProjectSettings.AddSettings).
    /// Written from its callers; the original was not in the source.
    /// </summary>
    public interface IProjectSettingsCollection : IEnumerable<IProjectSetting>
    {
    }
}
