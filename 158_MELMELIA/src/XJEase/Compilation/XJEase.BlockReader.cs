namespace MELMELIA.XJEase.Compilation
{
    /// <summary> A block reader (used for reading source input).</summary>
    /// <param name="block"> The block. </param>
    /// <param name="index"> Zero-based index of the. </param>
    /// <param name="number">Number of.  </param>
    /// <returns>
    /// A number.
    /// </returns>
    public delegate int BlockReader(char[] block, int index, int number);
}
