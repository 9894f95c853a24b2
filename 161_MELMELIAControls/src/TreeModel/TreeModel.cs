/*
 * Tree nodes carry text, a tag, and dim and flag states, and accept a visitor that receives an
 * enter call returning a bool and a leave call.
 */
namespace MELMELIA.Controls.TreeModel
{
    public interface ITreeModel
    {
        string Text { get; }
        object Tag { get; }
        bool DimItem { get; }
        bool Flagged { get; }

        void Accept(ITreeModelVisitor visitor);
    }

    public interface ITreeModelVisitor
    {
        bool VisitEnter(ITreeModel model);
        void VisitLeave(ITreeModel model);
    }
}
