namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public partial class StackupDataModel
    {
        /// <summary>
        /// Sets the stack-up's symmetry, which is that of its main stack. Turning it on with
        /// mirrorLayers makes the main stack's layers symmetric the way UpdateLayerStack does.
        /// </summary>
        public void SetSymmetric(bool isSymmetric, bool mirrorLayers)
        {
            var stack = DataModelHelper.GetDefaultStack(StackupImpl.Stacks);
            if (stack == null)
            {
                return;
            }

            bool wasSymmetric = stack.IsSymmetric;
            stack.IsSymmetric = isSymmetric;
            if (mirrorLayers && isSymmetric && !wasSymmetric)
            {
                MakeLayerStackSymmetric(stack);
                UpdateLayerStackInfo(stack);
                RebuildAllLayerProperties(stack);
            }
        }
    }
}
