/*
 * Maps tree item types to icon resources that are looked up once from a framework element. Init
 * must run before lookups: it stores the element and fills the map. GetIcon returns the mapped
 * icon, or the multiboard assembly image when a type has no entry. Before Init both the map and
 * the element are null, so GetIcon returns null without throwing.
 */
using CSharpPlugin.Export.TreeViewPanel;
using System.Collections.Generic;
using System.Windows;

namespace CSharpPlugin.Panels.DocumentTreeViewPanel
{
    public static class IconsCache
    {
        /// <summary>
        /// Null until Init loads it; afterwards it holds one entry for each type added in
        /// LoadIcons.
        /// </summary>
        private static Dictionary<TreeViewPanelItem.Type, object> iconsMap;

        private static FrameworkElement fel;

        public static void Init(FrameworkElement frameworkElement)
        {
            // Only the first call loads icons, so an element passed later is dropped even if its
            // resources differ.
            if (fel != null)
            {
                return;
            }

            fel = frameworkElement;
            LoadIcons();
        }

        public static object GetIcon(TreeViewPanelItem.Type type)
        {
            return iconsMap != null && iconsMap.TryGetValue(type, out var icon) ? icon : fel?.FindResource("ImageMbaMultiboardAssembly");
        }

        private static void LoadIcons()
        {
            // The map is assigned before filling, so if FindResource throws on a missing key, the
            // map stays partly filled and later Init calls return early without retrying.
            iconsMap = new Dictionary<TreeViewPanelItem.Type, object>();

            iconsMap.Add(TreeViewPanelItem.Type.RootNode, fel.FindResource("ImageMbaMultiboardAssembly"));
            iconsMap.Add(TreeViewPanelItem.Type.PCBBoard, fel.FindResource("ImageMbaSubAssembly"));
            iconsMap.Add(TreeViewPanelItem.Type.PCBBoardBase, fel.FindResource("ImageMbaPcbBase"));
            iconsMap.Add(TreeViewPanelItem.Type.LayersGroupsList, fel.FindResource("ImageMbaLayerList"));
            iconsMap.Add(TreeViewPanelItem.Type.LayersGroup, fel.FindResource("ImageMbaLayerGroup"));
            iconsMap.Add(TreeViewPanelItem.Type.Layer, fel.FindResource("ImageMbaLayer"));
            iconsMap.Add(TreeViewPanelItem.Type.NetsList, fel.FindResource("ImageMbaNetList"));
            iconsMap.Add(TreeViewPanelItem.Type.NetClass, fel.FindResource("ImageMbaNetClass"));
            iconsMap.Add(TreeViewPanelItem.Type.Net, fel.FindResource("ImageMbaNet"));
            // All three component-list sides share the same group icon.
            iconsMap.Add(TreeViewPanelItem.Type.UnknownSideComponentsList, fel.FindResource("ImageMbaPcbComponentGroup"));
            iconsMap.Add(TreeViewPanelItem.Type.TopSideComponentsList, fel.FindResource("ImageMbaPcbComponentGroup"));
            iconsMap.Add(TreeViewPanelItem.Type.BottomSideComponentsList, fel.FindResource("ImageMbaPcbComponentGroup"));
            iconsMap.Add(TreeViewPanelItem.Type.Component, fel.FindResource("ImageMbaPcbComponent"));
            iconsMap.Add(TreeViewPanelItem.Type.Stepfile, fel.FindResource("ImageMbaStepFile"));
            iconsMap.Add(TreeViewPanelItem.Type.MatesList, fel.FindResource("MatingList"));
            iconsMap.Add(TreeViewPanelItem.Type.MatingPair, fel.FindResource("MatingPair"));
            // Both ends of a mating pair use the same icon; each type is added once, since Add
            // throws on a duplicate key.
            iconsMap.Add(TreeViewPanelItem.Type.MatedItemA, fel.FindResource("MatedItem"));
            iconsMap.Add(TreeViewPanelItem.Type.MatedItemB, fel.FindResource("MatedItem"));
            iconsMap.Add(TreeViewPanelItem.Type.MBA, fel.FindResource("ImageMbaMultiboardAssembly"));
        }
    }
}
