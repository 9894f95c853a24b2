/*
 * Comment thread object that stores a corner location and a list of child entries on top of the
 * graphical-object base. MoveByXY shifts the corner by the same offset as the base move,
 * SetDefault places the corner at the unit's default rectangle corner, and ProcessFieldObjects
 * hands each child to the processor after the base fields. CopyFieldsTo transfers the corner but
 * not the children.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Interfaces;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;
    using System.Collections.Generic;
    using Consts = Rt_Schematic.Consts;

    public class SchDataCommentThread : SchDataGraphicalObject, ISchDataCommentThread
    {
        private TLocation corner;
        /// <summary>
        /// Created empty in the constructor and never replaced, since it is readonly; this class
        /// itself never adds to it.
        /// </summary>
        private readonly List<ISchDataCommentThreadChild> childList;

        public SchDataCommentThread(ISch_BasicContainer owner, TObjectId objectId) : 
            base(owner, objectId)
        {
            this.childList = new List<ISchDataCommentThreadChild>();
        }
        
        public TLocation GetCorner() => 
            this.corner;
        
        public override void ProcessFieldObjects(
            ISchDataObjectProcessor processor, 
            ISchDataObjectFilter filter)
        {
            base.ProcessFieldObjects(processor, filter);
            // Each child goes to the processor with the same filter, in list order, after the base
            // has processed its own field objects.
            this.childList.ForEach(delegate (ISchDataCommentThreadChild child) {
                processor.ProcessObject(child, filter);
            });
        }
        
        public void SetCorner(TLocation value)
        {
            this.corner = value;
        }
        
        public override void MoveByXY(int argX, int argY)
        {
            base.MoveByXY(argX, argY);
            // Example: a move of (5, -3) takes the corner from (100, 50) to (105, 47).
            this.corner.X += argX;
            this.corner.Y += argY;
        }
        
        public override void CopyFieldsTo(ISchDataObject dataObject)
        {
            // Only the corner is set on a comment-thread target; the child list is not copied, so
            // the target keeps its own children.
            base.CopyFieldsTo(dataObject);
            (dataObject as ISchDataCommentThread)?.SetCorner(this.corner);
        }
        
        public override void SetDefault(TUnitSystem unit)
        {
            base.SetDefault(unit);
            // The default corner reuses the rectangle corner constants for the given unit.
            this.corner.X = Consts.cDefaultRectangleCornerX[unit];
            this.corner.Y = Consts.cDefaultRectangleCornerY[unit];
        }
    }
}
