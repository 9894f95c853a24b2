/*
 * A net label with its display text and the index of the subnet it belongs to.
 */
namespace FPGA.PinMapper.Model
{
    public class NetLabel : ModelObject
    {
        public string Text { get; set; }

        public override string Caption => Text;

        public int SubNetIndex { get; set; }
    }
}
