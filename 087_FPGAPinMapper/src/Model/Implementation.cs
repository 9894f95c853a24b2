/*
 * Model object whose caption is its Name, also holding an absolute data-file path.
 */
namespace FPGA.PinMapper.Model
{
    public class Implementation : ModelObject
    {
        public Implementation()
        { 
        }

        public string Name { get; set; }

        public override string Caption => Name;

        public string DatafileAbsolutePath { get; set; }
    }
}
