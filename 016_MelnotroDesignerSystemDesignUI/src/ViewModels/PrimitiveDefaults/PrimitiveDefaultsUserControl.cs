/*
 * Wraps a PrimitiveDefaultsView so a host can handle it as an editor. The constructor builds the
 * view and merges the current layout theme's resources into it, and every other member except
 * GetResult forwards to the view's ViewModel. GetResult always returns null, so no edited value
 * comes back through it.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Melnotro.Controls.Wpf.Themes;
using Melnotro.Designer.SystemDesign.UI.Views.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    public class PrimitiveDefaultsUserControl : IPrimitivesDefaultsUserControl
    {
        private PrimitiveDefaultsView view;

        public PrimitiveDefaultsUserControl()
        {
            view = new PrimitiveDefaultsView();
            var resources = ThemeManager.GetThemeResourceDictionary(ThemeManager.LayoutId);
            // Adding to MergedDictionaries keeps the view's own resources and places the theme's
            // beside them.
            view.Resources.MergedDictionaries.Add(resources);
        }

        public void Initialize(object options)
        {
            view.ViewModel.Initialize(options);
        }

        public Type ExpectedType => view.ViewModel.ExpectedType;

        public void BeginEdit()
        {
            view.ViewModel.BeginEdit();
        }

        public void EndEdit()
        {
            view.ViewModel.EndEdit();
        }

        public void CancelEdit()
        {
            view.ViewModel.CancelEdit();
        }

        public object GetResult()
        {
            return null;
        }

        public UserControl Control => view;

        public IViewModel ViewModel => view.ViewModel;

        public bool IsModified => view.ViewModel.IsModified;
    }
}
