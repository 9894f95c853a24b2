/*
 * Pairs a name with its key, such as a material with its unit.
 */
namespace NotesSpace
{
    public struct SectionPair
    {
        public string Section, Key;
        public SectionPair(string Section, string Key)
        {
            this.Section = Section;
            this.Key = Key;
        }
    }
}
