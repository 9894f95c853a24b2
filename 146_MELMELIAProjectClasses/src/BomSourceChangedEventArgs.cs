/*
 * Holds an old and a new BomSource, both set once at construction and read-only afterwards.
 */
namespace MELMELIA.ProjectClasses
{
    public class BomSourceChangedEventArgs
    {
        public BomSource Old { get; }
        public BomSource New { get; }

        public BomSourceChangedEventArgs(BomSource old, BomSource @new)
        {
            Old = old;
            New = @new;
        }
    }
}
