/*
 * Lets designer serialization describe a GLItem as a call to its parameterless constructor.
 * CanConvertTo reports InstanceDescriptor as a supported target, and ConvertTo builds that
 * descriptor. Any other target type or value goes to the base TypeConverter.
 */
namespace MELMELIA.Controls.List
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    public class GLItemConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is GLItem)
            {
                GLItem glItem = (GLItem)value;

                // An empty Type array asks for the public constructor with no parameters. If there
                // is none, ctor is null and the base conversion runs instead.
                ConstructorInfo ctor = typeof(GLItem).GetConstructor(new Type[0]);
                if (ctor != null)
                {
                    // With isComplete false, the serializer treats the constructor call as only
                    // part of the item and goes on to write its properties.
                    return new InstanceDescriptor(ctor, null, false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
