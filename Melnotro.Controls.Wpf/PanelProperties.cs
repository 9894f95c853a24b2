using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// The properties panel: a titled, searchable list of property editors. Its static helpers search
    /// and highlight text in any part of a visual tree.
    /// </summary>
    public class PanelProperties : ContentControl
    {
        public static readonly DependencyProperty IsObjectCountShownProperty = DependencyProperty.Register(nameof(IsObjectCountShown), typeof(bool), typeof(PanelProperties), new PropertyMetadata(true));
        public static readonly DependencyProperty IsTitleShownProperty = DependencyProperty.Register(nameof(IsTitleShown), typeof(bool), typeof(PanelProperties), new PropertyMetadata(true));
        public static readonly DependencyProperty MultiDocumentSelectionModeProperty = DependencyProperty.Register(nameof(MultiDocumentSelectionMode), typeof(bool), typeof(PanelProperties));
        public static readonly DependencyProperty IsPanelSearchVisibleProperty = DependencyProperty.Register(nameof(IsPanelSearchVisible), typeof(bool), typeof(PanelProperties), new PropertyMetadata(true));
        public static readonly DependencyProperty UsePanelSearchProperty = DependencyProperty.Register(nameof(UsePanelSearch), typeof(bool), typeof(PanelProperties), new PropertyMetadata(true));
        public static readonly DependencyProperty ContentBorderBrushProperty = DependencyProperty.Register(nameof(ContentBorderBrush), typeof(Brush), typeof(PanelProperties));
        public static readonly DependencyProperty ContentBorderThicknessProperty = DependencyProperty.Register(nameof(ContentBorderThickness), typeof(Thickness), typeof(PanelProperties));

        private static readonly Brush HighlightBrush = new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xD7, 0x00));

        public bool IsObjectCountShown { get => (bool)GetValue(IsObjectCountShownProperty); set => SetValue(IsObjectCountShownProperty, value); }

        public bool IsTitleShown { get => (bool)GetValue(IsTitleShownProperty); set => SetValue(IsTitleShownProperty, value); }

        public bool MultiDocumentSelectionMode { get => (bool)GetValue(MultiDocumentSelectionModeProperty); set => SetValue(MultiDocumentSelectionModeProperty, value); }

        public bool IsPanelSearchVisible { get => (bool)GetValue(IsPanelSearchVisibleProperty); set => SetValue(IsPanelSearchVisibleProperty, value); }

        public bool UsePanelSearch { get => (bool)GetValue(UsePanelSearchProperty); set => SetValue(UsePanelSearchProperty, value); }

        public Brush ContentBorderBrush { get => (Brush)GetValue(ContentBorderBrushProperty); set => SetValue(ContentBorderBrushProperty, value); }

        public Thickness ContentBorderThickness { get => (Thickness)GetValue(ContentBorderThicknessProperty); set => SetValue(ContentBorderThicknessProperty, value); }

        /// <summary>Elements whose text takes part in a search.</summary>
        public static bool ElementSearchable(DependencyObject element) => element is System.Windows.Controls.TextBlock || element is System.Windows.Controls.TextBox;

        /// <summary>The search does not look inside text boxes (their template parts).</summary>
        public static bool AcceptElementChildrenWhileTraversingVisualTree(DependencyObject element) => !(element is System.Windows.Controls.TextBox);

        public static void ClearHighlighting(IEnumerable<FrameworkElement> elements)
        {
            foreach (var element in elements)
                element.ClearValue(element is System.Windows.Controls.TextBlock ? System.Windows.Controls.TextBlock.BackgroundProperty : Control.BackgroundProperty);
        }

        /// <summary>Highlights the elements whose text contains the search text and returns them.</summary>
        public static IList<FrameworkElement> FilterWithHighlight(IEnumerable<FrameworkElement> elements, string searchText)
        {
            var matches = elements.Where(e => GetText(e)?.IndexOf(searchText ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            foreach (var element in matches)
                element.SetValue(element is System.Windows.Controls.TextBlock ? System.Windows.Controls.TextBlock.BackgroundProperty : Control.BackgroundProperty, HighlightBrush);
            return matches;
        }

        private static string GetText(FrameworkElement element)
        {
            return (element as System.Windows.Controls.TextBlock)?.Text ?? (element as System.Windows.Controls.TextBox)?.Text;
        }
    }
}
