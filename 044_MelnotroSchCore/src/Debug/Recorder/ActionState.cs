/*
 * Describes one recorded editor action as '#'-separated fields: operation name, object ids,
 * optional accumulated offset and, for rotations, the rotation point and turn.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;


namespace Melnotro.Sch.Core.Debug.Recorder
{
    public class ActionState
    {
        /// <summary>
        /// Serialized coordinates are divided by this with integer division, so 25000 becomes 2 and
        /// fractions are dropped.
        /// </summary>
        public const int CoordinateMultiplication = 10000;
        
        private readonly string operationName;
        private readonly string objectIds;
        private int? offX; 
        private int? offY;

        public ActionState(string operationName, string objectIds)
        {
            this.operationName = operationName;
            this.objectIds = objectIds;
        }

        /// <summary>
        /// Offsets add up over calls, with the first call starting from zero, so Move(30000, 0)
        /// then Move(0, -10000) gives 30000 and -10000.
        /// </summary>
        public void Move(int x, int y)
        {
            offX = (offX ?? 0) + x;
            offY = (offY ?? 0) + y;
        }

        public virtual string Serialize()
        {
            var data = new List<string> { objectIds };
            // Offsets appear only after Move was called. With name Move, ids 5 and the offsets
            // above, the output is Move#5#3#-1.
            if (offX != null) data.Add((offX / CoordinateMultiplication).ToString());
            if (offY != null) data.Add((offY / CoordinateMultiplication).ToString());
            
            return $"{operationName}#{string.Join("#", data)}";
        }
    }

    public class ActionStateRotation : ActionState
    {
        private readonly Point rotationPoint;
        private readonly Rt_Schematic.TRotationBy90 rotation;

        public ActionStateRotation(string operationName, string objectIds, Point rotationPoint, Rt_Schematic.TRotationBy90 rotation) : base(operationName, objectIds)
        {
            this.rotationPoint = rotationPoint;
            this.rotation = rotation;
        }

        public override string Serialize()
        {
            // The rotation point is scaled with the same integer division as the offsets.
            return $"{base.Serialize()}#{rotationPoint.X / CoordinateMultiplication}#{rotationPoint.Y / CoordinateMultiplication}#{rotation}";
        }
    }
}
