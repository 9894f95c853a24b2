/*
 * Records one symmetry violation in a layer stack between a layer and its partner and turns it
 * into a user-facing message. Either layer may be null to mean the partner is missing. Property
 * may be null when the problem is not about a property value.
 */
using System;
using Melnotro.LayerStackManager.Services;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Data.Entities;
using System.Collections.Generic;
using IPropertyMetadata = Melnotro.ExtensibleLibraries.IPropertyMetadata;

using Melnotro.LayerStackManager.Properties;

namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    public class LayerSymmetryError : ILayerSymmetryError
    {
        public LayerSymmetryError(ILayerStack stack, IPropertyMetadata property, ILayer layer1, object value1, ILayer layer2, object value2)
        {
            Stack = stack;
            Property = property;
            Layer1 = layer1;
            Value1 = value1;
            Layer2 = layer2;
            Value2 = value2;
        }

        public ILayerStack Stack { get; }

        public IPropertyMetadata Property { get; }

        public ILayer Layer1 { get; }

        public object Value1 { get; }

        public ILayer Layer2 { get; }

        public object Value2 { get; }

        public string Description
        {
            // Cases are checked in order: one missing layer names the present one, both missing
            // gives null, differing layer types win over property values, and a null Property also
            // gives null.
            get
            {
                if (Layer1 != null && Layer2 == null)
                    return string.Format(Resources.SymmetryError_NoSymmetricLayer, Layer1.DisplayName);

                if (Layer1 == null && Layer2 != null)
                    return string.Format(Resources.SymmetryError_NoSymmetricLayer, Layer2.DisplayName);

                if (Layer1 == null && Layer2 == null)
                    return null;

                if (Layer1.Type != Layer2.Type)
                    return string.Format(Resources.SymmetryError_LayerTypeMismatch, Layer1.DisplayName, Layer2.DisplayName);

                if (Property == null)
                    return null;

                // Values are passed as objects, so string.Format uses their own ToString.
                return string.Format(Resources.SymmetryError_LayerPropertyMismatch, Property.DisplayName, Layer1.DisplayName, Value1, Layer2.DisplayName, Value2);
            }
        }

        /// <summary>
        /// Can return null, in the same cases as Description.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
