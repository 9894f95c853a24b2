/*
 * Holds one board configuration value, identified by board name, reference and code name, in a
 * form protobuf-net can serialise.
 */
using ProtoBuf;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// SkipConstructor makes protobuf-net create instances without running the constructor and fill
    /// the readonly fields from members 1 to 4.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class TargetConfigValue
    {
        [ProtoMember(1)]
        public readonly string BoardName;
        [ProtoMember(2)]
        public readonly string Reference;
        [ProtoMember(3)]
        public readonly string CodeName;
        [ProtoMember(4)]
        public readonly IXJEaseValue Value;

        public TargetConfigValue(string boardName, ConfigValue value, string codeName)
        {
            BoardName = boardName;
            Reference = value.Reference;
            CodeName = codeName;
            // Integer configs supply their own value. Any other ConfigValue is cast to
            // StringConfigValue, and that cast throws for any other type.
            if (value is IntegerConfigValue ival)
            {
                Value = ival.GetValue();
            }
            else
            {
                Value = new StringValue(((StringConfigValue)value).Value);
            }
        }

        public override string ToString() => $"{BoardName}.{Reference}.{CodeName} = {Value}";
    }
}
