/*
 * Returns getter and setter delegates for a named property of a data object type.
 */
using System;
using System.Windows;

namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IPropertyAccessorService
    {
        Action<TDataObject, TValue> GetPropertySetter<TDataObject, TValue>(string propertyName);
        Func<TDataObject, TValue> GetPropertyGetter<TDataObject, TValue>(string propertyName);
    }
}
