/*
 * Converts one imported native component transformation into a managed SharpDX matrix, paired with
 * the component's UID.
 */
using CSharpPlugin.Utils;

namespace CSharpPlugin.ViewerCallback
{
    public class CompTransformation
    {
        public SharpDX.Matrix Transform { get; set; }
        public int ComponentUID { get; set; }

        public CompTransformation(ImportedCompTransformation impcomptrans)
        {
            Transform = impcomptrans.Transform.ToMatrix();
            ComponentUID = impcomptrans.ComponentUID;
        }
    }
}
