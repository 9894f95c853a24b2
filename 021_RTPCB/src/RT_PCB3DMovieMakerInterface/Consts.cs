// ReSharper disable once CheckNamespace
namespace RT_PCB3DMovieMakerInterface
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
    }
}
