// Host type of Rt_ComponentLibrary: what a component's part choice refers to.
namespace Rt_ComponentLibrary
{
    public enum TPartChoiceType
    {
        Specification = 1,
        Supplier = 2,
        Internal = 3
    }
}
