/*
 * Declares a delegate type that takes a char array, an int index and an int count, and returns an
 * int.
 */
namespace MELMELIA.XJEase.Preamble
{
    public delegate int BlockReader(char[] block, int index, int number);
}
