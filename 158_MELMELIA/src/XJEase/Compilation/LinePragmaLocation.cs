namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// A source position for the generated C#: the (mapped) file name and line that a "#line"
    /// directive names.
    /// </summary>
    internal readonly struct LinePragmaLocation
    {
        public LinePragmaLocation(string filename, uint lineNumber)
        {
            Filename = filename;
            LineNumber = lineNumber;
        }

        public string Filename { get; }
        public uint LineNumber { get; }

        /// <summary>The C# line directive, e.g. <c>#line 12 "main.xje"</c>; line 0 is written as 1.</summary>
        public override string ToString() => $"#line {(LineNumber == 0u ? 1u : LineNumber)} \"{Filename}\"";
    }
}
