/*
 * Base for conflicts kept as logical objects in a document. Each conflict reports its conflict
 * kind, the object it concerns, a resolved flag and an optional list of related objects. By
 * default a conflict is valid only while every related object still has a document.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.Eco.ConflictManage
{
    public abstract class ConflictBase : BaseLogicalObject
    {
        /// <summary>
        /// Created lazily on the first non-empty AddRelatedObjects call and null until then.
        /// </summary>
        private List<BaseLogicalObject> relatedObjects;
        public ConflictBase(int id)
            : base(id)
        {
        }

        public override LogicalObjectKind Kind => LogicalObjectKind.Conflict;
        public abstract TSdConflictKind ConflictKind { get; }

        public abstract BaseLogicalObject Object { get; }

        public virtual bool IsValid => !RelatedObjects.Any(obj => obj.Document == null);

        public bool IsResolved { get; set; }


        /// <summary>
        /// Never null: while the list is unset it returns an empty sequence, so IsValid is true for
        /// a conflict with no related objects.
        /// </summary>
        public IEnumerable<BaseLogicalObject> RelatedObjects => relatedObjects ?? Enumerable.Empty<BaseLogicalObject>();

        public void AddRelatedObjects(IEnumerable<BaseLogicalObject> objects)
        {
            // Null or empty input returns without allocating the list. Duplicates are not
            // filtered.
            if (CollectionHelper.IsNullOrEmpty(objects)) return;
            if(relatedObjects == null) relatedObjects = new List<BaseLogicalObject>();
            relatedObjects.AddRange(objects);
        }
    }
}
