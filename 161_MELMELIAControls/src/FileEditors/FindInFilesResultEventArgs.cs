/*
 * Carries one find-in-files hit: the file, the match location, its result type and a preamble
 * length, all fixed at construction. ModifiedSinceSearch can be changed later.
 */
namespace MELMELIA.Controls.FileEditors
{
    public class FindInFilesResultEventArgs
    {
        public MelmeliaFile File { get; init;  }
        public MatchLocation Match { get; init;  }
        public ResultType FileType { get; init; }
        public int PreambleLength { get; init; }
        public bool ModifiedSinceSearch { get; set; }

        public FindInFilesResultEventArgs(MelmeliaFile file, MatchLocation match, ResultType fileType, int preambleLength)
        {
            File = file;
            Match = match;
            FileType = fileType;
            PreambleLength = preambleLength;
        }
    }
}
