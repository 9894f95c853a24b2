// ReSharper disable once CheckNamespace
namespace RT_ProductFeatureInterfaces
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
    }
}
