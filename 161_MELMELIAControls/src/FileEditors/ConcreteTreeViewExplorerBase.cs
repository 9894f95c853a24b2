/*
 * A minimal concrete form of the string-keyed tree-view explorer, built with a null parent, whose
 * document display returns null and whose population does nothing.
 */
namespace MELMELIA.Controls.FileEditors
{
    [NonDesignable]
    public class ConcreteTreeViewExplorerBase : TreeViewExplorerBase<string>
    {
        public ConcreteTreeViewExplorerBase()
                : base(null)
        {
        }

        public override DocumentBase DisplayDocument(string args)
        {
            return null;
        }

        public override void Populate(bool clearEntries)
        {
        }
    }
}
