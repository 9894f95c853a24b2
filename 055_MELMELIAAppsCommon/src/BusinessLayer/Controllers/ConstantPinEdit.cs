namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    /// <summary>One constant pin as it was before an edit and after it (null after a removal).</summary>
    public class ConstantPinEdit
    {
        public ConstantPinDescriptor Before { get; }
        public ConstantPinDescriptor After { get; }

        public ConstantPinEdit(ConstantPinDescriptor before, ConstantPinDescriptor after)
        {
            Before = before;
            After = after;
        }
    }
}
