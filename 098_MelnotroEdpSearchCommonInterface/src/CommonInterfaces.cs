namespace Melnotro.Edp.Search.Common.Interfaces
{
    public interface ISpecialFolderProvider
    {
        string GetMelnotroAllUserApplicationData();
    }

    /// <summary>
    /// Host calls shared by the component and part search.
    /// </summary>
    public interface IDxpHelperCommon
    {
    }

    /// <summary>
    /// Typed options kept under a section and key.
    /// </summary>
    public interface IBaseOptionsManager
    {
        T Load<T>(string section, string key, T defaultValue = default(T));

        void Save<T>(string section, string key, T value);

        bool IsSettingExist(string section, string key);
    }
}
