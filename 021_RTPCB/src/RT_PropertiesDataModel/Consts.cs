// ReSharper disable once CheckNamespace
namespace RT_PropertiesDataModel
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
    }
}
