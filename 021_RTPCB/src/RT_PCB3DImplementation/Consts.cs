// ReSharper disable once CheckNamespace
namespace RT_PCB3DImplementation
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
    }
}
