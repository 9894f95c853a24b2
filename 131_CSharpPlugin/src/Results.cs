using System.Collections.Generic;
using System.Runtime.InteropServices;
using CSharpPlugin.ViewerCallback;

namespace CSharpPlugin.Parts.Collisions
{
    public class CollidedItem
    {
        public int SuperassemblyUID { get; set; }
        public int ComponentUID { get; set; }
    }

    public class Collision
    {
        public CollidedItem ItemA { get; set; }
        public CollidedItem ItemB { get; set; }

        public Collision(ImportedCollision imported)
        {
            ItemA = new CollidedItem { SuperassemblyUID = imported.ItemA.SuperassemblyUID, ComponentUID = imported.ItemA.ComponentUID };
            ItemB = new CollidedItem { SuperassemblyUID = imported.ItemB.SuperassemblyUID, ComponentUID = imported.ItemB.ComponentUID };
        }
    }

    /// <summary>
    /// The collisions the engine found; its native array holds CollisionsCount consecutive records.
    /// </summary>
    public class CheckCollisionsResult
    {
        public List<Collision> Collisions { get; } = new List<Collision>();

        public CheckCollisionsResult(ImportedCheckCollisionsResult imported)
        {
            var size = Marshal.SizeOf(typeof(ImportedCollision));
            for (var i = 0; i < imported.CollisionsCount; i++)
            {
                var collision = (ImportedCollision)Marshal.PtrToStructure(imported.Collisions + i * size, typeof(ImportedCollision));
                Collisions.Add(new Collision(collision));
            }
        }
    }
}

namespace CSharpPlugin.Parts.Distance
{
    public class DistanceItem
    {
        public int SuperassemblyUID { get; set; }
        public int ComponentUID { get; set; }
        public int FaceNum { get; set; }
    }

    public class MeasureDistanceResult
    {
        public DistanceItem ItemA { get; set; }
        public DistanceItem ItemB { get; set; }
        public double Distance { get; set; }
        public ImportedPoint3D P0 { get; set; }
        public ImportedPoint3D P1 { get; set; }

        public MeasureDistanceResult(ImportedMeasureDistanceResult imported)
        {
            ItemA = new DistanceItem { SuperassemblyUID = imported.ItemA.SuperassemblyUID, ComponentUID = imported.ItemA.ComponentUID, FaceNum = imported.ItemA.FaceNum };
            ItemB = new DistanceItem { SuperassemblyUID = imported.ItemB.SuperassemblyUID, ComponentUID = imported.ItemB.ComponentUID, FaceNum = imported.ItemB.FaceNum };
            Distance = imported.Distance;
            P0 = imported.P0;
            P1 = imported.P1;
        }
    }
}
