/*
 * Helpers for searching the WPF visual tree in both directions, and for building the
 * ContentPresenter default template selector through reflection. Each search returns null when
 * nothing of the requested type is found.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Melnotro.LayerStackManager.UI.Controls.Breadcrumb
{
   public static class BreadcrumbHelper
   {
      /// <summary>
      /// Depth-first in pre-order: each child is tested, then its whole subtree, before the next
      /// sibling, so a deep match under an earlier child wins over a direct later child.
      /// </summary>
      public static TChildItem FindVisualChild<TChildItem> (DependencyObject obj) where TChildItem : DependencyObject
      {
         for (int i = 0; i < VisualTreeHelper.GetChildrenCount (obj); i++)
         {
            DependencyObject child = VisualTreeHelper.GetChild (obj, i);
            TChildItem t = child as TChildItem;
            if (t != null)
               return t;
            TChildItem childItem = FindVisualChild<TChildItem> (child);
            if (childItem != null)
               return childItem;
         }
         return default (TChildItem);
      }

      /// <summary>
      /// The walk starts at obj itself, so obj is returned when it already has the requested type.
      /// </summary>
      public static TParentItem FindVisualParent<TParentItem> (DependencyObject obj) where TParentItem : DependencyObject
      {
         DependencyObject dependencyObject = obj;
         while ((dependencyObject != null) && !(dependencyObject is TParentItem))
            dependencyObject = VisualTreeHelper.GetParent (dependencyObject);

         // Casting through object lets the loop variable be cast to the generic type, and it
         // yields null when the walk ran past the root.
         return (TParentItem) (object) dependencyObject;
      }

      public static DataTemplateSelector GetDefaultSelector ()
      {
         // Looks up the nested DefaultSelector type by its name inside the WPF assembly, then its
         // public parameterless constructor.
         ConstructorInfo defaultSelectorConstructor = typeof (ContentPresenter).Assembly
                                                                   .GetType ("System.Windows.Controls.ContentPresenter+DefaultSelector")
                                                                   .GetConstructor (Type.EmptyTypes);
         if (defaultSelectorConstructor == null)
            return null;

         return (DataTemplateSelector)defaultSelectorConstructor.Invoke (null);
      }
   }
}
