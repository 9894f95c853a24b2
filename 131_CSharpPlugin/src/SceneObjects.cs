using System.Collections.Generic;
using System.Linq;
using F3Dutils;
using RT_MBA.DataModel;

namespace CSharpPlugin
{
    /// <summary>
    /// Place of a data-model object in the 3D scene: parent, children, local transform (row
    /// vectors, translation in the last row), pivot, colour factor and visibility.
    /// </summary>
    public class SceneObjectNode
    {
        private readonly IMBA_SceneObjectDataModel owner;
        private readonly List<IMBA_SceneObjectDataModel> children = new List<IMBA_SceneObjectDataModel>();

        public SceneObjectNode(IMBA_SceneObjectDataModel owner)
        {
            this.owner = owner;
        }

        public IMBA_SceneObjectDataModel Parent { get; set; }
        public TMat4 Transform { get; set; } = Identity();
        public TVec3 PivotPoint { get; set; }
        public TVec4 ColorMult { get; set; } = new TVec4 { x = 1, y = 1, z = 1, w = 1 };
        public bool Visible { get; set; } = true;

        public TMat4 GetAbsTransform()
        {
            return Parent == null ? Transform : Multiply(Transform, Parent.GetAbsTransform());
        }

        public int GetChildCount() => children.Count;

        public IMBA_SceneObjectDataModel GetChild(int index) => children[index];

        /// <summary>Adds the child (once) and makes this object its parent; returns its index.</summary>
        public int AddChild(IMBA_SceneObjectDataModel child)
        {
            if (!children.Contains(child))
            {
                children.Add(child);
                child.SetParent(owner);
            }
            return children.IndexOf(child);
        }

        public int IndexOf(IMBA_SceneObjectDataModel child) => children.IndexOf(child);

        /// <summary>All objects below this one, depth first, that the filter accepts (all without one).</summary>
        public IMBA_SceneObjectIterator GetCollection(IMBA_SceneObjectFilter filter)
        {
            var found = new List<IMBA_SceneObjectDataModel>();
            Collect(owner, filter, found);
            return new SceneObjectIterator(found);
        }

        private static void Collect(IMBA_SceneObjectDataModel node, IMBA_SceneObjectFilter filter, List<IMBA_SceneObjectDataModel> found)
        {
            for (var i = 0; i < node.GetChildCount(); i++)
            {
                var child = node.GetChild(i);
                if (filter == null || filter.Filter(child))
                    found.Add(child);
                Collect(child, filter, found);
            }
        }

        public static TMat4 Identity()
        {
            return new TMat4 { _00 = 1, _11 = 1, _22 = 1, _33 = 1 };
        }

        public static TMat4 Multiply(TMat4 a, TMat4 b)
        {
            float[] x = ToArray(a), y = ToArray(b), r = new float[16];
            for (var i = 0; i < 4; i++)
                for (var j = 0; j < 4; j++)
                    for (var k = 0; k < 4; k++)
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return new TMat4
            {
                _00 = r[0], _01 = r[1], _02 = r[2], _03 = r[3],
                _10 = r[4], _11 = r[5], _12 = r[6], _13 = r[7],
                _20 = r[8], _21 = r[9], _22 = r[10], _23 = r[11],
                _30 = r[12], _31 = r[13], _32 = r[14], _33 = r[15],
            };
        }

        private static float[] ToArray(TMat4 m)
        {
            return new[] { m._00, m._01, m._02, m._03, m._10, m._11, m._12, m._13, m._20, m._21, m._22, m._23, m._30, m._31, m._32, m._33 };
        }
    }

    public class SceneObjectIterator : IMBA_SceneObjectIterator
    {
        private readonly List<IMBA_SceneObjectDataModel> items;
        private int position = -1;

        public SceneObjectIterator(List<IMBA_SceneObjectDataModel> items)
        {
            this.items = items;
        }

        public void Reset() => position = -1;

        public bool MoveNext() => ++position < items.Count;

        public bool Next(out IMBA_SceneObjectDataModel argItem)
        {
            var moved = MoveNext();
            argItem = moved ? items[position] : null;
            return moved;
        }

        public IMBA_SceneObjectDataModel GetCurrent() => position >= 0 && position < items.Count ? items[position] : null;

        public IMBA_ArrayList ToArrayList() => new MBA2ArrayList(items.Cast<IMBA_CoreObjectDataModel>());
    }

    public partial class MBA2FootprintDataModel
    {
        private SceneObjectNode scene;
        private readonly List<IMBA_Body3DDataModel> bodies = new List<IMBA_Body3DDataModel>();
        private readonly List<IMBA_PinDataModel> pins = new List<IMBA_PinDataModel>();

        private SceneObjectNode Scene => scene ?? (scene = new SceneObjectNode(this));

        public IMBA_SceneObjectDataModel GetParent() => Scene.Parent;
        public TMat4 GetTransform() => Scene.Transform;
        public TVec3 GetPivotPoint() => Scene.PivotPoint;
        public TVec4 GetColorMult() => Scene.ColorMult;
        public bool GetVisible() => Scene.Visible;
        public void SetParent(IMBA_SceneObjectDataModel argValue) => Scene.Parent = argValue;
        public void SetTransform(TMat4 argValue) => Scene.Transform = argValue;
        public void SetPivotPoint(TVec3 argValue) => Scene.PivotPoint = argValue;
        public void SetColorMult(TVec4 argValue) => Scene.ColorMult = argValue;
        public void SetVisible(bool argValue) => Scene.Visible = argValue;
        public TMat4 GetAbsTransform() => Scene.GetAbsTransform();
        public int GetChildCount() => Scene.GetChildCount();
        public IMBA_SceneObjectDataModel GetChild(int argIndex) => Scene.GetChild(argIndex);
        public IMBA_SceneObjectIterator GetCollection(IMBA_SceneObjectFilter argFilter) => Scene.GetCollection(argFilter);
        public int AddChild(IMBA_SceneObjectDataModel argChild) => Scene.AddChild(argChild);
        public int IndexOf(IMBA_SceneObjectDataModel argChild) => Scene.IndexOf(argChild);
        public IMBA_PartItemDataModel AsPartItemDataModel() => this as IMBA_PartItemDataModel;

        public int GetBodyCount() => bodies.Count;
        public IMBA_Body3DDataModel GetBody(int argIndex) => bodies[argIndex];
        public int AddBody(IMBA_Body3DDataModel argBody)
        {
            bodies.Add(argBody);
            return bodies.Count - 1;
        }

        public int GetPinCount() => pins.Count;
        public IMBA_PinDataModel GetPin(int argIndex) => pins[argIndex];
        public int AddPin(IMBA_PinDataModel argPin)
        {
            pins.Add(argPin);
            return pins.Count - 1;
        }
    }

    public partial class MBA2ComponentDataModel
    {
        private SceneObjectNode scene;
        private readonly List<IMBA_PinMappingDataModel> pinMappings = new List<IMBA_PinMappingDataModel>();

        private SceneObjectNode Scene => scene ?? (scene = new SceneObjectNode(this));

        public IMBA_SceneObjectDataModel GetParent() => Scene.Parent;
        public TMat4 GetTransform() => Scene.Transform;
        public TVec3 GetPivotPoint() => Scene.PivotPoint;
        public TVec4 GetColorMult() => Scene.ColorMult;
        public bool GetVisible() => Scene.Visible;
        public void SetParent(IMBA_SceneObjectDataModel argValue) => Scene.Parent = argValue;
        public void SetTransform(TMat4 argValue) => Scene.Transform = argValue;
        public void SetPivotPoint(TVec3 argValue) => Scene.PivotPoint = argValue;
        public void SetColorMult(TVec4 argValue) => Scene.ColorMult = argValue;
        public void SetVisible(bool argValue) => Scene.Visible = argValue;
        public TMat4 GetAbsTransform() => Scene.GetAbsTransform();
        public int GetChildCount() => Scene.GetChildCount();
        public IMBA_SceneObjectDataModel GetChild(int argIndex) => Scene.GetChild(argIndex);
        public IMBA_SceneObjectIterator GetCollection(IMBA_SceneObjectFilter argFilter) => Scene.GetCollection(argFilter);
        public int AddChild(IMBA_SceneObjectDataModel argChild) => Scene.AddChild(argChild);
        public int IndexOf(IMBA_SceneObjectDataModel argChild) => Scene.IndexOf(argChild);
        public IMBA_PartItemDataModel AsPartItemDataModel() => this as IMBA_PartItemDataModel;

        public int GetPinMappingCount() => pinMappings.Count;
        public IMBA_PinMappingDataModel GetPinMapping(int argIndex) => pinMappings[argIndex];
        public int AddPinMapping(IMBA_PinMappingDataModel argPinMapping)
        {
            pinMappings.Add(argPinMapping);
            return pinMappings.Count - 1;
        }
    }
}

namespace CSharpPlugin.ViewerCallback
{
    /// <summary>View maths of the viewer callbacks (imported by name; nothing of it is called yet).</summary>
    public static class ViewMath
    {
    }
}
