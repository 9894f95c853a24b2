// ReSharper disable once CheckNamespace
namespace RT_SafeInterfaceList
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
    }
}
