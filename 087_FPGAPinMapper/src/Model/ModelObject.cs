/*
 * Base for model items: each supplies a display Caption and carries a string Handle.
 */
namespace FPGA.PinMapper.Model
{
    public abstract class ModelObject
    {
        public abstract string Caption { get;  }

        public string Handle { get; set; }
    }
}
