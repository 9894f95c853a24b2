/*
 * Converts a drawing hit-test result into a HitTestedItem whose Name and Description label what
 * was hit, and keeps the original result as SourceObject. Convert branches on the item type.
 * Linked properties are named after their parent's type and property group, connections after
 * their type plus an optional branch marker, and every other item after its type alone.
 * Descriptions come from a Designator property found by reflection on the item or its parent.
 * Connections are the exception and use their connection group's designator.
 */
using System;
using System.Reflection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.UI.Models.HitTestResolver;
using AutoMapper;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs
{
    class HitTestedItemResolver : ITypeConverter<DrawingHitTestResult, HitTestedItem>
    {
        public HitTestedItem Convert(DrawingHitTestResult source, HitTestedItem destination, ResolutionContext context)
        {
            var result = new HitTestedItem();
            var sourceValue = source;

            DrawingDocumentItem documentItem = sourceValue.DrawingItem;
            result.SourceObject = sourceValue;

            switch (documentItem.ItemType)
            {
                case SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.LinkedProperty:
                    var linkedPropertyDocumentItem = (LinkedPropertyDocumentItem) documentItem;
                    result.Name = GetLinkedPropertyName(linkedPropertyDocumentItem);
                    result.Description = GetComponentDescription(documentItem);
                    break;
                case SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.Connection:
                        var connectionItem = (ConnectionDocumentItem) documentItem;
                        string branchDescription = String.Empty;
                        // A connection that starts a branch gets the Branch description appended.
                        // Otherwise the name ends in a trailing space left by the interpolation.
                        if (GraphicConnectionHelper.IsStartOfConnectionBranch(connectionItem))
                        {
                            branchDescription = ConnectionDrawingItemTypes.Branch.GetDescription();
                        }
                        result.Name = $"{connectionItem.ItemType.GetDescription()} {branchDescription}";
                        // Null when the connection has no group, whereas the other cases fall back
                        // to an empty string.
                        result.Description = connectionItem.ConnectionGroup?.Designator;
                    break;
                default:
                    result.Name = sourceValue.DrawingItem.ItemType.GetDescription();
                    result.Description = GetComponentDescription(documentItem);
                        break;
                }

            return result;
        }

        private string GetComponentDescription(DrawingDocumentItem documentItem)
        {
            // Looks up a Designator property by name through reflection, first on the item itself
            // and then on its parent. The value is cast to string, so a Designator of another type
            // throws InvalidCastException.
            PropertyInfo documentItemDesignatorProperty;
            if (ObjectHelper.HasProperty(documentItem, "Designator", out documentItemDesignatorProperty))
            {
                return (string)documentItemDesignatorProperty.GetValue(documentItem);
            }

            if (ObjectHelper.HasProperty(documentItem.Parent, "Designator", out documentItemDesignatorProperty))
            {
                return (string)documentItemDesignatorProperty.GetValue(documentItem.Parent);
            }

            // Neither the item nor its parent has a Designator property.
            return string.Empty;
        }

        private string GetLinkedPropertyName(LinkedPropertyDocumentItem property)
        {
            var propertyTypeDescription = GetPropertyTypeDescription(property);
            var objectDescription = property.Parent.ItemType.GetDescription();
            // A property attached to a connection group is labelled with the Connection
            // description, so a designator on a group reads as the Connection description followed
            // by Designator.
            if (property.Parent.ItemType == SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.ConnectionGroup)
            {
                objectDescription = SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.Connection.GetDescription();
            }
            
            return $"{objectDescription} {propertyTypeDescription}";
        }
        private string GetPropertyTypeDescription(LinkedPropertyDocumentItem property)
        {
            var groupType = property.Group;
            // Designator yields the enum name "Designator" and Parameters the singular
            // "Parameter". Any other group falls back to the linked property's own Name.
            switch (property.Group)
            {
                case LinkedPropertyGroupType.Designator:
                    groupType = LinkedPropertyGroupType.Designator;
                    return groupType.ToString();
                case LinkedPropertyGroupType.Parameters:
                    return "Parameter";
                default:
                    return property.Name;
            }
        }
    }
}
