namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Base for comment model objects that support copying state from another instance and cloning.
    /// </summary>
    public abstract class BaseCommentObject
    {
        public virtual void CopyFrom(BaseCommentObject source)
        {
            // do nothing for this base class
        }

        public abstract BaseCommentObject Clone();
    }
}
