/*
 * Exposes a DifferentialPair as IDifferentialPair, giving its name and its positive and negative
 * pin records as cached IPinInfo adapters.
 */
using RT_CommonInterfaces;
using Rt_PinInfo.Interfaces;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;

namespace FPGA.PinMapper.Adapters
{
    public class DifferentialPairAdapter : BaseAdapter<DifferentialPair>, IDifferentialPair
    {
        public DifferentialPairAdapter(DifferentialPair adaptedObject) : base(adaptedObject)
        {
        }

        public string GetName()
        {
            return this.AdaptedObject.Name;
        }

        public IPinInfo GetPositive()
        {
            // A null Positive or Negative record comes back as null, because GetAdapter returns
            // the default for a null object.
            return this.AdaptedObject.Positive.GetAdapter<IPinInfo>();
        }

        public IPinInfo GetNegative()
        {
            return this.AdaptedObject.Negative.GetAdapter<IPinInfo>();
        }
    }
}
