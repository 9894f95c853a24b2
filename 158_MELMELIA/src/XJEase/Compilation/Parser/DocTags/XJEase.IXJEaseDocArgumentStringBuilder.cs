namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary> Interface for building the text of a documentation argument.</summary>
    internal interface IXJEaseDocArgumentStringBuilder
    {
        /// <summary>
        /// Builds argument text one word at a time, with explicit line breaks.
        /// </summary>
        void AppendWord(string word);

        void StartNewLine();

        void Clear();

        string ToString();
    }
}
