/*
 * Gives GLSubItem the same design-time conversion as GLItem, so a serialized GLSubItem is rebuilt
 * by its parameterless constructor. Other target types and values fall back to the base
 * TypeConverter.
 */
namespace MELMELIA.Controls.List
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    public class GLSubItemConverter : TypeConverter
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
            if (destinationType == typeof(InstanceDescriptor) && value is GLSubItem)
            {
                ConstructorInfo ctor = typeof(GLSubItem).GetConstructor(new Type[0]);
                if (ctor != null)
                {
                    // Without arguments and with isComplete false, the generated code creates an
                    // empty sub item and then sets its properties one by one.
                    return new InstanceDescriptor(ctor, null, false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
