/*
 * Extension method that returns the text EnumStringAttribute.ToString produces for a ConditionType
 * value.
 */
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    public static class ConditionTypeExtensions
    {
        public static string GetDescription( this ConditionType value )
        {
            return EnumStringAttribute.ToString( value );
        }
    }

}
