/*
 * Lists the model text formats, with Undefined as the last member.
 */
namespace SimModel.Models
{
    public enum ModelFormatType
    {
        MixedSim,
        LTSpice,
        PSpice,
        Undefined
    }
}
