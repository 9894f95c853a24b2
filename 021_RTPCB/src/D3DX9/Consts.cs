/*
 * Declares an empty Consts class in the D3DX9 namespace.
 */
namespace D3DX9
{
    public class Consts
    {
    }
}
