/*
 * The kind of test function being run, or None.
 */
namespace MELMELIA.XJEase.Runtime
{
    internal enum TestFunctionType
    {
        None,
        Test,
        PostFunction,
        PostTesting,
    }
}
