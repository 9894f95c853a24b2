/*
 * Base for the interactive-property data objects of comments. It holds the wrapped parent object
 * for subclasses and reports every such object as belonging to the annotation domain.
 */
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.DataModel;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.IppIntegration
{
    internal abstract class BaseCommentsDataObject<T> : BaseDataObject
    {
        public BaseCommentsDataObject(T parentObject)
        {
            ParentObject = parentObject;
        }

        protected T ParentObject { get; }

        public override DataObjectDomain GetDomain()
        {
            return DataObjectDomain.Annotation;
        }
    }
}
