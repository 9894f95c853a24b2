// ReSharper disable once CheckNamespace
namespace RT_PCB3DInterface
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
    }
}
