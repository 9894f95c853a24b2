/*
 * TypeDescriptor converter for EntityReference: it turns a reference into its name string or its
 * Guid, and turns any IEntity into that entity's Reference.
 */
namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    internal class EntityReferenceTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof (string) || destinationType == typeof (Guid);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         Type destinationType)
        {
            EntityReference entityReference = (EntityReference) value;
            // The string form comes from ToString, which is the Name alone, not the 'guid:name'
            // serialization string, so the Guid does not appear in it.
            if (destinationType == typeof (string))
                return entityReference.ToString();
            if (destinationType == typeof (Guid))
                return entityReference.Id;
            throw new NotSupportedException();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only types implementing IEntity are accepted as sources; a string source reports
            // false.
            return typeof (IEntity).IsAssignableFrom(sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            IEntity entity = value as IEntity;
            if (entity != null)
                return entity.Reference;
            throw new NotSupportedException();
        }
    }
}
