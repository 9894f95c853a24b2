/*
 * Maps each DrawingDocumentItemType to a concrete class found by reflection, and builds instances
 * from that map. Initialize scans this assembly for non-abstract DrawingDocumentItem subclasses.
 * It creates each one without running a constructor, only to read its ItemType, and records the
 * first class seen for each type. Both lookup methods run Initialize lazily on first use, so the
 * map is filled before any query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
  public class DrawingItemFactory
  {
    private readonly DrawingDocumentItemType[] excludedTypes = new[]
                                                                 {
                                                                   DrawingDocumentItemType.ItemsGroup,
                                                                 };

    private readonly Dictionary<DrawingDocumentItemType, Type> itemTypeToType = new Dictionary<DrawingDocumentItemType, Type>();

    private bool isInitialized = false;

    public void Initialize()
    {
      var drawingDocumentItemTypes = this.FindAllDerivedTypes<DrawingDocumentItem>(Assembly.GetAssembly(typeof(DrawingItemFactory)));

      // Registered before the scan; because the scan skips keys already present, no other class
      // reporting Arc3 can replace ArcDocumentItem.
      this.itemTypeToType.Add(DrawingDocumentItemType.Arc3, typeof(Geometry.ArcDocumentItem));

      foreach (var drawingDocumentItemType in drawingDocumentItemTypes)
      {
        // GetUninitializedObject skips every constructor, so ItemType must be readable without
        // constructor state, as the constant-returning overrides in FunctionalBlockDocumentItem
        // and GroupDrawingDocumentItem are. When two classes report the same type, the one listed
        // first by GetTypes wins.
        var item = FormatterServices.GetUninitializedObject(drawingDocumentItemType) as DrawingDocumentItem;
        if (item != null && !this.itemTypeToType.ContainsKey(item.ItemType))
        {
          this.itemTypeToType.Add(item.ItemType, drawingDocumentItemType);
        }
      }

      isInitialized = true;
    }

    private List<Type> FindAllDerivedTypes<T>(Assembly assembly)
    {
      var derivedType = typeof(T);
      return assembly.GetTypes()
          .Where(t => t != derivedType && 
                       !t.IsAbstract && 
                       derivedType.IsAssignableFrom(t)).ToList();
    }

    public Type GetDrawingDocumentItemTypes(DrawingDocumentItemType itemType)
    {
      if (!this.isInitialized)
      {
        Initialize();
      }

      if (!this.itemTypeToType.ContainsKey(itemType))
      {
        return null;
      }

      return this.itemTypeToType[itemType];
    }

    public DrawingDocumentItem Build(DrawingDocumentItemType itemType, params object[] parameters)
    {
      if (!this.isInitialized)
      {
        Initialize();
      }

      // ItemsGroup is mapped but never built here, though GetDrawingDocumentItemTypes still
      // returns its class.
      if (this.excludedTypes.Contains(itemType))
      {
        return null;
      }

      // CreateInstance picks the constructor that matches the arguments. For example,
      // Build(FunctionalBlock, 5) calls FunctionalBlockDocumentItem(int) with id 5. If no
      // constructor matches, CreateInstance throws MissingMethodException; an unmapped type
      // returns null.
      return this.itemTypeToType.ContainsKey(itemType) ? (DrawingDocumentItem)Activator.CreateInstance(this.itemTypeToType[itemType], parameters)
                                                       : null;
    }
  }
}
