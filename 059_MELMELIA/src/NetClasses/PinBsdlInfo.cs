/*
 * Holds per-pin BSDL data: a name, two times and an on-chip flag, all readonly and set once. New
 * values are made through the mutable Builder, whose copy constructor lets a caller change one
 * field of an existing instance and Build a new one. Protobuf serializes every field.
 */
using ProtoBuf;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// SkipConstructor lets deserialization fill the readonly fields without running the internal
    /// constructor.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
    public class PinBsdlInfo
    {
        /// <summary>
        /// Built from an empty Builder, so its name is null, both times are zero and OnChipHPtime
        /// is false.
        /// </summary>
        public static readonly PinBsdlInfo Null = new Builder().Build();

        public readonly string Name;

        public readonly double LPtime;

        public readonly double HPtime;

        public readonly bool OnChipHPtime;

        internal PinBsdlInfo(string name, double lpTime, double hpTime, bool onChipHpTime)
        {
            Name = name;
            LPtime = lpTime;
            HPtime = hpTime;
            OnChipHPtime = onChipHpTime;
        }

        public class Builder
        {
            public string Name;

            public double LPtime;

            public double HPtime;

            public bool OnChipHPtime;

            public Builder()
            {
            }

            public Builder(PinBsdlInfo info)
            { 
                Name = info.Name;
                LPtime = info.LPtime;
                HPtime = info.HPtime;
                OnChipHPtime = info.OnChipHPtime;
            }

            public PinBsdlInfo Build()
            {
                return new PinBsdlInfo(Name, LPtime, HPtime, OnChipHPtime);
            }
        }
    }
}
