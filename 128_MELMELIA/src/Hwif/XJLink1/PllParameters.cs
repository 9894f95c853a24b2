/*
 * Holds a fixed table of PLL divider settings keyed by TCK frequency, plus a serializable record
 * type for one such setting. Each table row is built through the private constructor, which scales
 * its first argument by 100 into kHz, so the table runs in ascending order from 100 kHz to 60 MHz,
 * in 100 kHz steps up to 1 MHz and 1 MHz steps after that. The struct is marked for protobuf-net
 * and for .NET binary serialization, so instances can be stored or sent with their four fields.
 * ToString gives a one-line text for logs.
 */
using System;
using ProtoBuf;


namespace MELMELIA.Hwif.XJLink1
{
    /// <summary>
    /// PLL divider settings for each target TAP clock frequency.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [Serializable()]
    partial struct PllParameters
    {
        /// <summary>
        /// Protobuf tag 1; tags 1 to 4 fix the wire layout, so renumbering or reusing them breaks
        /// reading data written earlier. Because SkipConstructor is set, deserialization fills
        /// these fields directly and never runs the constructor's kHz scaling.
        /// </summary>
        [ProtoMember(1)]
        public Common.Frequency TckFrequency;
        /// <summary>
        /// Q divider byte; across the table it ranges from 1 to 30.
        /// </summary>
        [ProtoMember(2)]
        public byte QDivider;
        /// <summary>
        /// P divider byte; in each table row it is larger than the Q divider of the same row.
        /// </summary>
        [ProtoMember(3)]
        public byte PDivider;
        /// <summary>
        /// N divider byte; down the table it never rises as frequency rises, going from 9 at 100
        /// kHz to 0 for every row from 31 MHz upward.
        /// </summary>
        [ProtoMember(4)]
        public byte NDivider;

        /// <summary>
        /// Pre-defined set of PllParameters that are used to decide PLL settings
        /// given TCK frequency in range 100KHz - 60MHz.
        /// </summary>
        internal static readonly PllParameters[] Values = new PllParameters[]
        {
                new PllParameters(1      , 17, 29,9), //frequency =     100000.00
                new PllParameters(2      , 17, 29,8), //frequency =     200000.00
                new PllParameters(3      , 21, 27,7), //frequency =     300000.00
                new PllParameters(4      , 17, 29,7), //frequency =     400000.00
                new PllParameters(5      , 15, 16,6), //frequency =     500000.00
                new PllParameters(6      , 21, 27,6), //frequency =     600000.00
                new PllParameters(7      , 6 ,9 ,6), //frequency =     700000.00
                new PllParameters(8      , 17, 29,6), //frequency =     800000.00
                new PllParameters(9      , 13, 25,6), //frequency =     900000.00
                new PllParameters(10     , 15, 16,5), //frequency =    1000000.00
                new PllParameters(20     , 15, 16,4), //frequency =    2000000.00
                new PllParameters(30     , 5 , 8 ,4), //frequency =    3000000.00
                new PllParameters(40     , 15, 16,3), //frequency =    4000000.00
                new PllParameters(50     , 3 , 4 ,3), //frequency =    5000000.00
                new PllParameters(60     , 5 , 8 ,3), //frequency =    6000000.00
                new PllParameters(70     , 15, 28,3), //frequency =    7000000.00
                new PllParameters(80     , 15, 16,2), //frequency =    8000000.00
                new PllParameters(90     , 5 , 6 ,2), //frequency =    9000000.00
                new PllParameters(100    , 3 , 4 ,2), //frequency =    10000000.00
                new PllParameters(110    , 15, 22,2), //frequency =    11000000.00
                new PllParameters(120    , 5 , 8 ,2), //frequency =    12000000.00
                new PllParameters(130    , 15, 26,2), //frequency =    13000000.00
                new PllParameters(140    , 15, 28,2), //frequency =    14000000.00
                new PllParameters(150    , 1 , 2 ,2), //frequency =    15000000.00
                new PllParameters(160    , 15, 16,1), //frequency =    16000000.00
                new PllParameters(170    , 30, 34,1), //frequency =    17000000.00
                new PllParameters(180    , 5 , 6 ,1), //frequency =    18000000.00
                new PllParameters(190    , 15, 19,1), //frequency =    19000000.00
                new PllParameters(200    , 3 , 4 ,1), //frequency =    20000000.00
                new PllParameters(210    , 5 , 7 ,1), //frequency =    21000000.00
                new PllParameters(220    , 15, 22,1), //frequency =    22000000.00
                new PllParameters(230    , 15, 23,1), //frequency =    23000000.00
                new PllParameters(240    , 5 , 8 ,1), //frequency =    24000000.00
                new PllParameters(250    , 3 , 5 ,1), //frequency =    25000000.00
                new PllParameters(260    , 15, 26,1), //frequency =    26000000.00
                new PllParameters(270    , 15, 27,1), //frequency =    27000000.00
                new PllParameters(280    , 15, 28,1), //frequency =    28000000.00
                new PllParameters(290    , 15, 29,1), //frequency =    29000000.00
                new PllParameters(300    , 1 , 2 ,1), //frequency =    30000000.00
                new PllParameters(310    , 30, 31,0), //frequency =    31000000.00
                new PllParameters(320    , 15, 16,0), //frequency =    32000000.00
                new PllParameters(330    , 10, 11,0), //frequency =    33000000.00
                new PllParameters(340    , 30, 34,0), //frequency =    34000000.00
                new PllParameters(350    , 30, 35,0), //frequency =    35000000.00
                new PllParameters(360    , 5 , 6 ,0), //frequency =    36000000.00
                new PllParameters(370    , 30, 37,0), //frequency =    37000000.00
                new PllParameters(380    , 15, 19,0), //frequency =    38000000.00
                new PllParameters(390    , 10, 13,0), //frequency =    39000000.00
                new PllParameters(400    , 3 , 4 ,0), //frequency =    40000000.00
                new PllParameters(410    , 30, 41,0), //frequency =    41000000.00
                new PllParameters(420    , 5 , 7 ,0), //frequency =    42000000.00
                new PllParameters(430    , 30, 43,0), //frequency =    43000000.00
                new PllParameters(440    , 15, 22,0), //frequency =    44000000.00
                new PllParameters(450    , 2 , 3 ,0), //frequency =    45000000.00
                new PllParameters(460    , 15, 23,0), //frequency =    46000000.00
                new PllParameters(470    , 30, 47,0), //frequency =    47000000.00
                new PllParameters(480    , 5 , 8 ,0), //frequency =    48000000.00
                new PllParameters(490    , 30, 49,0), //frequency =    49000000.00
                new PllParameters(500    , 3 , 5 ,0), //frequency =    50000000.00
                new PllParameters(510    , 30, 51,0), //frequency =    51000000.00
                new PllParameters(520    , 15, 26,0), //frequency =    52000000.00
                new PllParameters(530    , 30, 53,0), //frequency =    53000000.00
                new PllParameters(540    , 15, 27,0), //frequency =    54000000.00
                new PllParameters(550    , 6 , 11,0), //frequency =    55000000.00
                new PllParameters(560    , 15, 28,0), //frequency =    56000000.00
                new PllParameters(570    , 30, 57,0), //frequency =    57000000.00
                new PllParameters(580    , 15, 29,0), //frequency =    58000000.00
                new PllParameters(590    , 30, 59,0), //frequency =    59000000.00
                new PllParameters(600    , 1 , 2 ,0), //frequency =    60000000.00
        };

        /// <summary>
        /// Takes the frequency in units of 100 kHz so table rows stay short; being private, it is
        /// reached only from within this struct, which here means the table.
        /// </summary>
        private PllParameters(uint tckFrequency, byte qDivider, byte pDivider, byte nDivider)
        {
            // The uint is cast to int before multiplying; the row starting with 5 gives
            // FromKHz(500), which is 500 kHz, and the largest row, 600, gives 60000 kHz, far below
            // int overflow.
            Common.Frequency frequency = Common.Frequency.FromKHz((int)tckFrequency * 100);
            TckFrequency = frequency;
            // Divider bytes are stored exactly as passed, with no range check.
            QDivider = qDivider;
            PDivider = pDivider;
            NDivider = nDivider;
        }

        public override string ToString()
        {
            // Prints the dividers in n, p, q order, the reverse of their declaration and protobuf
            // tag order, after the frequency text from Frequency.Format.
            return string.Format(
                "PLL TckFrequency={0} n={1} p={2} q={3}",
                TckFrequency.Format(),
                NDivider,
                PDivider,
                QDivider);
        }
    }    
}
