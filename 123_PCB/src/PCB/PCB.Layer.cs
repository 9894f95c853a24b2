/*
 * Declares a pair of two layer values held as public fields.
 */
namespace PCB
{
    using DP = Basic;
    using RT_PCB;

    public struct SMechanicalLayerPair
    {
        public DP.TV7_Layer Layer1;
        public DP.TV7_Layer Layer2;
    }
}
